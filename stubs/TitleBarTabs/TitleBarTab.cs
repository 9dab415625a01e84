// Stand-in for Stratman.Windows.Forms.TitleBarTabs.TitleBarTab (the title-bar tabs library, EasyTabs): a tab
// of a TitleBarTabs window, showing the form Content.
using System.Windows.Forms;

namespace Stratman.Windows.Forms.TitleBarTabs
{
    public class TitleBarTab
    {
        public TitleBarTab(TitleBarTabs parent)
            : this(parent, null)
        {
        }

        public TitleBarTab(TitleBarTabs parent, string name)
        {
            Parent = parent;
            Name = name;
            ShowCloseButton = true;
        }

        public TitleBarTabs Parent { get; }
        public string Name { get; }
        public Form Content { get; set; }
        public bool ShowCloseButton { get; set; }
    }
}
