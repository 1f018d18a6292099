namespace Welbevan.IdentityService.Shared.ApiDto.Enum
{
    /// <summary>
    /// Colour of a tenant; each second name is an alias of the first.
    /// </summary>
    public enum ThemeColor
    {
        None,
        TranquilGreen,
        AmazingPurple,
        ValorRed,
        Blue = None,
        Green = TranquilGreen,
        Purple = AmazingPurple,
        Red = ValorRed
    }
}
