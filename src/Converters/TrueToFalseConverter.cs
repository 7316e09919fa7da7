/*
 * WPF binding converter that negates a boolean in both directions, so the target shows the
 * opposite of its source.
 */
using System;
using System.Windows.Data;

namespace ZalvaVio.Converters
{
    class TrueToFalseConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws on null or on any value that is not a bool.
            return !((bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !((bool)value);
        }

        #endregion
    }
}
