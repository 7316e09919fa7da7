/*
 * Builds the schedule settings lists: on/off and extended rows for each zone, fourteen holiday
 * rows, and four gain rows. The number of zone rows depends on Utilities.id. In the five-row case
 * the fifth row of both zone lists is renamed "Tamper". The row classes after it keep their values
 * with change notification, except Gain.name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZalvaVio.General;

namespace ZalvaVio.ViewModel
{
    public class ScheduleSettingsVM
    {
        public ObservableCollection<OnOff247> onOff247 { get; private set; }
        public ObservableCollection<Ext247> ext247 { get; private set; }
        public ObservableCollection<Holiday> holiday { get; private set; }
        public ObservableCollection<Gain> gain { get; private set; }

        public ScheduleSettingsVM()
        {
            onOff247 = new ObservableCollection<OnOff247>();
            ext247 = new ObservableCollection<Ext247>();
            holiday = new ObservableCollection<Holiday>();
            gain = new ObservableCollection<Gain>();

            // 96 zone rows by default, or 5 when Utilities.id equals agentID or dtID.
            byte loopSize = 96;
            if (Utilities.id == Utilities.agentID || Utilities.id == Utilities.dtID)
                loopSize = 5;

            // months holds "0" to "12" (13 entries) and days holds only "0". Every Holiday shares
            // these two list objects, so changing one list affects all fourteen rows.
            List<string> months = new List<string>();
            List<string> days = new List<string>();
            days.Add("0");
            for (byte i = 0; i < 13; i++)
                months.Add(i.ToString());

            for (byte i = 0; i < 14; i++)
                holiday.Add(new Holiday { months = months, days = days, month = 0, day = 0 });

            // Four gain rows named "PIR 1" to "PIR 4", each with setting 1.
            for (byte i = 0; i < 4; i++)
                gain.Add(new Gain { name="PIR " + (i+1), setting=1 });

            // onOff247 rows start enabled and ext247 rows start disabled. Both are named by
            // position, "1" to loopSize.
            for (byte i = 0; i < loopSize; i++)
            {
                onOff247.Add(new OnOff247 { desc="", enabled=true, name=(i+1).ToString(), visible=System.Windows.Visibility.Visible });
                ext247.Add(new Ext247 { desc="", enabled=false, name=(i+1).ToString(), visible=System.Windows.Visibility.Visible });
            }

            // The same condition as for loopSize, so index 4 exists here because the lists hold
            // exactly five rows in this case.
            if (Utilities.id == Utilities.agentID || Utilities.id == Utilities.dtID)
            {
                onOff247[4].name = "Tamper";
                ext247[4].name = "Tamper";
            }
                
        }
    }

    public class OnOff247: CheckBoxList { }
    public class Ext247: CheckBoxList { }

    /// <summary>
    /// One gain row, where setting notifies only on change.
    /// </summary>
    public class Gain : ViewModel.BaseVM
    {
        private int _setting;
        public int setting
        {
            get
            {
                return _setting;
            }
            set
            {
                if (_setting != value)
                {
                    _setting = value;
                    OnPropertyChanged("setting");
                }
            }
        }

        /// <summary>
        /// The name setter stores the value without calling OnPropertyChanged, unlike setting.
        /// </summary>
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
                }
            }
        }
    }

    /// <summary>
    /// One holiday row, where day and month are integers and days and months are the choice lists;
    /// each property notifies only when its value or list reference changes.
    /// </summary>
    public class Holiday : ViewModel.BaseVM
    {
        private int _day;
        public int day
        {
            get
            {
                return _day;
            }
            set
            {
                if (_day != value)
                {
                    _day = value;
                    OnPropertyChanged("day");
                }
            }
        }

        private int _month;
        public int month
        {
            get
            {
                return _month;
            }
            set
            {
                if (_month != value)
                {
                    _month = value;
                    OnPropertyChanged("month");
                }
            }
        }

        private List<string> _days;
        public List<string> days
        {
            get
            {
                return _days;
            }
            set
            {
                if (_days != value)
                {
                    _days = value;
                    OnPropertyChanged("days");
                }
            }
        }

        private List<string> _months;
        public List<string> months
        {
            get
            {
                return _months;
            }
            set
            {
                if (_months != value)
                {
                    _months = value;
                    OnPropertyChanged("months");
                }
            }
        }
    }
}
