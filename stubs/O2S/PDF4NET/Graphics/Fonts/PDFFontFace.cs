// Stand-in for O2S.Components.PDF4NET.Graphics.Fonts.PDFFontFace of the commercial O2S PDF4NET library: the
// standard fonts, written with the DejaVu fonts of the system.
namespace O2S.Components.PDF4NET.Graphics.Fonts
{
    public enum PDFFontFace
    {
        Helvetica,
        HelveticaBold,
        TimesRoman,
        TimesBold,
        Courier,
        CourierBold
    }
}
