/*
 * Voltage history that starts with one placeholder event, "No Additional Voltages", at position 1.
 */
using System.Collections.ObjectModel;

namespace ZalvaVio.ViewModel
{
	public class VoltageVM : HistoryVM
	{
		public VoltageVM()
			: base()
		{
			events = new ObservableCollection<Event>();
			events.Add(new Event { position = "1", date = "-", time = "-", content = "No Additional Voltages" });
		}
	}
}
