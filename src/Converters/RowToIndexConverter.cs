/*
 * Turns a DataGridRow into its 1-based position for display and returns -1 for any other value. As
 * a markup extension it hands every XAML use the same cached instance.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace Diploma.Converters
{
    public class RowToIndexConverter : MarkupExtension, IValueConverter
    {
        private static RowToIndexConverter converter;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var row = value as DataGridRow;

            if (row != null)
            {
                // GetIndex is zero-based, so the first row shows 1.
                return row.GetIndex()+1;
            }
            return -1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The cached instance is created lazily on first use and shared after that.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (converter == null)
                converter = new RowToIndexConverter();

            return converter;
        }
    }
}
