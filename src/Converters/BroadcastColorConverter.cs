/*
 * Turns an integer bit mask into a brush for a binding: green when the chosen bit is set,
 * transparent otherwise, and converting back always yields 0 whatever brush is given.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace ZalvaVio.Converters
{
    class BroadcastColorConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int val = (int)value;
            Brush curColor = Brushes.Transparent;
            // The parameter must be a boxed byte; it selects bit indx+1, so 0 tests mask 2 and a
            // value of 6 gives green.
            byte indx = (byte)parameter;

            if ((val & (1 << (indx + 1))) > 0)
                curColor = Brushes.ForestGreen;
            
            return curColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Brush color = (Brush)value;
            return 0;
        }

        #endregion
    }
}
