// Stand-in for Stratman.Windows.Forms.TitleBarTabs.ChromeTabRenderer (the title-bar tabs library, EasyTabs).
// The stand-in window draws no tabs, so the renderer only keeps its settings.
namespace Stratman.Windows.Forms.TitleBarTabs
{
    public class ChromeTabRenderer
    {
        public ChromeTabRenderer(TitleBarTabs parentWindow)
        {
            ParentWindow = parentWindow;
            ShowAddButton = true;
        }

        public TitleBarTabs ParentWindow { get; }
        public bool ShowAddButton { get; set; }

        // The program hands over the source of its tab bitmaps; with no tabs drawn it is only kept.
        public object BitmapResources { get; private set; }

        public void LoadbitmapResources(object resourcer)
        {
            BitmapResources = resourcer;
        }
    }
}
