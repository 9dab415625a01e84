// Stand-in for the gutter settings of QWhale.Editor.SyntaxEdit (commercial Quantum Whale Editor.NET). The
// text box stand-in draws no gutter; the settings are kept.
namespace QWhale.Editor
{
    public class Gutter
    {
        public bool Visible { get; set; } = true;
        public GutterOptions Options { get; set; }
    }
}
