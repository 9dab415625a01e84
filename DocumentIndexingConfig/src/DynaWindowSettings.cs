/*
 * Holds window settings as settable properties; the constructor gives the two enum modes defaults,
 * while every string property starts null.
 */
namespace DocumentIndexingConfig
{
    public class DynaWindowSettings
    {
        public string WindowCondition { get; set; }
        
        public string WindowCaption { get; set; }
        
        public string ReturnMoveToNext { get; set; }
        
        public string Interfld { get; set; }
        
        public string Opacity { get; set; }
        
        public ConfigWindowModes WindowMode { get; set; }
        
        public ConfigDisplayModes DisplayMode { get; set; }

        public DynaWindowSettings()
        {
            // These two values apply whenever a caller never assigns the modes.
            WindowMode = ConfigWindowModes.HorizontalResizing;
            DisplayMode = ConfigDisplayModes.ShowForEachDocument;
        }
    }
}
