/*
 * Keeps a list of history events for display. A new list starts with one placeholder row, so it
 * holds one entry before any real events are added, and an integer position value is kept
 * alongside it.
 */
using System.Collections.ObjectModel;

namespace ZalvaVio.ViewModel
{
    public class HistoryVM : BaseVM
    {
        /// <summary>
        /// Public setter with no notification, so replacing the whole collection is not announced
        /// the way changes to position are.
        /// </summary>
        public ObservableCollection<Event> events { get; set; }
        public HistoryVM()
        {
            events = new ObservableCollection<Event>();
            // Placeholder row using "1", "-", "-" and a fixed message; callers adding real events
            // see it until they remove it.
            events.Add(new Event { position = "1", date = "-", time = "-", content = "No Additional Events" });
        }

        private int _position;
        /// <summary>
        /// An int here, while Event.position is a string. The setter notifies on every assignment,
        /// even when unchanged.
        /// </summary>
        public int position
        {
            get
            {
                return _position;
            }
            set
            {
                _position = value;
                OnPropertyChanged("position");
            }
        }
    }

    /// <summary>
    /// One history row whose four text fields each notify only when their content changes.
    /// </summary>
    public class Event:BaseVM
    {
        private string _position;
        public string position
        {
            get
            {
                return _position;
            }
            set
            {
                if (_position != value)
                {
                    _position = value;
                    OnPropertyChanged("position");
                }
            }
        }

        private string _date;
        public string date
        {
            get
            {
                return _date;
            }
            set
            {
                if (_date != value)
                {
                    _date = value;
                    OnPropertyChanged("date");
                }
            }
        }

        private string _time;
        public string time
        {
            get
            {
                return _time;
            }
            set
            {
                if (_time != value)
                {
                    _time = value;
                    OnPropertyChanged("time");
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
}
