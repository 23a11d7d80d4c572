/*
 * Collects small static helpers shared by the UI. They translate between the COM adapter enums and
 * the client's own enums, find log folders, show development error pop-ups, and turn signal
 * percentages into bars. They also cache bitmaps, look up resource strings and settings, build
 * formatted inline text, and load a custom window icon. The image cache is the only state here,
 * and it fills on the first request for each name. The Wi-Fi details panel combines ToBars with
 * ELVIRIAImageCache.GetImage to pick an icon such as SignalStrength3Lrg.png, and the hotspot list
 * classifies entries with ToHotSpotTypes and drops those that come back Unknown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ELVIRIA.Windows.Client.Infrastructure.Log;
using ELVIRIA.Windows.Client.Infrastructure.Utilities;
using ELVIRIAWindowsClientCOMAdapterServerLib;
using Brush = System.Windows.Media.Brush;


namespace ELVIRIA.Windows.Client.UI
{
    /// <summary>
    /// Translates between COM adapter enumerations and the UI's enumerations; each method falls
    /// back to an Unknown value for an unmapped input instead of throwing.
    /// </summary>
    public static class EnumConvert
    {
        /// <summary>
        /// Classifies a hotspot from its adapter subtype and, for some subtypes, from its name or
        /// encryption flag. Only the default branch leaves the result as Unknown, and it also
        /// writes a trace line.
        /// </summary>
        public static HotspotTypes ToHotSpotTypes(COMADAPTER_WIFI_SUBTYPE_ID HotspotType, IWiFiAvailableHotspots Hotspot)
        {
            HotspotTypes hstype = HotspotTypes.Unknown;
            switch (HotspotType)
            {
                // Within this subtype only the name attwifi counts as ATT, compared ignoring case,
                // so ATTWIFI gives ATT and any other name gives Partner.
                case COMADAPTER_WIFI_SUBTYPE_ID.COMADAPTER_WIFI_SUBTYPE_ID_ATT_HOTSPOT:
                    if (string.Compare(Hotspot.HotspotName, "attwifi", true) == 0)
                        hstype = HotspotTypes.ATT;
                    else
                        hstype = HotspotTypes.Partner;
                    break;
                case COMADAPTER_WIFI_SUBTYPE_ID.COMADAPTER_WIFI_SUBTYPE_ID_PRIVATE_HOTSPOT:
                    hstype = HotspotTypes.Private;
                    break;
                // These four subtypes are told apart only by encryption: an encrypted network
                // becomes Encrypted and an open one becomes ThirdParty.
                case COMADAPTER_WIFI_SUBTYPE_ID.COMADAPTER_WIFI_SUBTYPE_ID_OPEN_HOTSPOT:
                case COMADAPTER_WIFI_SUBTYPE_ID.COMADAPTER_WIFI_SUBTYPE_ID_OPENSPOTAUTH_HOTSPOT:
                case COMADAPTER_WIFI_SUBTYPE_ID.COMADAPTER_WIFI_SUBTYPE_ID_PERSONAL_HOTSPOT:
                case COMADAPTER_WIFI_SUBTYPE_ID.COMADAPTER_WIFI_SUBTYPE_ID_UNKNOWN:
                    if(Hotspot.IsEncrypted)
                        hstype = HotspotTypes.Encrypted;
                    else
                        hstype = HotspotTypes.ThirdParty;
                    break;
                // Tower Wi-Fi zones map to ATT without any name check.
                case COMADAPTER_WIFI_SUBTYPE_ID.COMADAPTER_WIFI_SUBTYPE_ID_TOWER_WIFI_ZONE:
                    hstype = HotspotTypes.ATT;
                    break;
                default:
                    hstype = HotspotTypes.Unknown;
                    System.Diagnostics.Trace.WriteLine("Unknown hotspot type <" + HotspotType.ToString() + ">");
                    break;
            }
            return hstype;
        }
        /// <summary>
        /// Maps the UI connection type to the adapter's type; anything other than Ethernet or Wifi,
        /// including Unknown, becomes the adapter's unknown value.
        /// </summary>
        public static COMADAPTER_CONNECTION_TYPE ConnectionType(ClientConnectionTypes cctype)
        {
            COMADAPTER_CONNECTION_TYPE comcctype;
            switch (cctype)
            {
                case ClientConnectionTypes.Ethernet:
                {
                    comcctype = COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_ETHERNET;
                    break;
                }
                case ClientConnectionTypes.Wifi:
                {
                    comcctype = COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_WIFI;
                    break;
                }
                default:
                {
                    comcctype = COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_UNKNOWN;
                    break;
                }
            }
            return comcctype;
        }
        /// <summary>
        /// Inverse of the overload above, so Ethernet and Wifi round-trip unchanged and every other
        /// adapter value comes back as Unknown.
        /// </summary>
        public static ClientConnectionTypes ConnectionType(COMADAPTER_CONNECTION_TYPE comcctype)
        {
            ClientConnectionTypes cctype;

            switch (comcctype)
            {
                case COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_ETHERNET:
                {
                    cctype = ClientConnectionTypes.Ethernet;
                    break;
                }
                case COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_WIFI:
                {
                    cctype = ClientConnectionTypes.Wifi;
                    break;
                }
                default:
                {
                    cctype = ClientConnectionTypes.Unknown;
                    break;
                }
            }

            return cctype;
        }
        /// <summary>
        /// Derives the medium from an in-progress connecting status: wired attempts give Ethernet,
        /// Wi-Fi attempts give Wifi, and not connecting, initializing or any other status give
        /// Unknown.
        /// </summary>
        public static ClientConnectionTypes ConnectionType(COMADAPTER_CONNECTING_STATUS comcctype)
        {
            ClientConnectionTypes cctype;

            switch (comcctype)
            {
                case COMADAPTER_CONNECTING_STATUS.COMADAPTER_CONNECTING_NOT_CONNECTING:
                case COMADAPTER_CONNECTING_STATUS.COMADAPTER_CONNECTING_INITIALIZING:
                {
                    cctype = ClientConnectionTypes.Unknown;
                    break;
                }
                case COMADAPTER_CONNECTING_STATUS.COMADAPTER_CONNECTING_WITH_WIRE:
                {
                    cctype = ClientConnectionTypes.Ethernet;
                    break;
                }
                case COMADAPTER_CONNECTING_STATUS.COMADAPTER_CONNECTING_WITH_WIFI:
                {
                    cctype = ClientConnectionTypes.Wifi;
                    break;
                }
                default:
                {
                    cctype = ClientConnectionTypes.Unknown;
                    break;
                }
            }

            return cctype;
        }
    }
    public static class AGNUIUtils
    {
        /// <summary>
        /// Always logs the message first, then shows a modal error box only when AppUtils allows
        /// development messages for this assembly. With a null owner, the box has no parent window.
        /// </summary>
        public static void DisplayDevelopmentErrorMsg(Window owner, ILogger logger, string msg)
        {
            logger.LogError(msg);
            if(AppUtils.CanDisplayDevelopmentMessage(Assembly.GetExecutingAssembly()))
            {
                if (owner != null)
                {
                    MessageBox.Show(owner, msg, "Open QA Problem", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    MessageBox.Show(msg, "Open QA Problem", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Uses the per-user LocalApplicationData tree when the configuration is per user and
        /// Globals.RunningWithPLAP is false, and the machine-wide CommonApplicationData tree
        /// otherwise; both paths end in AGNS\NetClient.
        /// </summary>
        public static string GetEventLogPath
        {
            get
            {
                string pathToEventLogResource;

                // per-user configuration
                if (AppUtils.PerUserConfiguration() && !Globals.RunningWithPLAP)
                {
                    pathToEventLogResource = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\AGNS\NetClient";
                }
                else
                {
                    // per-machine configuration
                    pathToEventLogResource = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\AGNS\NetClient";
                }

                return pathToEventLogResource;
            }
        }

        /// <summary>
        /// Unlike GetEventLogPath, this ignores per-user configuration and always returns the
        /// machine-wide folder.
        /// </summary>
        public static string GetLogPath
        {
            get
            {
                // per-machine configuration
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\AGNS\NetClient";
            }
        }
    }
    public static class SignalStrengthConvert
    {
        /// <summary>
        /// Clamps the percentage to 100, then divides by 20 and rounds up, giving 0 to 5 bars; any
        /// nonzero signal shows at least one bar. For example, 0 gives 0, 1 gives 1, 45 gives
        /// ceiling(2.25) = 3, 100 gives 5, and 150 is clamped to 100 and also gives 5.
        /// </summary>
        public static uint ToBars(uint Percentage)
        {
            if (Percentage < 0)
                Percentage = 0;
            else if (Percentage > 100)
                Percentage = 100;

            return (uint)Math.Ceiling(Percentage / 20.0);
        }
    }
    /// <summary>
    /// Process-wide cache of bitmaps loaded through ResUtils, keyed by the requested name, so each
    /// image is loaded once and every caller shares the same BitmapImage instance.
    /// </summary>
    public static class ELVIRIAImageCache
    {
        static readonly Dictionary<string, BitmapImage> ImageCache;

        static ELVIRIAImageCache()
        {
            ImageCache = new Dictionary<string, BitmapImage>();
        }

        /// <summary>
        /// Returns the cached image, or loads and caches it. A null load result is returned but not
        /// stored, so a missing image is retried on each call. A null name throws, because
        /// Dictionary lookups reject null keys.
        /// </summary>
        public static BitmapImage GetImage(string ImageName)
        {
            BitmapImage bm;
            if (!ImageCache.TryGetValue(ImageName, out bm))
            {
                bm = ResUtils.LoadImage(ImageName);
                if (bm != null)
                    ImageCache.Add(ImageName, bm);
            }

            return bm;
        }

        /// <summary>
        /// Works like the single-name overload, but the cache key joins relativePath and imageName
        /// with no separator; for example, Icons\ plus Wifi.png gives the key Icons\Wifi.png.
        /// </summary>
        public static BitmapImage GetImage(string relativePath, string imageName)
        {
            BitmapImage bm;
            if (!ImageCache.TryGetValue(relativePath + imageName, out bm))
            {
                bm = ResUtils.LoadImage(relativePath, imageName);
                if (bm != null)
                    ImageCache.Add(relativePath + imageName, bm);
            }

            return bm;
        }

        /// <summary>
        /// The checkbox images are fetched through the cache on every access rather than held in
        /// fields.
        /// </summary>
        public static BitmapImage UnCheckedBoxHImage
        {
            get { return GetImage("UnCheckedBoxH.png"); }
        }

        public static BitmapImage CheckedBoxHImage
        {
            get { return GetImage("CheckedBoxH.png"); }
        }
    }

	public class ELVIRIAResUtils
	{
		/// <summary>
		/// Looks up a localized string in this assembly, under the resources namespace named by the
		/// ResourcesNamespace setting.
		/// </summary>
		public static string GetResString(string resName)
		{
			return ResUtils.GetResString(UI.Properties.Settings.Default.ResourcesNamespace,
				Assembly.GetExecutingAssembly(), resName);
		}

		//
		//	Check if Dial should be displayed in the Global Connections UI
		//
		public static bool ShowDialConnection()
		{
			bool fShowDialConnection = false;

			// The setting has three meaningful values. A value of -1 defers to the ShowDial
			// registry DWORD, read with 0 passed as the default, and shows dial only when it
			// equals 1. A value of 1 forces dial on, and any other value, such as 0, hides it.
			if (UI.Properties.Settings.Default.ShowDialConnection == -1)
			{
				if (RegUtils.GetDWORD(null,"ShowDial", 0) == 1)
				{
					fShowDialConnection = true;
				}
				else
				{
					fShowDialConnection = false;
				}
			}
			else
			if (UI.Properties.Settings.Default.ShowDialConnection == 1)
			{
				fShowDialConnection = true;
			}
			else
			{
				fShowDialConnection = false;
			}

			return fShowDialConnection;
		}
	}
	/// <summary>
	/// Builds WPF inline elements for formatted text; because the Inline overloads accept another
	/// Inline, calls nest, so Bold(Underline("x")) yields bold underlined text.
	/// </summary>
	public class FmtStr
	{
		#region ColorText related functions

		//
		//	Create a ColoredText element. This merely creates a Run element and calls the overloaded ColorText() lower down
		//
		public static Inline ColorText(string Text, Brush Foreground, Brush Background)
		{
			return (ColorText(new Run(Text), Foreground, Background));
		}

		//
		//	Create a ColoredText element given an element as its content
		//
		public static Inline ColorText(Inline Element, Brush Foreground, Brush Background)
		{
			// Sets the brushes on the passed element itself and returns that same instance, so the
			// caller's Inline is changed, not copied.
			Element.Foreground = Foreground;
			Element.Background = Background;

			return (Element);
		}

		#endregion

		#region Bold related functions

		//
		//	Create a Bold element
		//
		public static Inline Bold(string Text)
		{
			return (new Bold(new Run (Text)));
		}
		//
		//	Create a bold element with an element as its content
		//
		public static Inline Bold(Inline Element)
		{
			return (new Bold(Element));
		}

		#endregion

		#region Underline related functions

		//
		//	Create an Underline element
		//
		public static Inline Underline(string Text)
		{
			return (new Underline(new Run (Text)));
		}

		//
		//	Create an underline element with an element as its content
		//
		public static Inline Underline(Inline Element)
		{
			return (new Underline(Element));
		}

		#endregion

		#region Itatics related functions

		//
		//	Create an Italics element
		//
		public static Inline Italics(string Text)
		{
			return (new Italic(new Run (Text)));
		}

		//
		//	Create an italics element with an element as its content
		//
		public static Inline Italics(Inline Element)
		{
			return (new Italic(Element));
		}

		#endregion

		#region URL related functions

		//
		//	Create a Hyperlink element
		//
		public static Inline URL(string Text, string URLString)
		{
			return URL(new Run(Text), URLString);
		}

		/// <summary>
		/// NavigateUri is built with new Uri, which throws UriFormatException for a relative or
		/// malformed string, so URLString must be an absolute URI.
		/// </summary>
		public static Inline URL(Inline Element, string URLString)
		{
			return new Hyperlink(Element) { NavigateUri = new Uri (URLString) };
		}

		#endregion
	}
	/// <summary>
	/// Lets a deployment override window icons by placing externalicon.ico in the application
	/// folder.
	/// </summary>
	public static class CustomIcon
	{
		public static string GetIconPath
		{
			get
			{
				string ExePath = Paths.ApplicationPath;

				// Returns null rather than a path fragment when the application path is
				// unavailable.
				if (ExePath == null) return (null);

				return(ExePath +  @"\externalicon.ico");
			}
		}

		public static bool IsUsingCustomIcon()
		{
			bool flag = false;

			// File.Exists returns false for a null path, so a missing application path reads as no
			// custom icon instead of throwing.
			if (File.Exists(GetIconPath))
			{
				flag = true;
			}

			return flag;
		}

		/// <summary>
		/// The object must be a Window; the cast sits outside the try block, so any other type
		/// throws to the caller.
		/// </summary>
		public static void LoadCustomIcon(DependencyObject WindowObj)
		{
			if (IsUsingCustomIcon())
			{
				Window Wnd = (Window)WindowObj;
				Icon icon = null;

				try
				{
					// The .ico is read through System.Drawing and re-encoded into a memory stream
					// because Window.Icon needs a WPF ImageSource. The stream is rewound because
					// Save leaves its position at the end.
					icon = new Icon(GetIconPath);
					MemoryStream Stream = new MemoryStream();
					icon.Save(Stream);
					Stream.Seek(0, SeekOrigin.Begin);
					Wnd.Icon = BitmapFrame.Create(Stream);
					icon.Dispose();
				}

				catch (Exception e)
				{
                    // On any failure the icon object is released, the error is only traced, and
                    // the window keeps its existing icon.
                    icon?.Dispose();
					System.Diagnostics.Trace.WriteLine("LoadCustomIcon failed: " + e.Message);
				}
			}
			else
			{
				System.Diagnostics.Trace.WriteLine("No Custom Icon exists");
			}
		}
	}
}
