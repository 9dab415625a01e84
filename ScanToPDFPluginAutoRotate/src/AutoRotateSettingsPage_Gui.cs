/*
 * Builds the page's controls: a two-tab control that fills the page. The main tab holds the angle
 * list and three orientation radio buttons, and the advanced tab holds the condition label and
 * text box. Captions are left empty here and are filled in from localised resources. The three
 * radio buttons share the main tab as parent, so checking one clears the others.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.AutoRotate
{
   partial class AutoRotateSettingsPage
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;
      /// <summary>
      /// DropDownList style means only 0, 90, 180 or 270 can be picked, so the text read back
      /// always parses as an integer.
      /// </summary>
      private ComboBox rotationAngleComboBox;
      private Label labelRotationAngle;
      private RadioButton rotatePortraitRadioButton;
      private RadioButton rotateAllPagesRadioButton;
      private RadioButton rotateLandscapeRadioButton;
      private TabControl settingsTabControl;
      private TabPage mainTabPage;
      private TabPage advancedTabPage;
      private Label rotationConditionLabel;
      private TextBox conditionTextBox;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose( bool disposing )
      {
         if( disposing && components != null )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.rotateLandscapeRadioButton = new System.Windows.Forms.RadioButton();
         this.rotatePortraitRadioButton = new System.Windows.Forms.RadioButton();
         this.rotateAllPagesRadioButton = new System.Windows.Forms.RadioButton();
         this.rotationAngleComboBox = new System.Windows.Forms.ComboBox();
         this.labelRotationAngle = new System.Windows.Forms.Label();
         this.settingsTabControl = new System.Windows.Forms.TabControl();
         this.mainTabPage = new System.Windows.Forms.TabPage();
         this.advancedTabPage = new System.Windows.Forms.TabPage();
         this.rotationConditionLabel = new System.Windows.Forms.Label();
         this.conditionTextBox = new System.Windows.Forms.TextBox();
         this.settingsTabControl.SuspendLayout();
         this.mainTabPage.SuspendLayout();
         this.advancedTabPage.SuspendLayout();
         this.SuspendLayout();
         // 
         // rotateLandscapeRadioButton
         // 
         this.rotateLandscapeRadioButton.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
         this.rotateLandscapeRadioButton.Location = new System.Drawing.Point(11, 101);
         this.rotateLandscapeRadioButton.Name = "rotateLandscapeRadioButton";
         this.rotateLandscapeRadioButton.Size = new System.Drawing.Size(612, 22);
         this.rotateLandscapeRadioButton.TabIndex = 39;
         this.rotateLandscapeRadioButton.TabStop = true;
         this.rotateLandscapeRadioButton.UseVisualStyleBackColor = true;
         // 
         // rotatePortraitRadioButton
         // 
         this.rotatePortraitRadioButton.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
         this.rotatePortraitRadioButton.Location = new System.Drawing.Point(11, 72);
         this.rotatePortraitRadioButton.Name = "rotatePortraitRadioButton";
         this.rotatePortraitRadioButton.Size = new System.Drawing.Size(612, 22);
         this.rotatePortraitRadioButton.TabIndex = 38;
         this.rotatePortraitRadioButton.TabStop = true;
         this.rotatePortraitRadioButton.UseVisualStyleBackColor = true;
         // 
         // rotateAllPagesRadioButton
         // 
         this.rotateAllPagesRadioButton.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
         this.rotateAllPagesRadioButton.Location = new System.Drawing.Point(11, 43);
         this.rotateAllPagesRadioButton.Name = "rotateAllPagesRadioButton";
         this.rotateAllPagesRadioButton.Size = new System.Drawing.Size(612, 22);
         this.rotateAllPagesRadioButton.TabIndex = 38;
         this.rotateAllPagesRadioButton.TabStop = true;
         this.rotateAllPagesRadioButton.UseVisualStyleBackColor = true;
         // 
         // rotationAngleComboBox
         // 
         this.rotationAngleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.rotationAngleComboBox.Items.AddRange(new object[] {
            "0",
            "90",
            "180",
            "270"});
         this.rotationAngleComboBox.Location = new System.Drawing.Point(123, 6);
         this.rotationAngleComboBox.MaxDropDownItems = 4;
         this.rotationAngleComboBox.Name = "rotationAngleComboBox";
         this.rotationAngleComboBox.Size = new System.Drawing.Size(144, 21);
         this.rotationAngleComboBox.TabIndex = 37;
         // 
         // labelRotationAngle
         // 
         this.labelRotationAngle.Location = new System.Drawing.Point(8, 8);
         this.labelRotationAngle.Name = "labelRotationAngle";
         this.labelRotationAngle.Size = new System.Drawing.Size(109, 21);
         this.labelRotationAngle.TabIndex = 36;
         // 
         // settingsTabControl
         // 
         this.settingsTabControl.Controls.Add(this.mainTabPage);
         this.settingsTabControl.Controls.Add(this.advancedTabPage);
         this.settingsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
         this.settingsTabControl.Location = new System.Drawing.Point(0, 0);
         this.settingsTabControl.Name = "settingsTabControl";
         this.settingsTabControl.SelectedIndex = 0;
         this.settingsTabControl.Size = new System.Drawing.Size(637, 293);
         this.settingsTabControl.TabIndex = 40;
         // 
         // mainTabPage
         // 
         this.mainTabPage.BackColor = System.Drawing.SystemColors.Control;
         this.mainTabPage.Controls.Add(this.rotationAngleComboBox);
         this.mainTabPage.Controls.Add(this.rotateLandscapeRadioButton);
         this.mainTabPage.Controls.Add(this.rotateAllPagesRadioButton);
         this.mainTabPage.Controls.Add(this.rotatePortraitRadioButton);
         this.mainTabPage.Controls.Add(this.labelRotationAngle);
         this.mainTabPage.Location = new System.Drawing.Point(4, 22);
         this.mainTabPage.Name = "mainTabPage";
         this.mainTabPage.Padding = new System.Windows.Forms.Padding(3);
         this.mainTabPage.Size = new System.Drawing.Size(629, 267);
         this.mainTabPage.TabIndex = 0;
         // 
         // advancedTabPage
         // 
         this.advancedTabPage.BackColor = System.Drawing.SystemColors.Control;
         this.advancedTabPage.Controls.Add(this.rotationConditionLabel);
         this.advancedTabPage.Controls.Add(this.conditionTextBox);
         this.advancedTabPage.Location = new System.Drawing.Point(4, 22);
         this.advancedTabPage.Name = "advancedTabPage";
         this.advancedTabPage.Padding = new System.Windows.Forms.Padding(3);
         this.advancedTabPage.Size = new System.Drawing.Size(629, 267);
         this.advancedTabPage.TabIndex = 1;
         // 
         // rotationConditionLabel
         // 
         this.rotationConditionLabel.Location = new System.Drawing.Point(7, 6);
         this.rotationConditionLabel.Name = "rotationConditionLabel";
         this.rotationConditionLabel.Size = new System.Drawing.Size(172, 23);
         this.rotationConditionLabel.TabIndex = 1;
         this.rotationConditionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // conditionTextBox
         // 
         this.conditionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.conditionTextBox.Location = new System.Drawing.Point(185, 7);
         this.conditionTextBox.Name = "conditionTextBox";
         this.conditionTextBox.Size = new System.Drawing.Size(438, 20);
         this.conditionTextBox.TabIndex = 0;
         // 
         // AutoRotateSettingsPage
         // 
         this.Controls.Add(this.settingsTabControl);
         this.Name = "AutoRotateSettingsPage";
         this.Size = new System.Drawing.Size(637, 293);
         this.settingsTabControl.ResumeLayout(false);
         this.mainTabPage.ResumeLayout(false);
         this.advancedTabPage.ResumeLayout(false);
         this.advancedTabPage.PerformLayout();
         this.ResumeLayout(false);
      }
      #endregion

   }
}
