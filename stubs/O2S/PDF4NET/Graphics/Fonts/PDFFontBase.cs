// Stand-in for O2S.Components.PDF4NET.Graphics.Fonts.PDFFontBase of the commercial O2S PDF4NET library: the base of
// the fonts text is drawn with.
namespace O2S.Components.PDF4NET.Graphics.Fonts
{
    public abstract class PDFFontBase
    {
    }
}
