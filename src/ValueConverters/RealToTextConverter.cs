/*
 * Renders a float as text with at most six decimals in the current culture and parses it back.
 * Convert keeps whichever of the trimmed F6 text and the general format is shorter. It then
 * appends a separator and 0 when neither shows one, so 3 becomes 3.0 while 0.25 stays 0.25.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PhysXLab.Controls.ValueConverters
{
    public class RealToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var cultureInfo = CultureInfo.CurrentCulture;
            var separator = cultureInfo.NumberFormat.NumberDecimalSeparator;

            var floatValue = (float)value;
            var resultText = floatValue.ToString("F6", cultureInfo).TrimEnd('0');
            var exponentNotationText = floatValue.ToString("g", cultureInfo);
            if (resultText.Length > exponentNotationText.Length)
                resultText = exponentNotationText;

            if (resultText.IndexOf(separator, StringComparison.Ordinal) < 0)
            {
                int exponentIndex = resultText.IndexOf('e');
                if (exponentIndex < 0)
                    resultText = resultText + separator + "0";
                else
                    resultText = resultText.Insert(exponentIndex, separator + "0");
            }

            return resultText;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            float result;
            // As in the double converter, a failed parse returns UnsetValue and the source keeps
            // its previous value.
            return float.TryParse((string)value, NumberStyles.Any, CultureInfo.CurrentCulture, out result) ? result : DependencyProperty.UnsetValue;
        }
    }
}
