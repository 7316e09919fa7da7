/*
 * Holds the device settings as one shared view model: getInstance builds it on first request, and
 * clearInstance drops it so the next request rebuilds it from defaults. The private constructor
 * assigns every starting value through the public properties. It also pre-sizes five observable
 * collections with fixed numbers of row objects, so later code fills rows by index instead of
 * adding them. Each scalar property keeps its value in a backing field and passes its own name to
 * OnPropertyChanged, in most cases only when the new value differs. The classes after it are the
 * row types held by those collections, built on the same property pattern.
 */
using System;
using System.Collections.ObjectModel;

namespace ZalvaVio.ViewModel
{
    /// <summary>
    /// The constructor is private, so getInstance is the only way other code obtains this view
    /// model, and at most one instance is reachable through it at a time.
    /// </summary>
    public class DeviceSettingsVM : BaseVM
    {
        #region Instance

        /// <summary>
        /// Null until the first getInstance call, and null again after clearInstance until the next
        /// call.
        /// </summary>
        private static DeviceSettingsVM deviceSettingsVM = null;

        /// <summary>
        /// The collection setters are private and only the constructor assigns them. Each
        /// collection object therefore lasts as long as its view model, and callers change only its
        /// items or the items' properties.
        /// </summary>
        public ObservableCollection<Email> email { get; private set; }

        public ObservableCollection<Phone> phone { get; private set; }

        /// <summary>
        /// Holds 64 RemoteInfo rows, each built with five Remote entries, so 320 Remote objects
        /// exist once construction finishes.
        /// </summary>
        public ObservableCollection<RemoteInfo> remoteInfo { get; private set; }

        public ObservableCollection<CallerID> callerID { get; private set; }

        /// <summary>
        /// Sixteen byte entries kept as one flat list. Code that reads them by index depends on the
        /// order and count the constructor sets up.
        /// </summary>
        public ObservableCollection<NetworkSequence> staticIP { get; private set; }

        /// <summary>
        /// Builds the instance on the first call and returns that same object on later calls. Two
        /// calls in a row give the same reference, while a call after clearInstance gives a new
        /// object holding constructor defaults.
        /// </summary>
        public static DeviceSettingsVM getInstance()
        {
            if (deviceSettingsVM == null)
            {
                deviceSettingsVM = new DeviceSettingsVM();
            }
            return deviceSettingsVM;
        }

        /// <summary>
        /// Only clears the static reference. Code still holding the old instance keeps using it and
        /// sees none of the values of the instance the next getInstance call creates.
        /// </summary>
        public static void clearInstance()
        {
            deviceSettingsVM = null;
        }

        /// <summary>
        /// Starting values go through the public setters. An assignment that differs from the
        /// backing field's zero or null default therefore reaches OnPropertyChanged, for example
        /// dsm = 1. An assignment equal to that default, such as dsmMin = 0 or autoTimeUpdate =
        /// false, leaves the field as it was and raises nothing.
        /// </summary>
        private DeviceSettingsVM()
        {
            email = new ObservableCollection<Email>();
            phone = new ObservableCollection<Phone>();
            remoteInfo = new ObservableCollection<RemoteInfo>();
            callerID = new ObservableCollection<CallerID>();
            staticIP = new ObservableCollection<NetworkSequence>();

            // DateTime.MinValue is also the default of a DateTime field, so this assignment
            // changes nothing and raises no notification.
            this.systemDateTime = DateTime.MinValue;
            this.systemFirmware = "0.0";
            this.softwareVersion = "0.0";
            // DateTime.ToString() with no format uses the current culture, so the starting text of
            // batteryChangeDate depends on the machine's culture settings.
            this.batteryChangeDate = DateTime.MinValue.ToString();
            this.dsm = 1;
            this.dsmHour = 10;
            this.dsmMin = 0;
            this.dsmMeridian = 1;
            this.dsmPhone = "";
            this.dsmCarrier = 0;
            this.dsmCustomCarrier = "";
            this.daylightSavings = true;
            this.systemDescription = "";
            this.systemID = 1;

            this.powerOnOff = 1;
            this.activeSensorMode = 0;

            this.radio1Type = 0;
            this.radio2Type = 5;

            this.phoneType = 0;
            this.cellCarrier = 0;

            this.numAlertTones = 2;
            this.remoteAccessMode = 0;
            this.powerSaveMode = 1;
            this.busyChannelTime = 0;
            this.extraBroadcasts = 0;
            this.alarmHoldoffTime = 2;
            this.alarmAcknowledgement = 0;

            this.SSLTLSOnOff = 0;
            this.APN = "";
            this.serverName = "";
            // portNumber is a ushort, so the literal 25 fits without a cast; serverPort below is
            // an int and takes 49203 the same way.
            this.portNumber = 25;
            this.emailUsername = "";
            this.emailPassword = "";
            this.emailAddress = "";
            this.emailAlarmsOnTrigger = 0;
            this.emailSendMethod = 0;

            this.serverPort = 49203;
            this.DHCP = 1;

            this.testPhone = "";
            this.testPhoneProvider = 0;
            this.testPhoneSuffix = "";

            this.testEmail = "";

            this.adminPass = "password";
            this.autoTimeUpdate = false;
            this.timezone = 0;

            this.volumeSpeaker = 80;
            this.volumeRadio = 80;
            this.volumePhone = 80;
            this.volumeCellPhone = 80;

            this.displayOnOff = 1;
            this.displayBrightness = 50;
            this.displayContrast = 128;

            this.zone4 = 0;
            this.zone4Min = 1;

            // Sixteen entries are appended in this fixed order. Code reading staticIP by position
            // relies on both the order and the total of 16, so inserting or removing an entry
            // shifts every later slot.
            staticIP.Add(new NetworkSequence { data = 192 });
            staticIP.Add(new NetworkSequence { data = 168 });
            staticIP.Add(new NetworkSequence { data = 0 });
            staticIP.Add(new NetworkSequence { data = 150 });
            staticIP.Add(new NetworkSequence { data = 192 });
            staticIP.Add(new NetworkSequence { data = 168 });
            staticIP.Add(new NetworkSequence { data = 0 });
            staticIP.Add(new NetworkSequence { data = 1 });
            staticIP.Add(new NetworkSequence { data = 255 });
            staticIP.Add(new NetworkSequence { data = 255 });
            staticIP.Add(new NetworkSequence { data = 255 });
            staticIP.Add(new NetworkSequence { data = 0 });
            staticIP.Add(new NetworkSequence { data = 8 });
            staticIP.Add(new NetworkSequence { data = 8 });
            staticIP.Add(new NetworkSequence { data = 8 });
            staticIP.Add(new NetworkSequence { data = 8 });

            // Four Email rows start with empty content. The byte loop counters in these loops are
            // enough because every count stays below 256.
            for (byte i = 0; i < 4; i++)
                email.Add(new Email { content = "" });

            // Four Phone rows start with empty content and suffix, cell and text false, and
            // provider 0. Only content and suffix move away from their null field defaults, so
            // only those two notify during setup.
            for (byte i = 0; i < 4; i++)
                phone.Add(new Phone { content = "", cell = false, text = false, provider = 0, suffix = "" });

            // Each RemoteInfo constructor adds its own five Remote entries, so this loop alone
            // creates 64 × 5 = 320 Remote objects.
            for (byte i = 0; i < 64; i++)
                remoteInfo.Add(new RemoteInfo());

            // Sixty-four CallerID rows with empty content, matching the remoteInfo count.
            for (byte i = 0; i < 64; i++)
                callerID.Add(new CallerID { content = "" });
        }

        #endregion Instance

        #region class properties

        private string _testPhoneSuffix;
        /// <summary>
        /// C# compares strings with != by content, so assigning an equal string built elsewhere
        /// leaves the field alone and raises no notification.
        /// </summary>
        public string testPhoneSuffix
        {
            get
            {
                return _testPhoneSuffix;
            }
            set
            {
                if (_testPhoneSuffix != value)
                {
                    _testPhoneSuffix = value;
                    OnPropertyChanged("testPhoneSuffix");
                }
            }
        }

        private string _adminPass;
        /// <summary>
        /// Starts as a fixed non-empty string from the constructor, unlike the other text settings,
        /// which start empty.
        /// </summary>
        public string adminPass
        {
            get
            {
                return _adminPass;
            }
            set
            {
                if (_adminPass != value)
                {
                    _adminPass = value;
                    OnPropertyChanged("adminPass");
                }
            }
        }

        private string _testPhone;
        /// <summary>
        /// testPhone, testPhoneProvider and testPhoneSuffix start as empty, 0 and empty. The
        /// setters store whatever they receive without checking format or range.
        /// </summary>
        public string testPhone
        {
            get
            {
                return _testPhone;
            }
            set
            {
                if (_testPhone != value)
                {
                    _testPhone = value;
                    OnPropertyChanged("testPhone");
                }
            }
        }

        private string _testEmail;
        /// <summary>
        /// Starts empty; the setter applies no address format check, so any text, including null,
        /// is stored.
        /// </summary>
        public string testEmail
        {
            get
            {
                return _testEmail;
            }
            set
            {
                if (_testEmail != value)
                {
                    _testEmail = value;
                    OnPropertyChanged("testEmail");
                }
            }
        }

        private string _APN;
        /// <summary>
        /// Starts empty. A change from empty to null counts as a change, so assigning null after
        /// setup raises a notification.
        /// </summary>
        public string APN
        {
            get
            {
                return _APN;
            }
            set
            {
                if (_APN != value)
                {
                    _APN = value;
                    OnPropertyChanged("APN");
                }
            }
        }

        private string _serverName;
        /// <summary>
        /// serverName and the three email account strings below start empty and keep any text
        /// assigned.
        /// </summary>
        public string serverName
        {
            get
            {
                return _serverName;
            }
            set
            {
                if (_serverName != value)
                {
                    _serverName = value;
                    OnPropertyChanged("serverName");
                }
            }
        }

        private string _emailUsername;
        public string emailUsername
        {
            get
            {
                return _emailUsername;
            }
            set
            {
                if (_emailUsername != value)
                {
                    _emailUsername = value;
                    OnPropertyChanged("emailUsername");
                }
            }
        }

        private string _emailPassword;
        /// <summary>
        /// Kept as a plain string field like the other text settings. Its setter uses the same
        /// change-only notification.
        /// </summary>
        public string emailPassword
        {
            get
            {
                return _emailPassword;
            }
            set
            {
                if (_emailPassword != value)
                {
                    _emailPassword = value;
                    OnPropertyChanged("emailPassword");
                }
            }
        }

        private string _emailAddress;
        public string emailAddress
        {
            get
            {
                return _emailAddress;
            }
            set
            {
                if (_emailAddress != value)
                {
                    _emailAddress = value;
                    OnPropertyChanged("emailAddress");
                }
            }
        }

        private ushort _portNumber;
        /// <summary>
        /// Typed as ushort, so only 0 to 65535 can be stored. The constructor starts it at 25,
        /// while serverPort uses int.
        /// </summary>
        public ushort portNumber
        {
            get
            {
                return _portNumber;
            }
            set
            {
                if (_portNumber != value)
                {
                    _portNumber = value;
                    OnPropertyChanged("portNumber");
                }
            }
        }

        private DateTime _systemDateTime;
        /// <summary>
        /// DateTime inequality compares ticks only. A value with the same ticks but a different
        /// Kind counts as equal and raises no notification.
        /// </summary>
        public DateTime systemDateTime
        {
            get
            {
                return _systemDateTime;
            }
            set
            {
                if (_systemDateTime != value)
                {
                    _systemDateTime = value;
                    OnPropertyChanged("systemDateTime");
                }
            }
        }

        private string _systemFirmware;
        /// <summary>
        /// systemFirmware and softwareVersion are held as text starting at "0.0". Equality is by
        /// exact characters, so "0.0" and "0.00" count as different values.
        /// </summary>
        public string systemFirmware
        {
            get
            {
                return _systemFirmware;
            }
            set
            {
                if (_systemFirmware != value)
                {
                    _systemFirmware = value;
                    OnPropertyChanged("systemFirmware");
                }
            }
        }

        private string _softwareVersion;
        public string softwareVersion
        {
            get
            {
                return _softwareVersion;
            }
            set
            {
                if (_softwareVersion != value)
                {
                    _softwareVersion = value;
                    OnPropertyChanged("softwareVersion");
                }
            }
        }
        
        private string _batteryChangeDate;
        /// <summary>
        /// Stored as a string rather than a DateTime, so any text is accepted. Its starting value
        /// is the culture-formatted DateTime.MinValue from the constructor.
        /// </summary>
        public string batteryChangeDate
        {
            get
            {
                return _batteryChangeDate;
            }
            set
            {
                if (_batteryChangeDate != value)
                {
                    _batteryChangeDate = value;
                    OnPropertyChanged("batteryChangeDate");
                }
            }
        }

        private int _testPhoneProvider;
        /// <summary>
        /// An integer selector that starts at 0, equal to its field default, so the constructor
        /// raises no notification for it.
        /// </summary>
        public int testPhoneProvider
        {
            get
            {
                return _testPhoneProvider;
            }
            set
            {
                if (_testPhoneProvider != value)
                {
                    _testPhoneProvider = value;
                    OnPropertyChanged("testPhoneProvider");
                }
            }
        }

        private int _serverPort;
        /// <summary>
        /// Starts at 49203. The int type allows values outside 0 to 65535, and the setter stores
        /// them unchanged.
        /// </summary>
        public int serverPort
        {
            get
            {
                return _serverPort;
            }
            set
            {
                if (_serverPort != value)
                {
                    _serverPort = value;
                    OnPropertyChanged("serverPort");
                }
            }
        }

        private int _DHCP;
        /// <summary>
        /// Starts at 1. The setter accepts any int, not just 0 and 1.
        /// </summary>
        public int DHCP
        {
            get
            {
                return _DHCP;
            }
            set
            {
                if (_DHCP != value)
                {
                    _DHCP = value;
                    OnPropertyChanged("DHCP");
                }
            }
        }

        private int _volumeSpeaker;
        /// <summary>
        /// The four volume settings each start at 80 and are stored without clamping, so values
        /// below 0 or above 100 pass straight through.
        /// </summary>
        public int volumeSpeaker
        {
            get
            {
                return _volumeSpeaker;
            }
            set
            {
                if (_volumeSpeaker != value)
                {
                    _volumeSpeaker = value;
                    OnPropertyChanged("volumeSpeaker");
                }
            }
        }

        private int _volumeRadio;
        public int volumeRadio
        {
            get
            {
                return _volumeRadio;
            }
            set
            {
                if (_volumeRadio != value)
                {
                    _volumeRadio = value;
                    OnPropertyChanged("volumeRadio");
                }
            }
        }

        private int _volumePhone;
        public int volumePhone
        {
            get
            {
                return _volumePhone;
            }
            set
            {
                if (_volumePhone != value)
                {
                    _volumePhone = value;
                    OnPropertyChanged("volumePhone");
                }
            }
        }

        private int _volumeCellPhone;
        public int volumeCellPhone
        {
            get
            {
                return _volumeCellPhone;
            }
            set
            {
                if (_volumeCellPhone != value)
                {
                    _volumeCellPhone = value;
                    OnPropertyChanged("volumeCellPhone");
                }
            }
        }

        private int _displayOnOff;
        /// <summary>
        /// Starts at 1. Like the other integer switches in this class, it is not limited to 0 and
        /// 1.
        /// </summary>
        public int displayOnOff
        {
            get
            {
                return _displayOnOff;
            }
            set
            {
                if (_displayOnOff != value)
                {
                    _displayOnOff = value;
                    OnPropertyChanged("displayOnOff");
                }
            }
        }

        private int _emailAlarmsOnTrigger;
        /// <summary>
        /// emailAlarmsOnTrigger and emailSendMethod both start at 0, so neither notifies during
        /// construction.
        /// </summary>
        public int emailAlarmsOnTrigger
        {
            get
            {
                return _emailAlarmsOnTrigger;
            }
            set
            {
                if (_emailAlarmsOnTrigger != value)
                {
                    _emailAlarmsOnTrigger = value;
                    OnPropertyChanged("emailAlarmsOnTrigger");
                }
            }
        }

        private int _emailSendMethod;
        public int emailSendMethod
        {
            get
            {
                return _emailSendMethod;
            }
            set
            {
                if (_emailSendMethod != value)
                {
                    _emailSendMethod = value;
                    OnPropertyChanged("emailSendMethod");
                }
            }
        }

        private int _SSLTLSOnOff;
        /// <summary>
        /// The comparison is written as value != field, which has the same effect as the other
        /// setters' field != value.
        /// </summary>
        public int SSLTLSOnOff
        {
            get
            {
                return _SSLTLSOnOff;
            }
            set
            {
                if (value != _SSLTLSOnOff)
                {
                    _SSLTLSOnOff = value;
                    OnPropertyChanged("SSLTLSOnOff");
                }
            }
        }

        private int _displayBrightness;
        /// <summary>
        /// Starts at 50, and displayContrast below starts at 128; neither setter bounds the value.
        /// </summary>
        public int displayBrightness
        {
            get
            {
                return _displayBrightness;
            }
            set
            {
                if (_displayBrightness != value)
                {
                    _displayBrightness = value;
                    OnPropertyChanged("displayBrightness");
                }
            }
        }

        private int _displayContrast;
        public int displayContrast
        {
            get
            {
                return _displayContrast;
            }
            set
            {
                if (_displayContrast != value)
                {
                    _displayContrast = value;
                    OnPropertyChanged("displayContrast");
                }
            }
        }

        private int _zone4;
        /// <summary>
        /// zone4 starts at 0 and zone4Min at 1, so only zone4Min notifies during construction.
        /// </summary>
        public int zone4
        {
            get
            {
                return _zone4;
            }
            set
            {
                if (_zone4 != value)
                {
                    _zone4 = value;
                    OnPropertyChanged("zone4");
                }
            }
        }

        private int _zone4Min;
        public int zone4Min
        {
            get
            {
                return _zone4Min;
            }
            set
            {
                if (_zone4Min != value)
                {
                    _zone4Min = value;
                    OnPropertyChanged("zone4Min");
                }
            }
        }

        private int _dsm;
        /// <summary>
        /// dsm, dsmHour, dsmMin and dsmMeridian start at 1, 10, 0 and 1. Only dsmMin matches its
        /// field default, so it alone stays silent while the constructor runs.
        /// </summary>
        public int dsm
        {
            get
            {
                return _dsm;
            }
            set
            {
                if (_dsm != value)
                {
                    _dsm = value;
                    OnPropertyChanged("dsm");
                }
            }
        }

        private int _dsmHour;
        public int dsmHour
        {
            get
            {
                return _dsmHour;
            }
            set
            {
                if (_dsmHour != value)
                {
                    _dsmHour = value;
                    OnPropertyChanged("dsmHour");
                }
            }
        }

        private int _dsmMin;
        public int dsmMin
        {
            get
            {
                return _dsmMin;
            }
            set
            {
                if (_dsmMin != value)
                {
                    _dsmMin = value;
                    OnPropertyChanged("dsmMin");
                }
            }
        }

        private int _dsmMeridian;
        public int dsmMeridian
        {
            get
            {
                return _dsmMeridian;
            }
            set
            {
                if (_dsmMeridian != value)
                {
                    _dsmMeridian = value;
                    OnPropertyChanged("dsmMeridian");
                }
            }
        }

        private string _dsmPhone;
        /// <summary>
        /// dsmPhone and dsmCustomCarrier start as empty strings, while dsmCarrier starts at 0.
        /// </summary>
        public string dsmPhone
        {
            get
            {
                return _dsmPhone;
            }
            set
            {
                if (_dsmPhone != value)
                {
                    _dsmPhone = value;
                    OnPropertyChanged("dsmPhone");
                }
            }
        }

        private int _dsmCarrier;
        public int dsmCarrier
        {
            get
            {
                return _dsmCarrier;
            }
            set
            {
                if (_dsmCarrier != value)
                {
                    _dsmCarrier = value;
                    OnPropertyChanged("dsmCarrier");
                }
            }
        }

        private string _dsmCustomCarrier;
        public string dsmCustomCarrier
        {
            get
            {
                return _dsmCustomCarrier;
            }
            set
            {
                if (_dsmCustomCarrier != value)
                {
                    _dsmCustomCarrier = value;
                    OnPropertyChanged("dsmCustomCarrier");
                }
            }
        }

        private bool _daylightSavings;
        /// <summary>
        /// Starts true, which differs from the bool default and so notifies during construction;
        /// autoTimeUpdate below starts false and does not.
        /// </summary>
        public bool daylightSavings
        {
            get
            {
                return _daylightSavings;
            }
            set
            {
                if (_daylightSavings != value)
                {
                    _daylightSavings = value;
                    OnPropertyChanged("daylightSavings");
                }
            }
        }
        
        private bool _autoTimeUpdate;
        public bool autoTimeUpdate
        {
            get
            {
                return _autoTimeUpdate;
            }
            set
            {
                if (_autoTimeUpdate != value)
                {
                    _autoTimeUpdate = value;
                    OnPropertyChanged("autoTimeUpdate");
                }
            }
        }

        private int _timezone;
        /// <summary>
        /// Starts at 0 and takes any int, including negative values.
        /// </summary>
        public int timezone
        {
            get
            {
                return _timezone;
            }
            set
            {
                if (_timezone != value)
                {
                    _timezone = value;
                    OnPropertyChanged("timezone");
                }
            }
        }

        private string _systemDescription;
        /// <summary>
        /// Starts empty, while systemID below starts at 1.
        /// </summary>
        public string systemDescription
        {
            get
            {
                return _systemDescription;
            }
            set
            {
                if (_systemDescription != value)
                {
                    _systemDescription = value;
                    OnPropertyChanged("systemDescription");
                }
            }
        }

        private int _systemID;
        public int systemID
        {
            get
            {
                return _systemID;
            }
            set
            {
                if (_systemID != value)
                {
                    _systemID = value;
                    OnPropertyChanged("systemID");
                }
            }
        }

        private string _BootLoaderVersion;
        /// <summary>
        /// The constructor does not assign this property, so it stays null until set. Binding code
        /// reading it early receives null rather than "0.0".
        /// </summary>
        public string BootLoaderVersion
        {
            get
            {
                return _BootLoaderVersion;
            }
            set
            {
                if (_BootLoaderVersion != value)
                {
                    _BootLoaderVersion = value;
                    OnPropertyChanged("BootLoaderVersion");
                }
            }
        }

        private int _CPLDVersion;
        /// <summary>
        /// The constructor does not assign this property either, so it reads 0 until set.
        /// </summary>
        public int CPLDVersion
        {
            get
            {
                return _CPLDVersion;
            }
            set
            {
                if (_CPLDVersion != value)
                {
                    _CPLDVersion = value;
                    OnPropertyChanged("CPLDVersion");
                }
            }
        }

        private int _powerOnOff;
        /// <summary>
        /// powerOnOff starts at 1 and activeSensorMode at 0.
        /// </summary>
        public int powerOnOff
        {
            get
            {
                return _powerOnOff;
            }
            set
            {
                if (_powerOnOff != value)
                {
                    _powerOnOff = value;
                    OnPropertyChanged("powerOnOff");
                }
            }
        }

        private int _activeSensorMode;
        public int activeSensorMode
        {
            get
            {
                return _activeSensorMode;
            }
            set
            {
                if (_activeSensorMode != value)
                {
                    _activeSensorMode = value;
                    OnPropertyChanged("activeSensorMode");
                }
            }
        }

        private int _radio1Type;
        /// <summary>
        /// radio1Type starts at 0 and radio2Type at 5. The setters store any int.
        /// </summary>
        public int radio1Type
        {
            get
            {
                return _radio1Type;
            }
            set
            {
                if (_radio1Type != value)
                {
                    _radio1Type = value;
                    OnPropertyChanged("radio1Type");
                }
            }
        }

        private int _radio2Type;
        public int radio2Type
        {
            get
            {
                return _radio2Type;
            }
            set
            {
                if (_radio2Type != value)
                {
                    _radio2Type = value;
                    OnPropertyChanged("radio2Type");
                }
            }
        }

        private int _phoneType;
        /// <summary>
        /// phoneType and cellCarrier both start at 0, equal to their defaults.
        /// </summary>
        public int phoneType
        {
            get
            {
                return _phoneType;
            }
            set
            {
                if (_phoneType != value)
                {
                    _phoneType = value;
                    OnPropertyChanged("phoneType");
                }
            }
        }

        private int _cellCarrier;
        public int cellCarrier
        {
            get
            {
                return _cellCarrier;
            }
            set
            {
                if (_cellCarrier != value)
                {
                    _cellCarrier = value;
                    OnPropertyChanged("cellCarrier");
                }
            }
        }

        private int _numAlertTones;
        /// <summary>
        /// Starts at 2 from the constructor.
        /// </summary>
        public int numAlertTones
        {
            get
            {
                return _numAlertTones;
            }
            set
            {
                if (_numAlertTones != value)
                {
                    _numAlertTones = value;
                    OnPropertyChanged("numAlertTones");
                }
            }
        }

        private int _remoteAccessMode;
        /// <summary>
        /// remoteAccessMode starts at 0 and powerSaveMode at 1.
        /// </summary>
        public int remoteAccessMode
        {
            get
            {
                return _remoteAccessMode;
            }
            set
            {
                if (_remoteAccessMode != value)
                {
                    _remoteAccessMode = value;
                    OnPropertyChanged("remoteAccessMode");
                }
            }
        }

        private int _powerSaveMode;
        public int powerSaveMode
        {
            get
            {
                return _powerSaveMode;
            }
            set
            {
                if (_powerSaveMode != value)
                {
                    _powerSaveMode = value;
                    OnPropertyChanged("powerSaveMode");
                }
            }
        }

        private int _busyChannelTime;
        /// <summary>
        /// busyChannelTime and extraBroadcasts both start at 0, so neither notifies while the
        /// constructor runs.
        /// </summary>
        public int busyChannelTime
        {
            get
            {
                return _busyChannelTime;
            }
            set
            {
                if (_busyChannelTime != value)
                {
                    _busyChannelTime = value;
                    OnPropertyChanged("busyChannelTime");
                }
            }
        }

        private int _extraBroadcasts;
        public int extraBroadcasts
        {
            get
            {
                return _extraBroadcasts;
            }
            set
            {
                if (_extraBroadcasts != value)
                {
                    _extraBroadcasts = value;
                    OnPropertyChanged("extraBroadcasts");
                }
            }
        }

        private int _alarmHoldoffTime;
        /// <summary>
        /// alarmHoldoffTime starts at 2 and alarmAcknowledgement at 0.
        /// </summary>
        public int alarmHoldoffTime
        {
            get
            {
                return _alarmHoldoffTime;
            }
            set
            {
                if (_alarmHoldoffTime != value)
                {
                    _alarmHoldoffTime = value;
                    OnPropertyChanged("alarmHoldoffTime");
                }
            }
        }

        private int _alarmAcknowledgement;
        public int alarmAcknowledgement
        {
            get
            {
                return _alarmAcknowledgement;
            }
            set
            {
                if (_alarmAcknowledgement != value)
                {
                    _alarmAcknowledgement = value;
                    OnPropertyChanged("alarmAcknowledgement");
                }
            }
        }
        #endregion Class properties
    }

    #region others

    /// <summary>
    /// One byte slot of staticIP, limited by its type to 0 to 255. Its setter passes "data" to
    /// OnPropertyChanged on every assignment, even when the value is unchanged.
    /// </summary>
    public class NetworkSequence:BaseVM
    {
        private byte _data;
        public byte data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                OnPropertyChanged("data");
            }
        }
    }

    /// <summary>
    /// Does not derive from BaseVM. Its remote collection has a public setter, and the constructor
    /// fills it with five Remote entries whose data is 0.
    /// </summary>
    public class RemoteInfo
    {
        public ObservableCollection<Remote> remote { get; set; }
        public RemoteInfo()
        {
            remote = new ObservableCollection<Remote>();
            for (byte i = 0; i < 5; i++)
                remote.Add(new Remote { data = 0 });
        }
    }

    /// <summary>
    /// Its setter notifies on every assignment, so the constructor's data = 0 notifies even though
    /// it matches the field default.
    /// </summary>
    public class Remote:BaseVM
    {
        private int _data;
        public int data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                OnPropertyChanged("data");
            }
        }
    }

    /// <summary>
    /// Declares no members of its own and behaves exactly as TextField.
    /// </summary>
    public class CallerID : TextField
    {
    }

    /// <summary>
    /// Declares no members of its own and behaves exactly as TextField.
    /// </summary>
    public class Email : TextField
    {
    }

    /// <summary>
    /// Declares its own content property instead of inheriting TextField, next to cell, text,
    /// provider and suffix. Each of these notifies only when the value changes.
    /// </summary>
    public class Phone:BaseVM
    {
        private bool _cell;
        public bool cell
        {
            get
            {
                return _cell;
            }
            set
            {
                if (_cell != value)
                {
                    _cell = value;
                    OnPropertyChanged("cell");
                }
            }
        }

        private bool _text;
        public bool text
        {
            get
            {
                return _text;
            }
            set
            {
                if (_text != value)
                {
                    _text = value;
                    OnPropertyChanged("text");
                }
            }
        }

        private int _provider;
        public int provider
        {
            get
            {
                return _provider;
            }
            set
            {
                if (_provider != value)
                {
                    _provider = value;
                    OnPropertyChanged("provider");
                }
            }
        }

        private string _suffix;
        public string suffix
        {
            get
            {
                return _suffix;
            }
            set
            {
                if (_suffix != value)
                {
                    _suffix = value;
                    OnPropertyChanged("suffix");
                }
            }
        }

        private string _content;
        public string content
        {
            get
            {
                return _content;
            }
            set
            {
                if (_content != value)
                {
                    _content = value;
                    OnPropertyChanged("content");
                }
            }
        }
    }

    /// <summary>
    /// Base class of CallerID and Email, whose content setter notifies only when the text changes.
    /// </summary>
    public class TextField : BaseVM
    {
        private string _content;
        public string content
        {
            get
            {
                return _content;
            }
            set
            {
                if (_content != value)
                {
                    _content = value;
                    OnPropertyChanged("content");
                }
            }
        }
    }

    #endregion others
}
