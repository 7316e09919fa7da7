/*
 * Colours an on/off state from an integer: only its lowest bit counts, giving green when set and
 * transparent when clear.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace ZalvaVio.Converters
{
    class OnOffColorConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int val = (int)value;
            Brush curColor = Brushes.Transparent;

            // Higher bits are ignored, so 2 gives transparent and 3 gives green.
            if ((val & 0x01) != 0)
                curColor = Brushes.ForestGreen;
            return curColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns 3 whatever brush comes back.
            return 3;
        }

        #endregion
    }
}
