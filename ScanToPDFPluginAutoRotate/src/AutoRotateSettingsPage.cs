using System;
#if DEBUG
#endif
using System.Windows.Forms;
using ScanToPDF.Plugin.AutoRotate;
using ScanToPDF.UI;

// ReSharper disable once CheckNamespace
namespace ScanToPDF.Plugin.AutoRotate
{
   public partial class AutoRotateSettingsPage : PluginPropertyPageBase<AutoRotateSettings, PlugInMain>
   {

      public AutoRotateSettingsPage(PlugInMain plugInMain)
         : base(plugInMain)
      {
         try
         {
            this.InitializeComponent();
         }
         catch
         { }
      }

      public override void OnInit()
      {
         this.LoadLanguageDependentResources(this.plugInMain.ScanToPDFInstance.Localiser);

         try
         {
            this.LoadData();
         }
         catch
         { }
      }

      public override void LoadLanguageDependentResources(Vallator.Core.Localisation.ILocaliser localiser)
      {
         base.LoadLanguageDependentResources(localiser);

         if (localiser != null)
         {
            this.mainTabPage.Text = localiser.ResourceString("AutoRotate.RotationGroup.Text");
            this.advancedTabPage.Text = localiser.ResourceString("Standard.Advanced");

            this.labelRotationAngle.Text = localiser.ResourceString("AutoRotate.RotationAngle.Text");

            this.rotateAllPagesRadioButton.Text = localiser.ResourceString("AutoRotate.RotateAll.Text");
            this.rotatePortraitRadioButton.Text = localiser.ResourceString("AutoRotate.RotatePortrait.Text");
            this.rotateLandscapeRadioButton.Text = localiser.ResourceString("AutoRotate.RotateLandscape.Text");

            this.rotationConditionLabel.Text = localiser.ResourceString("AutoRotate.RotateCondition.Text");
         }
      }

      public override void OnApply()
      {
         this.FlushData();
         this.plugInMain.SaveEditSettings(this.editedSettings);
      }

      /// <summary>
      /// Loads editsettings onto the fields.
      /// </summary>
      public override void LoadData()
      {
         base.LoadData();

         this.rotationAngleComboBox.Text = this.editedSettings.RotationAngle.ToString();

         if (this.editedSettings.RotationMode == RotationMode.RotateAll)
         {
            this.rotateAllPagesRadioButton.Checked = true;
         }
         else if (this.editedSettings.RotationMode == RotationMode.RotatePortrait)
         {
            this.rotatePortraitRadioButton.Checked = true;
         }
         else if (this.editedSettings.RotationMode == RotationMode.RotateLandscape)
         {
            this.rotateLandscapeRadioButton.Checked = true;
         }

         this.conditionTextBox.Text = this.editedSettings.RotationCondition;
      }

      /// <summary>
      /// Loads fields onto editsettings.
      /// </summary>
      public override void FlushData()
      {
         base.FlushData();

         int rotationAngle;
         if (Int32.TryParse(this.rotationAngleComboBox.Text, out rotationAngle))
         {
            this.editedSettings.RotationAngle = rotationAngle;
         }

         this.editedSettings.RotationMode = RotationMode.RotateAll;
         if (this.rotatePortraitRadioButton.Checked)
         {
            this.editedSettings.RotationMode = RotationMode.RotatePortrait;
         }
         else if (this.rotateLandscapeRadioButton.Checked)
         {
            this.editedSettings.RotationMode = RotationMode.RotateLandscape;
         }
         else
         {
            this.editedSettings.RotationMode = RotationMode.RotateAll;
         }

         this.editedSettings.RotationCondition = this.conditionTextBox.Text;
      }
   }
}
