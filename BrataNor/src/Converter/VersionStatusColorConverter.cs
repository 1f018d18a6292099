/*
 * Turns a nullable VersionStatus into a display colour for one-way WPF bindings. Each known status
 * has its own case, null is gray, and anything else is black.
 */
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using BrataNor.Model.Enum;

namespace BrataNor.Converter;

[ValueConversion(typeof(VersionStatus?), typeof(Color))]
public class VersionStatusColorConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object parameter, CultureInfo? culture)
    {
        if(value == null) {
            return Colors.Gray;
        }

        switch ((VersionStatus)value) {
            // Old shares gray with a null value, so the two look the same in the UI.
            case VersionStatus.Old: return Colors.Gray;
            case VersionStatus.New: return Colors.LightSteelBlue;
            case VersionStatus.Current: return Colors.Green;
            case VersionStatus.Prerelease: return Colors.Orange;
            // None and undefined numeric values land here as black.
            default: return Colors.Black;
        }
    }

    /// <summary>
    /// Calling back always throws, so bind this converter one way only.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
