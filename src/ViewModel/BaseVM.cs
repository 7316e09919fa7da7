/*
 * Base for view models that raises PropertyChanged and marks the document unsaved on any change
 * except "dateTime".
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ZalvaVio.View;
using ZalvaVio.ViewModel;
using ZalvaVio.View.Pages;
using ZalvaVio.Converters;

namespace ZalvaVio.ViewModel
{
    // base class for all viewmodels
    public abstract class BaseVM : System.ComponentModel.INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

		public void OnPropertyChanged(string property)
		{
			// With no subscribers nothing happens, including the unsaved mark.
			if (PropertyChanged != null)
			{
				if(property != "dateTime")
					General.Utilities.saved = false;
				PropertyChanged(this, new PropertyChangedEventArgs(property));
			}
		}
	}
}
