/*
 * Builds the list of zone-to-schedule mappings for a view. Each ZoneMap holds a position, a name,
 * a description, on/off and broadcast numbers, and lists of schedule labels. The constructor makes
 * 32 labels of each kind and then creates 5 maps when Utilities.id is agentID or dtID, otherwise
 * 96. All maps start as "Not Assigned" with both numbers at 0. Every new instance reads
 * Utilities.id again. The ZoneMap properties notify bindings only when a value changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZalvaVio.General;

namespace ZalvaVio.ViewModel
{
    public class ZoneMappingVM
    {
        public ObservableCollection<ZoneMap> zoneMaps { get; private set; }

        public ZoneMappingVM()
        {
            zoneMaps = new ObservableCollection<ZoneMap>();
            // Both label lists are passed by reference to every ZoneMap, so all maps share the
            // same two list objects.
            List<String> onOffList = new List<string>();
            List<String> broadcastList = new List<string>();
            int loop = 96; // This is for POINTIDS
            
            if (Utilities.id == Utilities.agentID || Utilities.id == Utilities.dtID)
                loop = 5; // This is for ZONES


            for (byte i = 0; i < 32; i++)
            {
                // The labels use double spaces and are numbered 1 to 32, e.g. "On/Off  Schedule
                // 1".
                onOffList.Add("On/Off  Schedule  " + (i + 1));
                broadcastList.Add("Broadcast  Schedule  " + (i + 1));
            }

            // pos is zero-based while the name is one-based: i = 0 gives pos 0 and "Zone 1".
            for (byte i = 0; i < loop; i++)
                zoneMaps.Add(new ZoneMap()
                {
                    pos = i,
                    name = "Zone " + (i + 1),
                    desc = "Not Assigned",
                    broadcast = 0,
                    onOff = 0,
                    onOffSchedules = onOffList,
                    broadcastSchedules = broadcastList
                });
        }
    }

    /// <summary>
    /// One bindable mapping row, where each setter raises its change notification only when the
    /// value differs.
    /// </summary>
    public class ZoneMap : BaseVM
    {
        private string _name;
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                if (this._name != value)
                {
                    this._name = value;
                    this.OnPropertyChanged("name");
                }
            }
        }

        private string _desc;
        public string desc
        {
            get
            {
                return this._desc;
            }
            set
            {
                if (this._desc != value)
                {
                    this._desc = value;
                    this.OnPropertyChanged("desc");
                }
            }
        }

        private int _pos;
        public int pos
        {
            get
            {
                return this._pos;
            }
            set
            {
                if (this._pos != value)
                {
                    this._pos = value;
                    this.OnPropertyChanged("pos");
                }
            }
        }

        private int _onOff;
        public int onOff
        {
            get
            {
                return this._onOff;
            }
            set
            {
                if (this._onOff != value)
                {
                    this._onOff = value;
                    this.OnPropertyChanged("onOff");
                }
            }
        }

        private int _broadcast;
        public int broadcast
        {
            get
            {
                return this._broadcast;
            }
            set
            {
                if (this._broadcast != value)
                {
                    this._broadcast = value;
                    this.OnPropertyChanged("broadcast");
                }
            }
        }

        List<String> _onOffSchedules;
        public List<String> onOffSchedules
        {
            get
            {
                return this._onOffSchedules;
            }
            set
            {
                // Lists are compared by reference: assigning a new list with the same contents
                // still notifies, while changing the current list's items does not.
                if (this._onOffSchedules != value)
                {
                    this._onOffSchedules = value;
                    this.OnPropertyChanged("onOffSchedules");
                }
            }
        }

        List<String> _broadcastSchedules;
        public List<String> broadcastSchedules
        {
            get
            {
                return this._broadcastSchedules;
            }
            set
            {
                if (this._broadcastSchedules != value)
                {
                    this._broadcastSchedules = value;
                    this.OnPropertyChanged("broadcastSchedules");
                }
            }
        }
    }
}
