/*
 * Maps a bool to a grid column width: true collapses the column to zero pixels, while false gives
 * it a star width so it takes the remaining space.
 */
using System;
using System.Globalization;
using System.Windows;

namespace PhysXLab.Controls.ValueConverters
{
    public class TrueToCollapseColumnWidth : ValueConverter {
        readonly GridLengthConverter m_GridLengthConverter = new GridLengthConverter();
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var boolValue = (bool)value;
            return boolValue
                       ? new GridLength(0.0d)
                       : (m_GridLengthConverter.ConvertFromString("*") ?? new GridLength(0.0d));
        }
    }
}
