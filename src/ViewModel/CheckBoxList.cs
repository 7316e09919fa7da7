/*
 * Bindable list item with an enabled flag, a visibility, a name and a description, each raising a
 * change notification through BaseVM only when the assigned value differs.
 */
using System.Windows;

namespace ZalvaVio.ViewModel
{
    public class CheckBoxList : BaseVM
    {
        private bool _enabled;
        public bool enabled
        {
            get
            {
                return this._enabled;
            }
            set
            {
                // The guard skips notifications for unchanged values, so setting the same value
                // repeatedly does not refresh bindings.
                if (this._enabled != value)
                {
                    this._enabled = value;
                    // The string passed must match the property name exactly, or bound controls
                    // will not refresh.
                    this.OnPropertyChanged("enabled");
                }
            }
        }

        /// <summary>
        /// Until it is set, this holds the enum's zero value, Visibility.Visible.
        /// </summary>
        private System.Windows.Visibility _visible;
        public System.Windows.Visibility visible
        {
            get
            {
                return this._visible;
            }
            set
            {
                if (this._visible != value)
                {
                    this._visible = value;
                    this.OnPropertyChanged("visible");
                }
            }
        }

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
    }
}
