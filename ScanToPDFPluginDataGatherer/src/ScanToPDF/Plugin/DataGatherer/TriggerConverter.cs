using System.ComponentModel;

namespace ScanToPDF.Plugin.DataGatherer
{
    /// <summary>
    /// Offers in the property grid the triggers at which the plug-in captures its zones.
    /// </summary>
    public class TriggerConverter : EnumConverter
    {
        public TriggerConverter()
            : base(typeof(EventTriggerId))
        {
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new[] { EventTriggerId.PageAnalysis, EventTriggerId.ShowMetaDataDialog, EventTriggerId.DocumentSaved });
        }
    }
}
