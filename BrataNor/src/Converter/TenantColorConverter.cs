/*
 * Maps a nullable tenant theme colour to a WPF Color for one-way bindings. Each named theme gets a
 * fixed RGB value, while null gets gray.
 */
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Welbevan.IdentityService.Shared.ApiDto.Enum;

namespace BrataNor.Converter;

[ValueConversion(typeof(ThemeColor?), typeof(Color))]
public class TenantColorConverter : IValueConverter {
    public object Convert(object? value, Type targetType, object parameter, CultureInfo? culture) {
        if (value is null) {
            return Colors.Gray;
        }

        // Unboxes the bound value, so a non-null value must be a ThemeColor or the cast throws.
        ThemeColor themeColor = (ThemeColor)value;
        switch (themeColor) {
            case ThemeColor.TranquilGreen:
                return Color.FromRgb(56, 142, 60);
            case ThemeColor.AmazingPurple:
                return Color.FromRgb(155, 92, 161);
            case ThemeColor.ValorRed:
                return Color.FromRgb(211, 47, 47);
            // None and any value without its own case both fall through to the same blue (0, 78,
            // 147).
            case ThemeColor.None:
            default:
                return Color.FromRgb(0, 78, 147);
        }
    }

    /// <summary>
    /// Only one-way bindings are supported, because any conversion back throws.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
        throw new NotImplementedException();
    }
}
