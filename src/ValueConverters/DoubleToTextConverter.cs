/*
 * Turns a double into compact text and back, using the current culture rather than the binding's
 * culture argument. Convert picks the shorter of a fixed-point and a general-format rendering. It
 * then makes sure a decimal separator shows and cuts the fraction to at most six digits without
 * rounding.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PhysXLab.Controls.ValueConverters
{
    public class DoubleToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var cultureInfo = CultureInfo.CurrentCulture;
            var separator = cultureInfo.NumberFormat.NumberDecimalSeparator;

            var doubleValue = (Double)value;
            // F15 with trailing zeros trimmed can leave a bare separator. For 100 it gives 100.
            // while g gives 100, so the shorter g text wins and the step below turns it into
            // 100.0.
            var resultText = doubleValue.ToString("F15", cultureInfo).TrimEnd('0');
            var exponentNotationText = doubleValue.ToString("g", cultureInfo);
            if (resultText.Length > exponentNotationText.Length)
                resultText = exponentNotationText;

            var separatorIndex = resultText.IndexOf(separator, StringComparison.Ordinal);
            if (separatorIndex < 0)
            {
                int exponentIndex = resultText.IndexOf('e');
                if (exponentIndex < 0)
                    resultText = resultText + separator + "0";
                else
                    resultText = resultText.Insert(exponentIndex, separator + "0");
            }
            else
            {
                int exponentIndex = resultText.IndexOf('e');
                var exponentText = exponentIndex < 0 ? "" : resultText.Substring(exponentIndex);
                resultText = resultText.Remove(resultText.Length - exponentText.Length);
                // Keeps six digits after the separator by cutting, not rounding: 1.23456789
                // becomes 1.234567, and 2.0000001 becomes 2.000000, which the trim and the check
                // below reduce to 2.0.
                var decimalPlace = separatorIndex + 7;
                if (resultText.Length > decimalPlace)
                    resultText = resultText.Remove(decimalPlace);
                resultText = resultText.TrimEnd('0');
                if (resultText.LastIndexOf(separator, StringComparison.Ordinal) == resultText.Length - 1)
                    resultText = resultText + "0";
                resultText = resultText + exponentText;
            }

            return resultText;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double result;
            // Text that does not parse yields UnsetValue, so the binding writes nothing back to
            // the source.
            return Double.TryParse((string)value, NumberStyles.Any, CultureInfo.CurrentCulture, out result) ? result : DependencyProperty.UnsetValue;
        }
    }
}
