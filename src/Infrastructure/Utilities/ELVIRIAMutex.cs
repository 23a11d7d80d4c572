using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace ELVIRIA.Windows.Client.Infrastructure.Utilities
{
    /// <summary>
    /// A named mutex for the single-instance checks. Acquire and Release belong to the calling
    /// thread, as with any mutex.
    /// </summary>
    public class ELVIRIAMutex : IDisposable
    {
        private Mutex mutex;

        /// <summary>
        /// Opens the mutex name if some process has created it; false when it does not exist.
        /// </summary>
        public bool OpenExisting(string name)
        {
            return Mutex.TryOpenExisting(name, out mutex);
        }

        /// <summary>
        /// Creates the mutex name, or opens it when it exists already (createdNew false; then
        /// initiallyOwned does not take ownership). False when it can be neither created nor opened.
        /// </summary>
        public bool Create(string name, bool initiallyOwned, out bool createdNew)
        {
            createdNew = false;
            try
            {
                if (RuntimeInformation.FrameworkDescription.StartsWith(".NET Framework"))
                    mutex = CreateShared(name, initiallyOwned, out createdNew);
                else
                    mutex = new Mutex(initiallyOwned, name, out createdNew);
                return true;
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is IOException || ex is WaitHandleCannotBeOpenedException)
            {
                return false;
            }
        }

        /// <summary>
        /// Takes ownership without waiting; false when another thread or process owns the mutex.
        /// </summary>
        public bool Acquire()
        {
            try
            {
                return mutex.WaitOne(0);
            }
            catch (AbandonedMutexException)
            {
                // The owner ended without releasing it; ownership passes to this thread.
                return true;
            }
        }

        /// <summary>
        /// Gives up ownership; throws ApplicationException when this thread does not own the mutex.
        /// </summary>
        public void Release()
        {
            if (mutex == null)
                throw new ApplicationException("The mutex has not been created or opened.");
            mutex.ReleaseMutex();
        }

        public void Dispose()
        {
            mutex?.Dispose();
            mutex = null;
        }

        /// <summary>
        /// The sign-in-screen copy and a user-session copy run under different accounts, so every
        /// account may wait on and release the mutex. Access rules exist on .NET Framework only,
        /// hence this separate method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Mutex CreateShared(string name, bool initiallyOwned, out bool createdNew)
        {
            MutexSecurity security = new MutexSecurity();
            security.AddAccessRule(new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                MutexRights.Synchronize | MutexRights.Modify, AccessControlType.Allow));
            return new Mutex(initiallyOwned, name, out createdNew, security);
        }
    }
}
