/*
 * Holds the terminal app's session, user and device settings. Most values are read from and
 * written to Xamarin.Essentials Preferences on every access rather than cached, and the password
 * goes to SecureStorage instead. CurrentUser is the main in-memory object: assigning it pushes its
 * credentials into storage, and the credential setters copy each write back onto it, so the two
 * stay in step. Terminal storage zones and loading bays are stored as JSON strings. Scanner mode
 * is stored as an int, and IsCameraVisible and IsManualEntry are two views of that one value.
 */
using IXLANO.GALTAZO.Shipper.Globals;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using TerminalStorageZone = IXLANO.GALTAZO.Shipper.Globals.Models.TerminalStorageZone;
using Newtonsoft.Json;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.Services
{
	public class GlobalState
	{
		/// <summary>
		/// These strings are the stored key names. Renaming one leaves values saved under the old
		/// name unread, so the getter falls back to its default.
		/// </summary>
		private const string IsApplicationActivatedStorageKey = "IsApplicationActivated";
		private const string APIActivationCodeStorageKey = "APIActivationCode";

		private const string APISessionKeyStorageKey = "APISessionKey";
		private const string APIServiceEndpointStorageKey = "APIServiceEndpoint";

		private const string APIUserNameStorageKey = "APIUserName";
		private const string APIPasswordStorageKey = "APIPassword";
		private const string APIUserGUIDStorageKey = "APIUserGUID";

		private const string IsUserLoggedInStorageKey = "IsUserLoggedIn";

		private const string ScannerApplicationModeKey = "ScannerApplicationMode";

		private const string ScannerModeKey = "ScannerMode";

		private const string CurrentTerminalIDKey = "CurrentTerminalID";
		private const string CurrentTerminalNameKey = "CurrentTerminalName";
		private const string CurrentTerminalStorageZonesKey = "CurrentTerminalStorageZones";
		private const string CurrentTerminalLoadingBaysKey = "CurrentTerminalLoadingBays";

		public bool IsUserLoggedIn
		{
			get
			{
				// Both conditions must hold. After CurrentUser = null blanks the token, this reads
				// false even if the stored flag is still true.
				return !string.IsNullOrEmpty(APISessionKey) && Preferences.Get(IsUserLoggedInStorageKey, false);
			}
			set
			{
				Preferences.Set(IsUserLoggedInStorageKey, value);
			}
		}

		private User m_CurrentUser;
		public User CurrentUser
		{
			get
			{
				return m_CurrentUser;
			}
			set
			{
				// Assigning a user copies its name, password and token into storage; assigning
				// null blanks all three. The field is set first, so the setters below also write
				// back into the same user object.
				m_CurrentUser = value;

				if (m_CurrentUser != null)
				{
					APIUserName = m_CurrentUser.Username;
					APIPassword = m_CurrentUser.Password;
					APISessionKey = m_CurrentUser.Token;
				}
				else
				{
					APIUserName = null;
					APIPassword = null;
					APISessionKey = null;
				}
			}
		}

		private string m_DeviceManufacturer;
		public string DeviceManufacturer
		{
			get
			{
				return m_DeviceManufacturer;
			}
			set
			{
				m_DeviceManufacturer = value;
			}
		}

		/// <summary>
		/// The match is exact and case-sensitive, so a null or "cipherlab" manufacturer gives
		/// false.
		/// </summary>
		public bool IsCipherLabDevice()
		{
			if(m_DeviceManufacturer == "CipherLab")
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// The flag is cleared first, then assigning null blanks the name, password and token.
		/// Because the field is already null by then, the credential setters have no user to write
		/// back into.
		/// </summary>
		public void ClearCurrentUser()
		{
			IsUserLoggedIn = false;
			CurrentUser = null;
		}

		/// <summary>
		/// Only the ID and name are reset, and the stored zones and loading bays stay. The ID
		/// becomes 0, while the getter's default for a missing key is 1, so a cleared terminal
		/// reads 0, not 1.
		/// </summary>
		public void ClearCurrentTerminal()
		{
			CurrentTerminalID = 0;
			CurrentTerminalName = string.Empty;
		}

		public string APIUserName
		{
			get
			{
				return Preferences.Get(APIUserNameStorageKey, string.Empty);
			}
			set
			{
				Preferences.Set(APIUserNameStorageKey, value);

				if (CurrentUser != null)
				{
					CurrentUser.Username = value;
				}
			}
		}

		/// <summary>
		/// Kept in the device's secure storage, not in the plain preferences; a password an earlier
		/// version left in the preferences is removed on the next write.
		/// </summary>
		public string APIPassword
		{
			get
			{
				// A missing key comes back as null and is turned into an empty string. Result
				// waits synchronously for the read.
				return SecureStorage.GetAsync(APIPasswordStorageKey).Result ?? string.Empty;
			}
			set
			{
				Preferences.Remove(APIPasswordStorageKey);
				// Null or empty removes the entry instead of storing it, so the getter returns an
				// empty string either way.
				if (string.IsNullOrEmpty(value))
				{
					SecureStorage.Remove(APIPasswordStorageKey);
				}
				else
				{
					SecureStorage.SetAsync(APIPasswordStorageKey, value).Wait();
				}

				if(CurrentUser != null)
				{
					CurrentUser.Password = value;
				}
			}
		}


		public string APISessionKey
		{
			get
			{
				return Preferences.Get(APISessionKeyStorageKey, string.Empty);
			}
			set
			{
				Preferences.Set(APISessionKeyStorageKey, value);

				if(CurrentUser != null)
				{
					CurrentUser.Token = value;
				}
			}
		}

		public string APIEndpoint
		{
			get
			{
				return Preferences.Get(APIServiceEndpointStorageKey, string.Empty);
			}
			set
			{
				Preferences.Set(APIServiceEndpointStorageKey, value);
			}
		}

		public ScannerApplicationMode ScannerApplicationMode
		{
			get
			{
				// The enum is stored as its int value with Terminal as the default, so changing
				// the enum's numbers changes what saved settings mean.
				return (ScannerApplicationMode)Preferences.Get(ScannerApplicationModeKey, (int)ScannerApplicationMode.Terminal);
			}
			set
			{
				Preferences.Set(ScannerApplicationModeKey, (int)value);
			}
		}

		public int CurrentTerminalID
		{
			get
			{
				return Preferences.Get(CurrentTerminalIDKey, 1);
			}
			set
			{
				Preferences.Set(CurrentTerminalIDKey, value);
			}
		}

		public string CurrentTerminalName
		{
			get
			{
				return Preferences.Get(CurrentTerminalNameKey, "(none)");
			}
			set
			{
				Preferences.Set(CurrentTerminalNameKey, value);
			}
		}

		public List<TerminalStorageZone> CurrentTerminalStorageZones
		{
			get
			{
				// Each read deserializes a fresh list, so editing the returned list changes
				// nothing stored; assign the edited list back through the setter. A missing key
				// deserializes the default "[]" into an empty list.
				return JsonConvert.DeserializeObject<List<TerminalStorageZone>>(Preferences.Get(CurrentTerminalStorageZonesKey, JsonConvert.SerializeObject(new List<TerminalStorageZone>())));
			}
			set
			{
				// Assigning null stores the JSON text "null", which the getter then reads back as
				// null, not an empty list.
				Preferences.Set(CurrentTerminalStorageZonesKey, JsonConvert.SerializeObject(value));
			}
		}

		public List<TerminalLoadingBay> CurrentTerminalLoadingBays
		{
			get
			{
				// Like the zones, each read returns a new copy, and a missing key gives an empty
				// list.
				return JsonConvert.DeserializeObject<List<TerminalLoadingBay>>(Preferences.Get(CurrentTerminalLoadingBaysKey, JsonConvert.SerializeObject(new List<TerminalLoadingBay>())));
			}
			set
			{
				Preferences.Set(CurrentTerminalLoadingBaysKey, JsonConvert.SerializeObject(value));
			}
		}

		public ScannerMode ScannerMode
		{
			get
			{
				return (ScannerMode)Preferences.Get(ScannerModeKey, (int)ScannerMode.ManualEntry);
			}
			set
			{
				Preferences.Set(ScannerModeKey, (int)value);
			}
		}


		/// <summary>
		/// This and IsManualEntry write the same stored mode, so setting either one to false
		/// selects the other mode.
		/// </summary>
		public bool IsCameraVisible
		{
			get
			{
				return ScannerMode == ScannerMode.Camera;
			}
			set
			{
				if (value)
				{
					ScannerMode = ScannerMode.Camera;
				}
				else
				{
					ScannerMode = ScannerMode.ManualEntry;
				}
			}
		}


		public bool IsManualEntry
		{
			get
			{
				return ScannerMode == ScannerMode.ManualEntry;
			}
			set
			{
				if (value)
				{
					ScannerMode = ScannerMode.ManualEntry;
				}
				else
				{
					ScannerMode = ScannerMode.Camera;
				}
			}
		}

		/// <summary>
		/// This one is not persisted and lives only in this instance's memory.
		/// </summary>
		public bool IsScannerPageActive { get; set; }
	}
}
