/*
 * Shows a bound value as text and reads edited text back as an int.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ZalvaVio.Converters
{
    class ByteToString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int i;

            // Any value Convert.ToInt32 cannot handle, such as "abc", falls back to 0 instead of
            // throwing.
            try
            {
                 i = System.Convert.ToInt32(value);
            }
            catch
            {
                i = 0;
            }

            return i;
        }
    }
}
