// Stand-in for the scrolling settings of QWhale.Editor.SyntaxEdit (commercial Quantum Whale Editor.NET): the
// scroll bars are those of the text box.
using System.Windows.Forms;

namespace QWhale.Editor
{
    public class Scrolling
    {
        private readonly TextBox owner;
        private RichTextBoxScrollBars scrollBars = RichTextBoxScrollBars.Both;

        public Scrolling(TextBox owner)
        {
            this.owner = owner;
        }

        public RichTextBoxScrollBars ScrollBars
        {
            get { return scrollBars; }
            set
            {
                scrollBars = value;
                switch (value)
                {
                    case RichTextBoxScrollBars.None:
                        owner.ScrollBars = System.Windows.Forms.ScrollBars.None;
                        break;
                    case RichTextBoxScrollBars.Horizontal:
                    case RichTextBoxScrollBars.ForcedHorizontal:
                        owner.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
                        break;
                    case RichTextBoxScrollBars.Vertical:
                    case RichTextBoxScrollBars.ForcedVertical:
                        owner.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
                        break;
                    default:
                        owner.ScrollBars = System.Windows.Forms.ScrollBars.Both;
                        break;
                }
            }
        }
    }
}
