/*
 * Exposes a version string and a date-time, each passing its name to OnPropertyChanged on every
 * assignment, even when unchanged.
 */
using System;
using System.Windows.Controls;

namespace ZalvaVio.ViewModel
{
    class HomeVM : BaseVM
    {
        private string _version;
        public string version
        {
            get { return _version; }
            set
            {
                _version = value;
                OnPropertyChanged("version");
            }
        }

        private DateTime _dateTime;
        public DateTime dateTime
        {
            get { return _dateTime; }
            set 
            { 
                _dateTime = value;
                OnPropertyChanged("dateTime");
            }
        }
    }
}
