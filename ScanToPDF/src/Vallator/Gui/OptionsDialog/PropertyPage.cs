using System;
using System.Windows.Forms;
using Vallator.Core.Localisation;

namespace Vallator.Gui.OptionsDialog
{
    /// <summary>
    /// Base of every page of the Options dialog: a user control with the page notifications.
    /// </summary>
    public class PropertyPage : UserControl, ScanToPDF.Plugin.IPropertyPage, ILocalisable
    {
        public bool IsInit { get; set; }
        public bool IsUpToDateOnLanguage { get; set; }
        /// <summary>Whether the page belongs to a plug-in that can be taken out of the program.</summary>
        public bool Removable { get; set; }
        public virtual string DisplayName { get { return this.Text; } }
        public virtual void OnInit() { }
        public virtual void OnSetActive() { }
        public virtual void OnSetInactive() { }
        public virtual void OnApply() { }
        public virtual void OnDisabledChanged(bool disabled) { }
        public virtual void OnCommand(string command) { }
        public virtual void LoadLanguageDependentResources(ILocaliser localiser) { }
    }
}
