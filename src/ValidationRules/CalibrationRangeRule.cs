/*
 * A WPF validation rule that accepts text parsing to an integer between Min and Max inclusive;
 * both bounds are 0 until set.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace Diploma.ValidationRules
{
    public class CalibrationRangeRule : ValidationRule
    {
        public CalibrationRangeRule()
        {
        }

        private Int32 _min;
        private Int32 _max;

        public Int32 Min
        {
            get
            {
                return _min;
            }
            set
            {
                _min = value;
            }
        }

        public Int32 Max
        {
            get
            {
                return _max;
            }
            set
            {
                _max = value;
            }
        }

        public override ValidationResult Validate(Object value, CultureInfo cultureInfo)
        {
            // Empty text skips parsing and is checked as 0. With Min 1 and Max 10 it fails; with
            // Min 0 it passes.
            Int32 i = 0;

            try
            {
                // Null or non-string values, non-digit text and numbers beyond Int32 all throw
                // here and end in the non-numeric message.
                if (((String)value).Length > 0)
                {                   
                    i = Int32.Parse((String)value);
                }
            }
            catch (Exception e)
            {
                return new ValidationResult(false, "Нечисловые символы " + e.Message);
            }

            if ( (i < Min) || (i > Max) )
            {
                return new ValidationResult(false, "Введите число в диапозоне: " + Min.ToString() + " - " + Max.ToString() + ".");
            }
            else
            {
                return new ValidationResult(true, null);
            }
        }
    }

}
