// Stand-in for Stratman.Windows.Forms.TitleBarTabs.TitleBarTabEventArgs (the title-bar tabs library, EasyTabs).
using System;

namespace Stratman.Windows.Forms.TitleBarTabs
{
    public class TitleBarTabEventArgs : EventArgs
    {
        public TitleBarTabEventArgs(TitleBarTab tab)
        {
            Tab = tab;
        }

        public TitleBarTab Tab { get; }
    }
}
