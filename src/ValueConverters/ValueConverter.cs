using System;
using System.Globalization;
using System.Windows.Data;

namespace PhysXLab.Controls.ValueConverters
{
    /// <summary>
    /// Base of the one-way converters: only Convert must be written.
    /// </summary>
    public abstract class ValueConverter : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
