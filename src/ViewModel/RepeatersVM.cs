/*
 * Holds the repeater entries. The constructor fills numOfRepeaters placeholders named "Repeater 1"
 * upward, each with type 0 and identifier "Unavailable". Each entry is a TextProperty whose four
 * setters raise a change notification, and through BaseVM clear Utilities.saved, only when the new
 * value differs from the old one.
 */
using ZalvaVio.General;
using System.Collections.ObjectModel;

namespace ZalvaVio.ViewModel
{
    public class RepeatersVM
    {
		/// <summary>
		/// Read only while a RepeatersVM is being constructed, so changing it affects later
		/// instances only.
		/// </summary>
		public static int numOfRepeaters = 16;
        public ObservableCollection<RepeaterLocation> repeaterLocation
        {
            get;
            private set;
        }

        public RepeatersVM()
        {
            repeaterLocation = new ObservableCollection<RepeaterLocation>();
            for (byte i = 0; i < numOfRepeaters; i++)
            {
					// The initializer runs before any listener subscribes, so these assignments
					// raise nothing and leave saved unchanged.
					repeaterLocation.Add(
                    new RepeaterLocation
                    {
                        name = "Repeater " + (i + 1),
                        type = 0,
                        identifier = "Unavailable",
                        description = ""
                    });
            }
        }

        public class TextProperty : BaseVM
        {
            private string _name;
            private string _identifier;
            private int _type;
            private string _description;

            public string name
            {
                get
                {
                    return _name;
                }
                set
                {
                    // string == compares by value, so assigning an equal name raises no
                    // notification.
                    if (_name != value)
                    {
                        _name = value;
                        OnPropertyChanged("name");
                    }
                }
            }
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

        }
        /// <summary>
        /// Adds nothing to TextProperty.
        /// </summary>
        public class RepeaterLocation:TextProperty
        {
        }
    }
}
