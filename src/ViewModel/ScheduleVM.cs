/*
 * A lazily created single store of 32 schedules, each holding 8 days of 96 integer slot values.
 */
using System.Collections.ObjectModel;
using ZalvaVio;
namespace ZalvaVio.ViewModel
{
	public class ScheduleVM
	{
		public ObservableCollection<Schedule> schedules { get; set; }
		static ScheduleVM viewModel = null;
		/// <summary>
		/// After erasing, the next getInstance builds fresh defaults.
		/// </summary>
		static public void eraseInstance()
		{
			viewModel = null;
		}
		static public ScheduleVM getInstance()
		{
			if (viewModel == null)
				viewModel = new ScheduleVM();
			return viewModel;
		}
		private ScheduleVM()
		{
			schedules = new ObservableCollection<Schedule>();
			for (byte i = 0; i < 32; i++)
				schedules.Add(new Schedule());
		}
	}
	public class Schedule
	{
		public ObservableCollection<Day> days { get; set; }
		public Schedule()
		{
			days = new ObservableCollection<Day>();
			for (byte i = 0; i < 8; i++)
			{
				ObservableCollection<int> d = new ObservableCollection<int>();
				for (byte j = 0; j < 96; j++)
					d.Add(3);
				days.Add(new Day { data = d });
			}
		}
	}
	public class Day:BaseVM
	{
		private ObservableCollection<int> _data;
		public ObservableCollection<int> data
		{
			get { return _data; }
			// Raises a change, and so the unsaved mark, even when the same collection is assigned
			// again.
			set
			{
				_data = value;
				OnPropertyChanged("data");
			}
		}
	}
}
