/*
 * Holds one shared instance with three parallel lists of name and description entries, for zone
 * descriptions, zone notes and message contents. getInstance creates the instance lazily.
 * eraseInstance drops it, so the next getInstance builds new lists. The entry count is fixed when
 * the instance is built from Utilities.id: 4 for agentID or dtID, otherwise 96.
 */
using System.Collections.ObjectModel;
using ZalvaVio.General;

namespace ZalvaVio.ViewModel
{
    public class ZoneDescriptionsVM
    {
        
        /// <summary>
        /// The instance is null until the first getInstance call or after eraseInstance.
        /// </summary>
        private static ZoneDescriptionsVM viewModel = null;

        /// <summary>
        /// Code that still holds the old instance keeps its old lists, and only later getInstance
        /// calls see the rebuilt one.
        /// </summary>
        public static void eraseInstance()
        {
            viewModel = null;
        }

        public static ZoneDescriptionsVM getInstance()
        {
            if(viewModel == null)
                viewModel = new ZoneDescriptionsVM();
            
            return viewModel;
        }

        public class TextProperty : BaseVM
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

            private string _description;
            public string description
            {
                get
                {
                    return this._description;
                }
                set
                {
                    if (this._description != value)
                    {
                        this._description = value;
                        this.OnPropertyChanged("description");
                    }
                }
            }
        }

        /// <summary>
        /// These empty subclasses share TextProperty's behaviour but give each collection its own
        /// element type.
        /// </summary>
        public class ZoneDesc : TextProperty { }
        public class ZoneNote : TextProperty { }
        public class MessageContent : TextProperty { }

        public ObservableCollection<ZoneDesc> zoneDesc { get; private set; }
        public ObservableCollection<ZoneNote> zoneNote { get; private set; }
        public ObservableCollection<MessageContent> messageContent { get; private set; }

        /// <summary>
        /// The constructor is private, so getInstance is the only way to obtain an instance.
        /// </summary>
        private ZoneDescriptionsVM()
        {
            zoneDesc = new ObservableCollection<ZoneDesc>();
            zoneNote = new ObservableCollection<ZoneNote>();
            messageContent = new ObservableCollection<MessageContent>();

            int loop = 96;
            
            if (Utilities.id == Utilities.agentID)
            {
                loop = 4;
            }
            else if(Utilities.id == Utilities.dtID)
            {
                loop = 4;
            }
            

            for (byte i = 0; i < loop; i++)
            {
                // Names are one-based: i = 0 gives "Zone 1", and with 96 entries the last is "Zone
                // 96". All three lists line up by index.
                zoneDesc.Add(new ZoneDesc() { name = "Zone " + (i + 1), description = "" });
                zoneNote.Add(new ZoneNote() { name = "Zone " + (i + 1), description = "" });
                messageContent.Add(new MessageContent() { name = "Zone " + (i + 1), description = "" });
            }
        }    
    }
}
