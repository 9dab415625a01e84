using System;
using System.Windows.Forms;
using Vallator.Core.Localisation;

namespace ScanToPDFUI.WinForms.Controls
{
    /// <summary>
    /// A two-state switch: a check box whose text names its current state (off/on by default, or two given language keys).
    /// </summary>
    public class ToggleSwitch : CheckBox, ILocalisable
    {
        private readonly string uncheckedKey;
        private readonly string checkedKey;
        private string uncheckedText = "Off";
        private string checkedText = "On";

        public ToggleSwitch() : this("Standard.OffText", "Standard.OnText")
        {
        }

        public ToggleSwitch(string uncheckedKey, string checkedKey)
        {
            this.uncheckedKey = uncheckedKey;
            this.checkedKey = checkedKey;
            this.Appearance = Appearance.Button;
            this.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            UpdateText();
        }

        public void LoadLanguageDependentResources(ILocaliser localiser)
        {
            if (localiser == null)
                return;
            uncheckedText = localiser.ResourceString(uncheckedKey);
            checkedText = localiser.ResourceString(checkedKey);
            UpdateText();
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            UpdateText();
            base.OnCheckedChanged(e);
        }

        private void UpdateText()
        {
            this.Text = this.Checked ? checkedText : uncheckedText;
        }
    }
}
