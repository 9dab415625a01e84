// Stand-in for Stratman.Windows.Forms.TitleBarTabs.TitleBarTabs (the title-bar tabs library, EasyTabs): a
// plain form without tabs in its title bar. Selecting a tab shows the tab's content form inside this form,
// hides the one shown before and raises TabSelected.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Stratman.Windows.Forms.TitleBarTabs
{
    public abstract class TitleBarTabs : Form
    {
        public delegate void TitleBarTabEventHandler(object sender, TitleBarTabEventArgs e);

        private int selectedTabIndex = -1;

        public event TitleBarTabEventHandler TabSelected;

        public List<TitleBarTab> Tabs { get; } = new List<TitleBarTab>();
        public ChromeTabRenderer TabRenderer { get; set; }
        public bool AeroPeekEnabled { get; set; }

        public int SelectedTabIndex
        {
            get { return selectedTabIndex; }
            set
            {
                if (value < -1 || value >= Tabs.Count)
                    throw new ArgumentOutOfRangeException(nameof(value));
                if (selectedTabIndex >= 0 && selectedTabIndex < Tabs.Count && selectedTabIndex != value)
                    Tabs[selectedTabIndex].Content?.Hide();
                selectedTabIndex = value;
                if (value < 0)
                    return;
                TitleBarTab tab = Tabs[value];
                Form content = tab.Content;
                if (content != null)
                {
                    if (content.Parent != this)
                    {
                        content.TopLevel = false;
                        content.FormBorderStyle = FormBorderStyle.None;
                        content.Dock = DockStyle.Fill;
                        Controls.Add(content);
                    }
                    content.Show();
                }
                TabSelected?.Invoke(this, new TitleBarTabEventArgs(tab));
            }
        }

        public abstract TitleBarTab CreateTab();
    }
}
