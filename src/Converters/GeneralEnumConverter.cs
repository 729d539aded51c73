/*
 * Converts values to and from members of the enum type passed as the converter parameter by
 * parsing the value's text; without a Type parameter Convert gives null and ConvertBack gives 0.
 */
using System;
using System.Windows.Data;

namespace Diploma.Converters
{
    public class GeneralEnumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Enum myEnum = null;

            if (parameter is Type)
            {
                myEnum = (Enum)Enum.Parse((Type)parameter, value.ToString());
            }

            return myEnum;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int myEnum = 0;

            if (parameter is Type)
            {
                // Enum.Parse accepts a member name or numeric text. An unknown name throws, and so
                // does a null value.
                myEnum = (int)Enum.Parse((Type)parameter, value.ToString());
            }

            return myEnum;
        }

    }
}
