/*
 * Starts the client process: Main sets process-wide COM security, sets up logging, calls Run and
 * always finishes with CleanupResources. Run checks, in order, the -loadonly and -netgm arguments,
 * the user account, the per-user settings and two named mutexes. The mutexes tell it whether it is
 * the login-screen instance, a desktop instance paired with one, or a second copy. A second copy
 * posts command-line actions to the first instance's window and exits. A first instance either
 * only initializes the native client layer or runs the WPF App until it closes. The exit code is
 * whatever Environment.ExitCode holds at the end.
 */
using ELVIRIA.Windows.Client.Infrastructure.Log;
using ELVIRIA.Windows.Client.Infrastructure.Utilities;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security.Principal;
using System.Text;
using System.Windows;
using System.Windows.Forms;

namespace ELVIRIA.Windows.Client.UI
{
   /// <summary>
   /// Add more code to ELVIRIAStartup class that you get from application properties Startup Object
   /// </summary>
   /// 
   /// NOTE from https://msdn.microsoft.com/en-us/library/system.diagnostics.securitypermissionattribute.controlappdomain%28v=vs.110%29.aspx
   /// The SecurityPermissionAttribute class offers four ways to control execution permissions: declaratively using syntax with brackets (<>) in Visual C# ...
   /// There are three other ways to control permissions declaratively: 
   /// use the declarative PermissionSetAttribute passing the file name that contains the permission set, 
   /// use the declarative FileIOPermissionAttribute with various properties for fine-grained control over access to the file system, or 
   /// use the declarative SecurityPermissionAttribute with its various security flag properties.
   [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.ControlAppDomain)]
   internal class ELVIRIAStartup : IDisposable
   {
      ///<Summary>
      /// Refers to _FSM_STATE_CONNECTED from FSMStates.h
      ///</Summary>
      private const int FSMSTATE_CONNECTED = 1300; // _FSM_STATE_CONNECTED from FSMStates.h 

      /// <summary>
      /// The Global prefix makes these kernel objects visible across sessions. The PLAP mutex marks
      /// an instance running on the secure desktop, the client mutex marks any running client, and
      /// the event is what a -netgm start waits on while the workstation is locked.
      /// </summary>
      private const string PLAPMutexName = "Global\\SOLRIVO_PLAP_NetClient_";
      private const string ClientMutexName = "Global\\SOLRIVO_NetClient_";
      private const string LoginEventName = "Global\\SOLRIVO_LoginEvent";

      /// <summary>
      /// Message identifiers posted, with zero wParam and lParam, to the window of an already
      /// running instance to forward one command-line action. The identifier is the only
      /// information each message carries.
      /// </summary>
      private const uint WM_ELVIRIA_COMMANDLINE_SHOWMAINWINDOW = 1144;
      private const uint WM_ELVIRIA_COMMANDLINE_DISCONNECTNOW = 1145;
      private const uint WM_ELVIRIA_COMMANDLINE_DISCONNECT = 1146;
      private const uint WM_ELVIRIA_COMMANDLINE_EXITNOW = 1147;
      private const uint WM_ELVIRIA_COMMANDLINE_EXIT = 1148;
      private const uint WM_ELVIRIA_COMMANDLINE_CONNECT = 1149;

      /// <summary>
      /// Created in InitGlobals and read again whenever Run or FindOtherInstance needs a customized
      /// window title.
      /// </summary>
      public static UICustomization uicustom;

      private App theApp;
      /// <summary>
      /// Both mutexes are created in Run. ClientMutex is kept reachable until the end of Run
      /// through GC.KeepAlive, and CleanupResources releases it only when running with PLAP.
      /// </summary>
      private ELVIRIAMutex ClientMutex;
      private ELVIRIAMutex PLAPMutex;
      /// <summary>
      /// Filled in by the client mutex creation and forced to true when this process continues as
      /// the NetGM companion of a PLAP instance. ParseCommandLine posts messages only while it is
      /// false.
      /// </summary>
      private bool FirstInstance;
      /// <summary>
      /// Window handle of the running instance, looked up only when this process is a second copy;
      /// otherwise it stays zero.
      /// </summary>
      private IntPtr hWndOtherInstance;

      private ILogger m_logger;
      private Infrastructure.NetClientDLL.INetClientDLL netClientDLL;

      [DllImport("User32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
      private static extern Int32 OpenDesktop(String lpszDesktop, Int32 dwFlags, Boolean fInherit, Int32 dwDesiredAccess);
      [DllImport("User32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
      private static extern Int32 CloseDesktop(Int32 hDesktop);
      [DllImport("User32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
      private static extern Int32 SwitchDesktop(Int32 hDesktop);

      /// <summary>
      /// These values mirror the COM authentication level and impersonation level constants, so the
      /// numbers must stay as they are to mean the same thing to CoInitializeSecurity.
      /// </summary>
      public enum RpcAuthnLevel
      {
         Default = 0,
         None = 1,
         Connect = 2,
         Call = 3,
         Pkt = 4,
         PktIntegrity = 5,
         PktPrivacy = 6,
      }

      public enum RpcImpLevel
      {
         Default = 0,
         Anonymous = 1,
         Identify = 2,
         Impersonate = 3,
         Delegate = 4,
      }

      /// <summary>
      /// Capability flags combined bitwise; Main passes only None.
      /// </summary>
      public enum EoAuthnCap
      {
         None = 0x00,
         MutualAuth = 0x01,
         StaticCloaking = 0x20,
         DynamicCloaking = 0x40,
         AnyAuthority = 0x80,
         MakeFullSIC = 0x100,
         Default = 0x800,
         SecureRefs = 0x02,
         AccessControl = 0x04,
         AppID = 0x08,
         Dynamic = 0x10,
         RequireFullSIC = 0x200,
         AutoImpersonate = 0x400,
         NoCustomMarshal = 0x2000,
         DisableAAA = 0x1000
      }

      /// <summary>
      /// Sets the default COM security for the whole process. COM accepts this only once and only
      /// before any interface is marshaled, which is why Main calls it before anything else.
      /// </summary>
      [DllImport("ole32.dll")]
      public static extern int CoInitializeSecurity(
          IntPtr pVoid,
          int cAuthSvc,
          IntPtr asAuthSvc,
          IntPtr pReserved1,
          RpcAuthnLevel level,
          RpcImpLevel impers,
          IntPtr pAuthList,
          EoAuthnCap dwCapabilities,
          IntPtr pReserved3
          );


      /// <summary>
      /// Application Entry Point.
      /// </summary>
      [STAThread]
      public static int Main(string[] args)
      {
         // A cAuthSvc of -1 lets COM choose the authentication services. The level is left at its
         // default, and servers are allowed to impersonate the caller.
         CoInitializeSecurity(IntPtr.Zero, -1, IntPtr.Zero, IntPtr.Zero, RpcAuthnLevel.Default, RpcImpLevel.Impersonate, IntPtr.Zero, EoAuthnCap.None, IntPtr.Zero);

         // Starts at zero. ParseCommandLine may overwrite it with the FSM state for -getstatus,
         // and Main returns whatever it holds after cleanup.
         Environment.ExitCode = 0;

         // Add code to start application here
         ELVIRIAStartup manager = new ELVIRIAStartup();

         //If quick splash is enabled, show it
         Globals.IsQuickSplashActive();
         //Initialize logger
         manager.InitLogger();

         //This key will allow the IT administrator to add a Product Code to the registry executable versions part in the future.
         Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\SOLRIVO\NetClient\Settings")?.Dispose();

         // Any exception from Run is logged here rather than rethrown, so the process still
         // returns the current ExitCode. The finally block runs cleanup on both paths.
         try
         {
            manager.Run(args);
         }
         catch (Exception ex)
         {
            manager.LogException("Startup Exception: " + Convert.ToString(ex), Convert.ToString(ex.InnerException));
         }
         finally
         {
            // Perform cleanup process operations
            manager.CleanupResources();
         }
         return Environment.ExitCode;
      }

      /// <summary>
      /// Gets and initializes instance of logger
      /// </summary>
      private void InitLogger()
      {
         //Initialized default ELVIRIA Log instance
         ILoggerFactory.InitLogger();

         //Get a logger out of this factory
         m_logger = ILoggerFactory.GetLogger();
      }

      /// <summary>
      /// Cleans  resources
      /// </summary>
      private void CleanupResources()
      {
         Globals.AllowFastUserSwitch = false;

         //besure if in fast user switch that mutex is released
         if (Globals.RunningWithPLAP)
         {
            // Only the NetGM path sets RunningWithPLAP. A failed release surfaces as
            // ApplicationException, which is logged so that cleanup still goes on to stop the
            // logger.
            try
            {
               ClientMutex.Release();
            }
            catch (System.ApplicationException ex)
            {
               m_logger.LogError("ClientMutex.ReleaseMutex threw exception: " + ex.Message);
            }
         }

         // Dropping the references ends the reachability that GC.KeepAlive gave the mutex wrappers
         // during Run.
         if (null != ClientMutex)
            ClientMutex = null;
         if (null != PLAPMutex)
            PLAPMutex = null;

         //Stop logger
         ILoggerFactory.StopLogger();

      }

      /// <summary>
      /// Log the given exception
      /// </summary>
      /// <param name="sException">Exception call stack</param>
      /// <param name="sInnerException">Inner exception call stack</param>
      private void LogException(string sException, string sInnerException)
      {
         m_logger.LogInfo("Initialization failed \n Callstack:" + sException + "\n InnerException: " + sInnerException);
      }

      private void LogNetVersion()
      {
         const string name = "System.Core";
         string fmv, v;

         v = AppDomain.CurrentDomain.SetupInformation.TargetFrameworkName;
         // TargetFrameworkName has the form ".NETFramework,Version=v4.8". Skipping the '=' and the
         // character after it keeps "4.8".
         int k = v.IndexOf("=");
         fmv = v.Substring(k + 2);

         m_logger.LogInfo(".NET Framework version = " + fmv);

         v = Environment.Version?.ToString();
         m_logger.LogInfo("CLR version = " + v);
         // Only references recorded in this assembly's metadata are listed, so the System.Core
         // version logged is the one compiled against.
         foreach (AssemblyName a in Assembly.GetExecutingAssembly().GetReferencedAssemblies())
            if (a.Name == name)
               m_logger.LogInfo(name + " version = " + a.Version);
      }
      /// <summary>
      /// The workstation counts as locked when the desktop named Default can be opened but
      /// SwitchDesktop returns zero. If the desktop cannot be opened at all, the result is false.
      /// After a successful open, the handle is closed on both paths.
      /// </summary>
      public static Boolean IsWorkstationLocked()
      {
         Int32 hOpenedDesktop = -1;
         Int32 switchRes = -1;
         hOpenedDesktop = OpenDesktop("Default", 0, false, 0x100);
         if (hOpenedDesktop != 0)
         {
            switchRes = SwitchDesktop(hOpenedDesktop);
            if (switchRes == 0)
            {
               CloseDesktop(hOpenedDesktop);
               return true;
            }
            else
            {
               CloseDesktop(hOpenedDesktop);
            }
         }
         return false;
      }

      /// <summary>
      /// Run the ELVIRIA client app
      /// </summary>
      private void Run(string[] args)
      {
         // Assume we're in application context when client is launched.
         int bannerWidth = 90;
         string desktop = " NETCLIENT IS STARTING UP";
         // The banner notes whether this process is on the secure desktop. The same test later
         // decides whether it becomes the PLAP instance.
         if (AppUtils.IsWinLogonDesktop())
         {
            desktop += " on the Secure desktop";
         }
         desktop += "!! ";
         m_logger.LogInfoBanner(bannerWidth, desktop);

         AppDomain currentDomain = AppDomain.CurrentDomain;
         // Registered before the other startup steps, so later failures in this AppDomain or in
         // unobserved tasks still reach the log.
         currentDomain.UnhandledException += new UnhandledExceptionEventHandler(ELVIRIAClient_UnhandledException);
         System.Threading.Tasks.TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;

         //Initialize global variable object and prepare application context for further operations
         InitGlobals();
         LogCommandLine(args);

         // -loadonly is handled before any mutex exists. The App runs to load configuration, and
         // the process returns without instance checks or settings verification.
         VerifyLoadOnlyCommandLineParamExist(args);
         if (Globals.IsLoadOnlyCommandLineParam == true)
         {
            //Exit when the -loadonly flag is set. Used by custom install package.
            RunUI();
            m_logger.LogInfo("Application launched with -LoadOnly option, exiting.");
            ILoggerFactory.StopLogger();
            return;
         }

         //Create a mutex for mobile
         PLAPMutex = new ELVIRIAMutex();
         // A -netgm start continues only when a PLAP instance already holds its named mutex. On a
         // locked workstation it first blocks, with no timeout, until the global login event is
         // signaled.
         if (VerifyNetGMCommandLineParamExist(args) == true)
         {
            bool bPLAPRunning = false;
            if (IsWorkstationLocked())
            {
               m_logger.LogInfo("***** NETGM Workstation is locked!");
               // We block and wait for a login event
               System.Threading.EventWaitHandle ewh = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.AutoReset, LoginEventName);
               ewh.WaitOne();
               ewh.Dispose();

               bPLAPRunning = PLAPMutex.OpenExisting(PLAPMutexName);
            }
            else
            {
               m_logger.LogInfo("***** NETGM Workstation is unlocked.");

               bPLAPRunning = PLAPMutex.OpenExisting(PLAPMutexName);
            }
            if (bPLAPRunning == true)
            {
               m_logger.LogInfo("UI started with -NetGM option and found PLAP client is running, continuing to operate as NetGM.");
            }
            else
            {
               m_logger.LogInfo("Application started with -NetGM option and no PLAP client is running, exiting.");
               ILoggerFactory.StopLogger();
               return;
            }
         }


         // Both checks show their own messages, so a false result here just ends Run.
         if (!IsValidUser())
         {
            //Failure messages are presented by the Valid User method.
            ILoggerFactory.StopLogger();
            return;
         }

         if (!VerifyAppSettings())
         {
            //Failure messages are presented by the VerifyAppsettings method.
            ILoggerFactory.StopLogger();
            return;
         }
         m_logger.LogInfo("Successfully verified application settings.");


         bool mutexCreated = false;

         // On the secure desktop this process creates and owns the PLAP mutex, and exits if the
         // mutex already existed, so only one login-screen instance runs. It also sets
         // BypassHardwareRendering.
         if (AppUtils.IsWinLogonDesktop())
         {
            //Create PLAP mutex when running on the login screen
            if (!this.PLAPMutex.Create(PLAPMutexName, true, out mutexCreated))
            {
               m_logger.LogInfo("PLAP Mutex creation failed.  Exiting...");
               ILoggerFactory.StopLogger();
               return;
            }
            if (!mutexCreated)
            {
               m_logger.LogInfo("Another PLAP instance was already running.  Exiting...");
               ILoggerFactory.StopLogger();
               return;
            }
            Globals.RunningAsPLAP = true;
            Globals.BypassHardwareRendering = true;
         }

         this.ClientMutex = new ELVIRIAMutex();

         // The PLAP instance creates the client mutex without taking ownership, while a desktop
         // instance takes it. FirstInstance receives the created flag from this call.
         if (!this.ClientMutex.Create(ClientMutexName, !Globals.RunningAsPLAP, out this.FirstInstance))
         {
            m_logger.LogError("Application Mutex creation failed.  Exiting...");
            ILoggerFactory.StopLogger();
            return;
         }

         // The mutex already existed, so another client is running. A PLAP instance never starts
         // alongside one.
         if (!this.FirstInstance)
         {
            if (Globals.RunningAsPLAP)
            {
               m_logger.LogError("PLAP client is trying to start and a regular client is already running.  Exiting...");
               ILoggerFactory.StopLogger();
               return;
            }

            // Being able to acquire the mutex matches the unowned mutex a PLAP instance creates.
            // It is released at once, and this process may go on as the NetGM companion, but only
            // when the stored FSM state equals FSMSTATE_CONNECTED.
            if (this.ClientMutex.Acquire())
            {
               this.ClientMutex.Release();
               int fsmState = this.GetFSMState();
               if (fsmState != FSMSTATE_CONNECTED)
               {
                  System.Windows.Forms.MessageBox.Show(Properties.Resources.NetGMNotConnectedMessage,
                     Properties.Resources.DefaultMessageBoxTitle,
                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                  m_logger.LogInfo("PLAP client is trying to start but the PLAP client is not connected.  Exiting...");
                  ILoggerFactory.StopLogger();
                  return;
               }

               // Before becoming NetGM, this process looks for an existing monitoring window by
               // the main module name and by the customized or installed title. If one is found,
               // it is told to show itself and this process exits.
               IntPtr h = IntPtr.Zero;
               String sWindowTitle = "";

               if (uicustom != null)
               {
                  uicustom.ProcessUICustomization();
                  sWindowTitle = uicustom.LoadResourceString("title");

                  m_logger.LogInfo("Customized Window Title '" + sWindowTitle + "' is found.");
               }

               if (string.IsNullOrEmpty(sWindowTitle))
               {
                  sWindowTitle = RegUtils.GetString("CurrentInstall", "PackageType");
               }

               h = WinUtils.FindWindow(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].Name, sWindowTitle);

               if (h != IntPtr.Zero)
               {
                  WinUtils.PostMessage(h, WM_ELVIRIA_COMMANDLINE_SHOWMAINWINDOW, IntPtr.Zero, IntPtr.Zero);
                  m_logger.LogInfo("Detected another instance of PLAP monitoring client window running inside the desktop. exiting");
                  ILoggerFactory.StopLogger();

                  return;
               }

               // From here on this process counts as the first instance, and the logger is fetched
               // again so that its messages carry the NetGM source.
               Globals.RunningWithPLAP = true;
               this.FirstInstance = true;
               ILoggerFactory.SetDefaultLoggingSource(LogSource.NetGM);
               m_logger = ILoggerFactory.GetLogger();
               m_logger.LogInfo("Running as NetGM");
            }
            else
            {
               // An acquire that fails means a regular desktop client holds the mutex. Its window
               // is needed to forward command-line actions, so without a handle this process
               // exits.
               this.hWndOtherInstance = this.FindOtherInstance();
               if (this.hWndOtherInstance == IntPtr.Zero)
               {
                  m_logger.LogInfo("Detected another instance of NetClient but cannot find its window handle.  Exiting...");
                  ILoggerFactory.StopLogger();
                  return;
               }
            }
         }

         m_logger.LogDebug("Processing command-line parameters if available");
         // Parsing comes after the instance checks because it reads FirstInstance and posts
         // messages to hWndOtherInstance.
         bool runAsNormal = this.ParseCommandLine(args, out bool InitOnly);

         // A second copy that ends with runAsNormal true (no action arguments, or -netgm given
         // last) only brings the first instance's window forward and exits. Otherwise it falls
         // through, skips the UI, saves settings and ends.
         if (!this.FirstInstance)
         {
            if (runAsNormal)
            {
               WinUtils.PostMessage(hWndOtherInstance, WM_ELVIRIA_COMMANDLINE_SHOWMAINWINDOW, IntPtr.Zero, IntPtr.Zero);
               m_logger.LogInfo("Another instance is running, exiting");
               ILoggerFactory.StopLogger();

               return;
            }
         }

         // InitOnly is tested before runAsNormal, so with "-initonly -netgm" runAsNormal is true
         // again, yet only initialization runs. The native layer is initialized and closed with no
         // UI, and both return codes are logged.
         if (InitOnly)
         {
            m_logger.LogInfo("Just do initialization as client is launched with a command-line parameter 'initonly'");
            ELVIRIA.Windows.Client.Infrastructure.NetClientDLL.ReturnType returnCode = Infrastructure.NetClientDLL.ReturnType.Success;
            Infrastructure.NetClientDLL.INetClientDLLFactory.InitFactory(System.Windows.Threading.Dispatcher.CurrentDispatcher);
            netClientDLL = Infrastructure.NetClientDLL.INetClientDLLFactory.GetDll;
            returnCode = netClientDLL.InitializeComponent(-1, out string errorMsg);

            if (returnCode != Infrastructure.NetClientDLL.ReturnType.Success)
            {
               m_logger.LogInfo("problem occurred during initialization: " + returnCode.ToString());
            }
            m_logger.LogInfo("Initialization completed successfully.");
            returnCode = netClientDLL.Close();
            if (returnCode != Infrastructure.NetClientDLL.ReturnType.Success)
            {
               m_logger.LogInfo("problem occurred during com adapter close: " + returnCode.ToString());
            }
            m_logger.LogInfo("COMAdapter closed successfully. Exiting.");
            ILoggerFactory.StopLogger();
            return;
         }

         if (runAsNormal)
         {
            //this event handler is set on the Trace object
            this.LogNetVersion();
            // Binding messages go to the log while the UI runs. The trace is closed once App.Run
            // returns.
            BindingErrorTraceListener.Msg += delegate (string x) { m_logger.LogInfo("Binding msg: " + x); };
            BindingErrorTraceListener.SetTrace();

            RunUI();

            BindingErrorTraceListener.CloseTrace();
         }

         try
         {
            // Settings are saved on every path that reaches here, including second copies that
            // only forwarded an action.
            Properties.Settings.Default.Save();
         }
         catch (System.Configuration.ConfigurationErrorsException ex)
         {
            m_logger.LogError("Error saving user.config: " + ex.Message);
         }

         // Keeps the client mutex object reachable until this point, so the garbage collector
         // cannot finalize it and free the named mutex while the App is still running.
         GC.KeepAlive(this.ClientMutex);

         m_logger.LogInfoBanner(bannerWidth, " NetClient done ");
         ILoggerFactory.StopLogger();
      }

      /// <summary>
      /// Marking the exception as observed stops the runtime from escalating it under the
      /// unobserved task exception policy. It is only logged.
      /// </summary>
      private void TaskScheduler_UnobservedTaskException(object sender, System.Threading.Tasks.UnobservedTaskExceptionEventArgs e)
      {
         m_logger.LogError("Task Scheduler Unobserved Task Exception:\n" + e.Exception.ToString());
         e.SetObserved();
      }

      /// <summary>
      /// This only logs the exception; the handler cannot stop the runtime from ending the process.
      /// </summary>
      private void ELVIRIAClient_UnhandledException(object sender, UnhandledExceptionEventArgs e)
      {
         Exception ex = (Exception)e.ExceptionObject;
         m_logger.LogError("Unhandled exception: " + ex.Message + "\n Call stack trace is:\n" + ex.StackTrace);
      }

      /// <summary>
      /// Rejects the Guest and Anonymous accounts by their well-known SIDs after showing a message
      /// box. Every other account passes.
      /// </summary>
      private bool IsValidUser()
      {
         WindowsIdentity windowsIdentity = WindowsIdentity.GetCurrent();
         m_logger.LogInfo("Currently logged in user is " + windowsIdentity.Name + ".");

         //See if the user is not a good user account.
         if (windowsIdentity.User.IsWellKnown(WellKnownSidType.AccountGuestSid) || windowsIdentity.User.IsWellKnown(WellKnownSidType.AnonymousSid))
         {
            System.Windows.MessageBox.Show(Properties.Resources.BadUserAccountMessage,
               Properties.Resources.DefaultMessageBoxTitle,
               System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            return false;
         }
         return true;
      }

      /// <summary>
      /// Run blocks until the WPF application shuts down, so every step after RunUI in Run happens
      /// only once the UI has closed.
      /// </summary>
      private void RunUI()
      {
         theApp = new App();
         //Supress the StartupUri property for the app, because we'll handle showing the app.

         m_logger.LogInfo("Initializing WPF");
         theApp.InitializeComponent();
         theApp.Run();
      }

      //Search for any command line argument that may sent to user when only loading config files is intended.
      private void VerifyLoadOnlyCommandLineParamExist(string[] args)
      {
         if (null == args || 0 == args.Length)
         {
            return;
         }
         // A substring match in any argument, ignoring case, sets the flag and stops the scan.
         foreach (string arg in args)
         {
            if (arg.IndexOf("-loadonly", System.StringComparison.InvariantCultureIgnoreCase) != -1)
            {
               //Set NetClient to exit when loading configs. Used by custom install package.
               Globals.IsLoadOnlyCommandLineParam = true;
               return;
            }
         }
      }

      //Determine if the NetGM command-line parameter exists
      private bool VerifyNetGMCommandLineParamExist(string[] args)
      {
         bool bFound = false;
         if (null == args || 0 == args.Length)
         {
            return bFound;
         }
         // Uses the same substring rule as -loadonly, and the first match ends the loop.
         foreach (string arg in args)
         {
            if (arg.IndexOf("-netgm", System.StringComparison.InvariantCultureIgnoreCase) != -1)
            {
               bFound = true;
               break;
            }
         }
         return bFound;
      }

      //Send a message to existing window regarding any command line argument if user parameterized the program start.
      private bool ParseCommandLine(string[] args, out bool InitOnly)
      {
         // Each argument is tested by substring, so longer options must come before their
         // prefixes: "-disconnectnow" before "-disconnect", and "-exitnow" before "-exit". A later
         // argument can override runAsNormal set by an earlier one. Messages are posted only when
         // this is a second copy with a known window.
         bool runAsNormal = true;
         InitOnly = false;

         if (null == args || 0 == args.Length)
         {
            return runAsNormal;
         }

         foreach (string arg in args)
         {
            if (arg.IndexOf("-disconnectnow", System.StringComparison.CurrentCultureIgnoreCase) != -1)
            {
               runAsNormal = false;
               if (false == this.FirstInstance && IntPtr.Zero != this.hWndOtherInstance)
               {
                  WinUtils.PostMessage(this.hWndOtherInstance, WM_ELVIRIA_COMMANDLINE_DISCONNECTNOW, IntPtr.Zero, IntPtr.Zero);
               }
            }
            else if (arg.IndexOf("-connect", System.StringComparison.CurrentCultureIgnoreCase) != -1)
            {
               // For a second copy, -connect forwards the request and has the native layer pass
               // the command-line parameters on to the other instance. For the first instance, it
               // starts the UI normally.
               if (false == this.FirstInstance && IntPtr.Zero != this.hWndOtherInstance)
               {
                  runAsNormal = false;
                  WinUtils.PostMessage(this.hWndOtherInstance, WM_ELVIRIA_COMMANDLINE_CONNECT, IntPtr.Zero, IntPtr.Zero);

                  Infrastructure.NetClientDLL.INetClientDLLFactory.InitFactory(System.Windows.Threading.Dispatcher.CurrentDispatcher);
                  netClientDLL = Infrastructure.NetClientDLL.INetClientDLLFactory.GetDll;

                  netClientDLL?.ProcessCmdLineParamsForOtherInstance();
               }
               else
               {
                  runAsNormal = true;
               }
            }
            else if (arg.IndexOf("-disconnect", System.StringComparison.CurrentCultureIgnoreCase) != -1)
            {
               runAsNormal = false;
               if (false == this.FirstInstance && IntPtr.Zero != this.hWndOtherInstance)
               {
                  WinUtils.PostMessage(this.hWndOtherInstance, WM_ELVIRIA_COMMANDLINE_DISCONNECT, IntPtr.Zero, IntPtr.Zero);
               }
            }
            else if (arg.IndexOf("-exitnow", System.StringComparison.CurrentCultureIgnoreCase) != -1)
            {
               //Just send a close message to the other instance and quit
               runAsNormal = false;
               if (false == this.FirstInstance && IntPtr.Zero != this.hWndOtherInstance)
               {
                  WinUtils.PostMessage(this.hWndOtherInstance, WM_ELVIRIA_COMMANDLINE_EXITNOW, IntPtr.Zero, IntPtr.Zero);
               }
            }
            else if (arg.IndexOf("-exit", System.StringComparison.CurrentCultureIgnoreCase) != -1)
            {
               //close the other instance and don't quit
               runAsNormal = false;
               if (false == this.FirstInstance && IntPtr.Zero != this.hWndOtherInstance)
               {
                  WinUtils.PostMessage(this.hWndOtherInstance, WM_ELVIRIA_COMMANDLINE_EXIT, IntPtr.Zero, IntPtr.Zero);
               }
            }
            else if (arg.IndexOf("-getstatus", System.StringComparison.CurrentCultureIgnoreCase) != -1)
            {
               //Get the FSM_STATE
               runAsNormal = false;
               // The FSM state read from the registry becomes the exit code, for example
               // FSMSTATE_CONNECTED when connected. -1 means no value was found and leaves the
               // code at zero.
               int state = this.GetFSMState();
               if (state != -1)
               {
                  Environment.ExitCode = state;
               }
            }
            else if (arg.IndexOf("-help", System.StringComparison.CurrentCultureIgnoreCase) != -1 ||
                     arg.IndexOf("/help", System.StringComparison.CurrentCultureIgnoreCase) != -1 ||
                     arg.IndexOf("-?", System.StringComparison.CurrentCultureIgnoreCase) != -1 ||
                     arg.IndexOf("/?", System.StringComparison.CurrentCultureIgnoreCase) != -1)
            {
               //we want to display help
               runAsNormal = false;
               AppUtils.LaunchHelp();
            }
            else if (arg.IndexOf("-initonly", System.StringComparison.CurrentCultureIgnoreCase) != -1)
            {
               //we want to run initialization and not display any UI
               runAsNormal = false;
               InitOnly = true;
               m_logger.LogInfo("NetClient is launched with a command-line parameter -initonly");

            }
            else if (arg.IndexOf("-netgm", System.StringComparison.InvariantCultureIgnoreCase) != -1)
            {
               // -netgm restores a normal start even when an earlier argument turned it off.
               runAsNormal = true;
            }
         }

         return runAsNormal;
      }

      private void LogCommandLine(string[] args)
      {
         // args here is the array the runtime passed to Main, so it is not null.
         if (0 == args.Length)
         {
            m_logger.LogInfo("The command line is empty");
            return;
         }
         StringBuilder sb = new StringBuilder("The command line is: ", 1024);
         foreach (string arg in args)
         {
            if (0 != sb.Length)
            {
               sb.Append(" ");
            }

            // prevent the password from showing in the log file
            if (arg.IndexOf("-password=", System.StringComparison.InvariantCultureIgnoreCase) != -1)
            {
               // The whole argument is replaced, which also hides any text before or after the
               // password within that argument.
               sb.Append("-password=****");
            }
            else
            {
               sb.Append(arg);
            }
         }

         m_logger.LogInfo(sb.ToString());
      }

      //Find the main window handle of the other instance of NetClient
      private IntPtr FindOtherInstance()
      {
         IntPtr hWnd = IntPtr.Zero;
         //Find an instance of the app.exe running and bring it into the foreground

         Process currentProcess = Process.GetCurrentProcess();
         m_logger.LogInfo("$$$$ This process name is <" + currentProcess.ProcessName + ">");

         //use the process name to get to the other instance. bugid 13419
         Process[] instanceProcesses = Process.GetProcessesByName(currentProcess.ProcessName);
         // Other processes with the same name are checked, and the first one found ends the search
         // whether or not a handle was obtained. If its MainWindowHandle is zero, the window is
         // looked up by module name and title instead. The title is null when neither the
         // customization nor the registry supplies one.
         foreach (Process process in instanceProcesses)
         {
            if (process.Id != currentProcess.Id)
            {
               //Get the window handle from the process
               hWnd = process.MainWindowHandle;
               if (hWnd != IntPtr.Zero)
               {
                  break;
               }
               else // For Multi-Platform Support
               {
                  String sWindowTitle = "";
                  if (uicustom != null)
                  {
                     uicustom.ProcessUICustomization();
                     sWindowTitle = uicustom.LoadResourceString("title");
                     m_logger.LogInfo("Customized Window Title '" + sWindowTitle + "' is found.");
                  }

                  if (string.IsNullOrEmpty(sWindowTitle))
                  {
                     sWindowTitle = RegUtils.GetString("CurrentInstall", "PackageType");
                  }

                  if (string.IsNullOrEmpty(sWindowTitle))
                  {
                     hWnd = WinUtils.FindWindow(process.MainModule.ModuleName, null);
                  }
                  else
                  {
                     hWnd = WinUtils.FindWindow(process.MainModule.ModuleName, sWindowTitle);
                  }

                  break;
               }
            }
         }

         return hWnd;
      }

      private int GetFSMState()
      {
         return RegUtils.GetDWORD(null, "FSMState", -1);
      }

      /// <summary>
      /// See if the Properties.Settings need to be upgraded. Needed if upgrading from an earlier version.
      /// </summary>
      private bool VerifyAppSettings()
      {
         // Reload rereads the per-user file, so a corrupt file surfaces here as
         // ConfigurationErrorsException rather than later in the run.
         try
         {
            m_logger.LogInfo("Reading app settings from per user configuration file.");
            ELVIRIA.Windows.Client.UI.Properties.Settings.Default.Reload();
            //See if the call the update flag is set.  If so upgrade the settings.
            if (ELVIRIA.Windows.Client.UI.Properties.Settings.Default.CallUpgrade == true)
            {
               m_logger.LogInfo("Upgrading app settings from old configuration file.");
               // Upgrade copies values from the previous version's settings. Clearing CallUpgrade
               // and saving means later starts skip this step.
               ELVIRIA.Windows.Client.UI.Properties.Settings.Default.Upgrade();

               ELVIRIA.Windows.Client.UI.Properties.Settings.Default.CallUpgrade = false;
               ELVIRIA.Windows.Client.UI.Properties.Settings.Default.Save();
            }
         }
         catch (System.Configuration.ConfigurationErrorsException ex)
         {
            // A corrupt user.config is deleted, and a new copy of the program is started that
            // recreates it. The WPF application does not exist yet, so this copy ends by
            // returning false.
            string filename = ((ex.InnerException as System.Configuration.ConfigurationErrorsException) ?? ex).Filename;
            // The file name comes from the inner ConfigurationErrorsException when there is one,
            // and otherwise from the outer exception.
            File.Delete(filename);
            Process.Start(Assembly.GetExecutingAssembly().Location);
            return false;
         }
         catch (System.Exception ex)
         {
            // Any other failure also makes Run exit, after it is logged.
            m_logger.LogError("VerifyAppSettings Exception: " + ex.Message);
            return false;
         }

         return true;
      }

      /// <summary>
      /// Initialize global variables used in the application
      /// </summary>
      private void InitGlobals()
      {
         // Reset here so that only VerifyLoadOnlyCommandLineParamExist, which runs shortly after
         // in Run, can set it.
         Globals.IsLoadOnlyCommandLineParam = false;

         // The rendering choice is read from configuration here. Run later overrides it to true
         // when this process becomes the PLAP instance.
         if (AppUtils.BypassHardwareRenderingEnabled())
         {
            Globals.BypassHardwareRendering = true;
            m_logger.LogInfo("BypassHardwareRendering is enabled");
         }
         else
         {
            Globals.BypassHardwareRendering = false;
         }

         // Created after the logger because it receives the logger. Run and FindOtherInstance use
         // it to obtain a customized window title.
         uicustom = new UICustomization(this.m_logger);

         m_logger.LogInfo("Successfully initialized global variables");
      }

      public void Dispose()
      {
         // Disposes the client mutex when one was created.
         this.ClientMutex?.Dispose();
      }

   }
}
