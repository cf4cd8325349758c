/*
 * Returns Visible for an element that is currently rendered narrower than its unconstrained
 * desired width, and Collapsed otherwise or for null; conversion back is not supported.
 */
namespace App.Ui.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    internal class VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return Visibility.Collapsed;
            }

            var element = (FrameworkElement)value;
            // Measuring with infinite space makes DesiredSize the full natural width. For example,
            // ActualWidth 80 with desired 120 gives Visible, while 120 with 120 gives Collapsed.
            element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            if (element.ActualWidth < element.DesiredSize.Width)
            {
                return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
