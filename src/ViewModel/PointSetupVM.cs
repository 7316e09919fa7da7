/*
 * Builds the point lists for setup: one list of wireless points and one of network buttons, each
 * point a PointVM with a name, a shared zone-name list and up to four zone selections. PointVM
 * turns its numeric style into a display name and shows or collapses a related field depending on
 * that style. Style values outside the enum become Unknown, and zone values of 97 or more are
 * ignored. PointVM equality and hashing use only name and identifier.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace ZalvaVio.ViewModel
{
    public class PointSetupVM
    {
        /// <summary>
        /// The enum's numeric values matter. Assigning a cast number that matches none of them
        /// makes the style setter store Unknown, for example (PointStyles)0x05.
        /// </summary>
        public enum PointStyles
        {
            NetworkPoint = -1,
            GeneralPurpose = 0,
            DoorWindow = 0x03,
            PanicButton = 0x14,
            RoverButton = 0x16,
            MotionSensor = 0x28,
            Unknown = 0xFF
        }

        /// <summary>
        /// Public, non-readonly statics. The constructor reads them when it runs, so changing
        /// either one before construction changes how many rows the next PointSetupVM builds.
        /// </summary>
        public static int numOfWirelessPoints = 240;
        public static int numOfNetworkPoints = 240; 
        public ObservableCollection<PointVM> points { get; set; }
        public ObservableCollection<PointVM> netPoints { get; set; }

        public PointSetupVM ()
        {
            points = new ObservableCollection<PointVM>();
            netPoints = new ObservableCollection<PointVM>();

            // Index 0 holds "xx" and indexes 1 to 96 hold "Zone 1" to "Zone 96", 97 entries in
            // all. This matches the zone setters' limit of values below 97.
            List<string> listOfZones = new List<string>();
            listOfZones.Add("xx");
            for (byte i = 0; i < 96; i++)
                listOfZones.Add("Zone " + (i + 1));


            // All wireless points start with style Unknown and zone0 0. Every point receives the
            // same listOfZones object, so changing that list affects all 480 points at once.
            for (short i = 0; i < numOfWirelessPoints; i++)
                points.Add(new PointVM {
                    name = "Point " + (i + 1),
                    zones = listOfZones,
                    description = "",
                    identifier = "Unavailable",
                    type = 0,
                    style = PointStyles.Unknown,
                    zone0 = 0});
            // Network buttons follow the same pattern with style NetworkPoint, whose styleName is
            // empty because it has no case in _styleName.
            for (short i = 0; i < numOfNetworkPoints; i++)
                netPoints.Add(new PointVM
                {
                    name = "Network Button " + (i + 1),
                    zones = listOfZones,
                    description = "",
                    identifier = "Unavailable",
                    style = PointStyles.NetworkPoint,
                    type = 0,
                    zone0 = 0
                });
        }
    }

    /// <summary>
    /// A single setup row. The style setter also drives visible, and the zone properties read and
    /// write slots of one four-element array.
    /// </summary>
    public class PointVM : BaseVM, IEquatable<PointVM>
    {
        private string _name;
        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("name");
                }
            }
        }

        private List<string> _zones;
        public List<string> zones
        {
            get
            {
                return _zones;
            }
            set
            {
                if (_zones != value)
                {
                    _zones = value;
                    OnPropertyChanged("zones");
                }
            }
        }

        private string _identifier;
        public string identifier
        {
            get
            {
                return _identifier;
            }
            set
            {
                if (_identifier != value)
                {
                    _identifier = value;
                    OnPropertyChanged("identifier");
                }
            }
        }

        private string _description;
        public string description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("description");
                }
            }
        }

        /// <summary>
        /// Maps the current style to display text, for example RoverButton (0x16) to "Rover
        /// Button". NetworkPoint reaches the default branch and returns an empty string.
        /// </summary>
        private string _styleName()
        {
            string styleName = "";
            switch (style)
            {
                case PointSetupVM.PointStyles.GeneralPurpose: styleName = "General Purpose/Tilt"; break;
                case PointSetupVM.PointStyles.DoorWindow: styleName = "Door/Window"; break;
                case PointSetupVM.PointStyles.PanicButton: styleName = "Single Button"; break;
                case PointSetupVM.PointStyles.RoverButton: styleName = "Rover Button"; break;
                case PointSetupVM.PointStyles.MotionSensor: styleName = "Motion Sensor"; break;
                case PointSetupVM.PointStyles.Unknown: styleName = "Unknown"; break;
                default: return "";
            }
            return styleName;
        }
        public string styleName
        {
            get { return _styleName(); }
        }

        private PointSetupVM.PointStyles _style;
        public PointSetupVM.PointStyles style
        {
            get
            {
                return _style;
            }
            // An undefined enum value is stored as Unknown, and styleName is notified too because
            // it is derived from style. The visibility step below runs on every assignment, even
            // when style is unchanged.
            set
            {
                if (_style != value)
                {
                    if (Enum.IsDefined(typeof(PointSetupVM.PointStyles), value))
                    {
                        _style = value;
                    }
                    else
                    {
                        _style = PointSetupVM.PointStyles.Unknown;
                    }
                    OnPropertyChanged("style");
                    OnPropertyChanged("styleName");
                }
                // visible is Visible only for RoverButton. A fresh PointVM has visible at the
                // enum's zero value, Visible, until style is first assigned and this step brings
                // it in line.
                if(style == PointSetupVM.PointStyles.RoverButton)
                {
                    visible = Visibility.Visible;
                }
                else
                {
                    visible = Visibility.Collapsed;
                }
            }
        }

        private int _type;
        public int type
        {
            get
            {
                return _type;
            }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged("type");
                }
            }
        }

        /// <summary>
        /// zone0 to zone3 read and write this array, and zoneArray returns the array itself, so
        /// writes through it skip the range check and notifications.
        /// </summary>
        private int[] _zoneArr = new int[4];
        public int[] zoneArray
        {
            get
            {
                return _zoneArr;
            }
        }

        public int zone0
        {
            get
            {
                return _zoneArr[0];
            }
            set
            {
                // A value of 97 or more is silently ignored. For example, 96 is stored and matches
                // "Zone 96" in the zones list, while 97 leaves the old value in place with no
                // notification.
                if (_zoneArr[0] != value && value<97)
                {
                    _zoneArr[0] = value;
                    OnPropertyChanged("zone0");
                }
            }
        }

        public int zone1
        {
            get
            {
                return _zoneArr[1];
            }
            set
            {
                if (_zoneArr[1] != value && value<97)
                {
                    _zoneArr[1] = value;
                    OnPropertyChanged("zone1");
                }
            }
        }

        public int zone2
        {
            get
            {
                return _zoneArr[2];
            }
            set
            {
                if (_zoneArr[2] != value && value<97)
                {
                    _zoneArr[2] = value;
                    OnPropertyChanged("zone2");
                }
            }
        }

        public int zone3
        {
            get
            {
                return _zoneArr[3];
            }
            set
            {
                if (_zoneArr[3] != value && value<97)
                {
                    _zoneArr[3] = value;
                    OnPropertyChanged("zone3");
                }
            }
        }

        private Visibility _visible;
        /// <summary>
        /// Set by the style setter, but public, so other code can override it until style is next
        /// assigned.
        /// </summary>
        public Visibility visible
        {
            get
            {
                return _visible;
            }
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    OnPropertyChanged("visible");
                }
            }
        }

        /// <summary>
        /// Two points are equal when name and identifier match, so two freshly built points sharing
        /// both values compare equal even if their zones or styles differ.
        /// </summary>
        public bool Equals(PointVM other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            return other.name == this.name
                && other.identifier == this.identifier;
        }

        /// <summary>
        /// Uses the same two fields as Equals, so equal points get equal hashes. A null name or
        /// identifier makes the product 0, and the multiplication wraps on overflow in the default
        /// unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            int hashName = name == null ? 0 : name.GetHashCode();
            int hashIdentifier = identifier == null ? 0 : identifier.GetHashCode();
            return hashIdentifier * hashName;
        }
    }
}
