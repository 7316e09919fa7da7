/*
 * Draws a day-long grid of 96 clickable cells, four per hour label, and colours each cell through
 * BroadcastColorConverter from the matching element of the ObservableCollection<int> DataContext.
 * A static counter shared by every instance gives each control a refDay from 0 to 3. The control
 * edits only bit 1 << (refDay + 1) of each value. The left button sets and the right button clears
 * that bit, either on one cell, while dragging, or across all 96 cells when the day label is
 * clicked. Clearing is refused where a value would keep no bit above bit 0; the invalidSetup
 * element of the enclosing BroadcastInteract is shown instead, and edits mark Utilities.saved
 * false.
 */
#region Namespace Directives
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Documents;
using System.Collections.ObjectModel;
#endregion
using ZalvaVio.View.Pages;
using ZalvaVio.General;
using ZalvaVio.Converters;
using ZalvaVio.View.Controls;
using ZalvaVio.ViewModel;

namespace ZalvaVio.View.Controls
{
	public partial class BroadcastMethod : UserControl
	{
		/// <summary>
		/// Shared by every instance and advanced on each draw, wrapping at 4, so controls drawn in
		/// turn get refDay 0, 1, 2, 3, then 0 again.
		/// </summary>
		static byte day = 0;
		/// <summary>
		/// refDay of an active edit, or -1 when none; fill and clear write only when it equals this
		/// control's refDay.
		/// </summary>
		int editing = -1;
		/// <summary>
		/// Picks bit 1 &lt;&lt; (refDay + 1), since + binds before &lt;&lt;: refDay 0 uses 2, 1
		/// uses 4, 2 uses 8 and 3 uses 16.
		/// </summary>
		byte refDay
		{
			get;
			set;
		}
		/// <summary>
		/// When true, bit 4 is ignored by the validity check in clear and toggleOff, and loaded
		/// greys out and disables the refDay 1 control.
		/// </summary>
		public bool radio2Disabled = true;
		public BroadcastMethod()
		{
			InitializeComponent();
		}

		void draw()
		{
			for (byte i = 0; i < 3; i++)
				dayGrid.RowDefinitions.Add(new RowDefinition());
			for (byte i = 0; i < 97; i++)
				dayGrid.ColumnDefinitions.Add(new ColumnDefinition());
			// Column 0 holds the label; columns 1 to 96 hold one cell each.
			dayGrid.ColumnDefinitions[0].Width = new GridLength(70);

			//Add days across the side
			TextBlock day = new TextBlock();
			day.MouseLeftButtonDown += new MouseButtonEventHandler(toggle);
			day.MouseRightButtonDown += new MouseButtonEventHandler(toggleOff);
			day.Text = Tag.ToString();
			day.SetCurrentValue(Grid.RowProperty, 1);
			dayGrid.Children.Add(day);

			//Adds AM/PM to the top right
			TextBlock apm = new TextBlock();
			// Only a control drawn while the counter is 0 shows AM and PM, so the headers appear
			// once per group of four.
			if (BroadcastMethod.day % 4 == 0)
				apm.Text = "AM";
			else
				apm.Text = "  ";
			apm.FontWeight = FontWeights.Bold;
			apm.FontSize = 13.0;
			apm.SetCurrentValue(Grid.ColumnSpanProperty, 2);
			// Hour label k sits at column 1 + 4k, so column 25 is the 6 before noon and column 73
			// the 6 after it.
			apm.SetCurrentValue(Grid.ColumnProperty, 25);
			apm.Margin = new Thickness(-10, 0, 0, 3);
			dayGrid.Children.Add(apm);

			apm = new TextBlock();
			if (BroadcastMethod.day % 4 == 0)
				apm.Text = "PM";
			else
				apm.Text = "  ";
			apm.FontWeight = FontWeights.Bold;
			apm.FontSize = 13.0;
			apm.SetCurrentValue(Grid.ColumnSpanProperty, 2);
			apm.SetCurrentValue(Grid.ColumnProperty, 73);
			apm.Margin = new Thickness(-10, 0, 0, 3);
			dayGrid.Children.Add(apm);

			//Add time of day along the top of the graph
			int time = 12;
			int column = 1;
			for (int i = 0; i < 25; i++)
			{
				apm = new TextBlock();
				apm.Text = "" + time;
				apm.SetCurrentValue(Grid.ColumnSpanProperty, 2);
				apm.SetCurrentValue(Grid.RowProperty, 2);
				apm.SetCurrentValue(Grid.ColumnProperty, column);
				int offset = -3;
				// Two-digit labels (i = 0, 10 to 12 and 22 to 24, reading 12, 10, 11) shift 6
				// left; one-digit labels shift 3.
				if (!(i >= 1 && (i <= 9 || i >= 13)) || i > 21)
				{
					offset = -6;
				}
				apm.Margin = new Thickness(offset, 0, 0, 0);
				if (time == 12)
					time = 1;
				else
					++time;
				column += 4;
				dayGrid.Children.Add(apm);
			}

			//Adds the colored rectangle of the day in the graph
			for (byte i = 0; i < 96; i++)
			{
				Rectangle rect = new Rectangle();
				// Path "[i]" reads element i; the source is fixed to the DataContext present at
				// draw time, and refDay must already be set because it is captured as the
				// converter parameter.
				Binding color = new Binding("[" + i + "]");
				color.Source = DataContext;
				color.ConverterParameter = refDay;
				color.Converter = new BroadcastColorConverter();
				rect.SetBinding(Rectangle.FillProperty, color);
				rect.Height = 20;
				// Cell i goes in column i + 1; fill and clear subtract 1 to get the index back.
				rect.SetCurrentValue(Grid.ColumnProperty, i + 1);
				rect.SetCurrentValue(Grid.RowProperty, 1);
				rect.MouseLeftButtonDown += rect_MouseLeftButtonDown;
				rect.MouseRightButtonDown += new MouseButtonEventHandler(rect_MouseRightButtonDown);
				rect.MouseEnter += rect_MouseEnter;
				dayGrid.Children.Add(rect);
			}

			//Adds the lines encapsulating the day
			for (byte i = 0; i < 96; i += 4)
			{
				Rectangle line = new Rectangle();
				line.VerticalAlignment = VerticalAlignment.Stretch;
				line.HorizontalAlignment = HorizontalAlignment.Right;
				line.Width = 2;
				line.Fill = Brushes.Black;
				line.SetValue(Grid.RowProperty, 1);
				line.SetValue(Grid.ColumnProperty, (int)i);
				dayGrid.Children.Add(line);
				line.BringIntoView();
			}
			for (byte i = 2; i < 96; i += 4)
			{
				Rectangle line = new Rectangle();
				line.VerticalAlignment = VerticalAlignment.Bottom;
				line.HorizontalAlignment = HorizontalAlignment.Right;
				line.Width = 2;
				line.Height = 10;
				line.Fill = Brushes.Black;
				line.SetValue(Grid.RowProperty, 1);
				line.SetValue(Grid.ColumnProperty, (int)i);
				dayGrid.Children.Add(line);
				line.BringIntoView();
			}
			for (byte i = 1; i < 97; i += 2)
			{
				Rectangle line = new Rectangle();
				line.VerticalAlignment = VerticalAlignment.Bottom;
				line.HorizontalAlignment = HorizontalAlignment.Right;
				line.Width = 2;
				line.Height = 5;
				line.Fill = Brushes.Black;
				line.SetValue(Grid.RowProperty, 1);
				line.SetValue(Grid.ColumnProperty, (int)i);
				dayGrid.Children.Add(line);
				line.BringIntoView();
			}
			++BroadcastMethod.day;
			if (BroadcastMethod.day == 4)
				BroadcastMethod.day = 0;
		}

		/// <summary>
		/// Checks all 96 cells before changing any, so one failing cell leaves the whole row
		/// untouched and shows the warning.
		/// </summary>
		void toggleOff(object sender, MouseButtonEventArgs e)
		{
			for (byte i = 0; i < 96; i++)
			{
				// The low byte is tested. Example with refDay 0: a value of 6 becomes 4 once bit 2
				// is removed, and 0 once bit 4 is ignored, which is below 2 and therefore
				// rejected.
				int temp = (byte)(DataContext as ObservableCollection<int>)[i];
				temp &= ~(1 << refDay + 1);
				if (radio2Disabled)
					temp &= ~4;

				if (temp < 2)
				{
					(((Parent as StackPanel).Parent as StackPanel).Parent as BroadcastInteract).invalidSetup.Visibility = System.Windows.Visibility.Visible;
					return;
				}
			}
			(((Parent as StackPanel).Parent as StackPanel).Parent as BroadcastInteract).invalidSetup.Visibility = System.Windows.Visibility.Collapsed;
			for (byte i = 0; i < 96; i++)
			{
                (DataContext as ObservableCollection<int>)[i] &= ~(1 << refDay + 1);
			}
			Utilities.saved = false;
		}

		/// <summary>
		/// Setting a bit never leaves a value below 2, so the warning is hidden unconditionally.
		/// </summary>
		void toggle(object sender, MouseButtonEventArgs e)
		{
			(((Parent as StackPanel).Parent as StackPanel).Parent as BroadcastInteract).invalidSetup.Visibility = System.Windows.Visibility.Collapsed;
			for (byte i = 0; i < 96; i++)
			{
				(DataContext as ObservableCollection<int>)[i] |= 1 << refDay+1;
			}
			Utilities.saved = false;
		}

		public void fill(Rectangle rect)
		{
			(((Parent as StackPanel).Parent as StackPanel).Parent as BroadcastInteract).invalidSetup.Visibility = System.Windows.Visibility.Collapsed;
			int position = (int)rect.GetValue(Grid.ColumnProperty) - 1;
			int day = ((rect.Parent as Grid).Parent as BroadcastMethod).refDay;
			// Writes only while an edit started on this control is active; saved is cleared even
			// when nothing is written.
			if (editing == day)
				(DataContext as ObservableCollection<int>)[position] |= 1 << day + 1;
			Utilities.saved = false;
		}
		public void clear(Rectangle rect)
		{
			(((Parent as StackPanel).Parent as StackPanel).Parent as BroadcastInteract).invalidSetup.Visibility = System.Windows.Visibility.Collapsed;
			int position = (int)rect.GetValue(Grid.ColumnProperty) - 1;
			int day = ((rect.Parent as Grid).Parent as BroadcastMethod).refDay;
			if (editing == day)
			{
				// The same test as toggleOff, applied to one cell: the bit is removed only if 2 or
				// more remains; otherwise the cell stays as it is and the warning is shown.
				int temp = (byte)(DataContext as ObservableCollection<int>)[position];
				temp &= ~(1 << day + 1);
				if (radio2Disabled)
					temp &= ~4;
				if (temp >= 2)
				{
					(DataContext as ObservableCollection<int>)[position] &= ~(1 << day + 1);
				}
				else
				{
					(((Parent as StackPanel).Parent as StackPanel).Parent as BroadcastInteract).invalidSetup.Visibility = System.Windows.Visibility.Visible;
				}
			}
			Utilities.saved = false;
		}
		void rect_MouseEnter(object sender, MouseEventArgs e)
		{
			// Dragging with a button held paints: left sets and right clears, each subject to the
			// editing check.
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				fill(sender as Rectangle);
			}
			else if (e.RightButton == MouseButtonState.Pressed)
			{
				clear(sender as Rectangle);
			}
		}

		void rect_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			// A button-down starts an edit on this control before painting the first cell.
			editing = (((sender as Rectangle).Parent as Grid).Parent as BroadcastMethod).refDay;
			clear(sender as Rectangle);
		}

		void rect_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			editing = (((sender as Rectangle).Parent as Grid).Parent as BroadcastMethod).refDay;
			fill(sender as Rectangle);
		}

		void loaded(object sender, RoutedEventArgs e)
		{
			// Draws only once, so a reload adds no second set of elements; refDay comes from the
			// counter before draw because the bindings capture it.
			if (dayGrid.Children.Count == 0)
			{
				refDay = (byte)(BroadcastMethod.day % 4);
				draw();
			}

			// Only the refDay 1 control responds to Utilities.id and radio2Disabled.
			if (refDay == 1)
			{
				if (Utilities.id == Utilities.dtID)
				{
					this.Visibility = System.Windows.Visibility.Collapsed;
				}
				else
				{
					if (radio2Disabled)
					{
						// Children[0] is the day label added first in draw; assigning Fill
						// directly turns black ticks gray and ForestGreen cells light gray.
						IsEnabled = false;
						((TextBlock)dayGrid.Children[0]).Foreground = Brushes.Gray;
						foreach (UIElement child in dayGrid.Children)
						{
							Rectangle rect = child as Rectangle;
							if (rect != null)
							{
								if (rect.Fill == Brushes.Black)
									rect.Fill = Brushes.Gray;
								else if (rect.Fill == Brushes.ForestGreen)
									rect.Fill = Brushes.LightGray;
							}

						}
					}
					else
					{
						IsEnabled = true;
						((TextBlock)dayGrid.Children[0]).Foreground = Brushes.Black;
						// tmp counts cells for rebinding. It advances on each rectangle whose
						// Fill, after any rebind, is ForestGreen or Transparent, and each
						// light-gray rectangle is bound again to element tmp.
						int tmp = 0;
						foreach (UIElement child in dayGrid.Children)
						{
							Rectangle rect = child as Rectangle;
							if (rect != null)
							{
								if (rect.Fill == Brushes.Gray)
									rect.Fill = Brushes.Black;
								else if (rect.Fill == Brushes.LightGray)
								{
									Binding color = new Binding("[" + tmp + "]");
									color.Source = DataContext;
									color.ConverterParameter = refDay;
									color.Converter = new BroadcastColorConverter();
									rect.SetBinding(Rectangle.FillProperty, color);
								}
								if (rect.Fill == Brushes.ForestGreen || rect.Fill == Brushes.Transparent)
								{
									tmp++;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Ends the edit, so drag painting stops until the next button-down.
		/// </summary>
		void cancelEdit(object sender, MouseButtonEventArgs e)
		{
			editing = -1;
		}

		void startEdit(object sender, MouseButtonEventArgs e)
		{
			// Starts an edit for the control that owns the grid the event came from.
			editing = ((sender as Grid).Parent as BroadcastMethod).refDay;
		}
	}
}
