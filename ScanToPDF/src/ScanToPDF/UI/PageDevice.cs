/*
 * Options page that hosts the device settings control for the parent instance's capture device
 * settings. OnInit gives the control those settings and loads the current device descriptor.
 * OnApply flushes the control's edits and then switches the capture device if the user viewed a
 * different one. An override flag in UIState disables the control and can show a red comment. The
 * page reports itself as never disabled and not profile dependent.
 */
using System;
using System.Windows.Forms;
using Vallator.Gui;
using Vallator.Core.Localisation;

using ScanToPDF.Core;
using ScanToPDF.Plugin;

namespace ScanToPDF.UI
{
    /// <summary>
    /// Implement the capture device options UserControl as the "Device" page in the PropertySheetDialogue
    /// </summary>
    public partial class PageDevice : Vallator.Gui.OptionsDialog.PropertyPage, IScanToPDFPropertyPage, ILocalisable
    {
        public IScanToPDF ParentInstance { get; set; }
        /// <summary>
        /// This flag is passed to the device control in OnInit, and the constructor overwrites this
        /// default.
        /// </summary>
        private bool ShowSource = true;
        public PageDevice(IScanToPDF scanToPDFInstance, bool showSource) 
            {
            ParentInstance = scanToPDFInstance;
            ShowSource = showSource;
            InitializeComponent();
            }
        public string SettingsFolder { get { return String.Empty; } }
        public bool CanBeDisabled { get { return false; } }
        public bool IsDisabled { get { return false; } set { } }
        public bool CanBeDocumentProfileDependent { get { return false; } }
        public bool IsDocumentProfileDependent { get { return false; } }
        public EventHandler RepondToGlobalOptionCheckChange { get { return null; } }
        public bool ShouldFlush { get { return false; } }

        bool IScanToPDFPropertyPage.IsDisposed { get { return this.IsDisposed; } }
        public override void OnInit() 
            {
            SuspendLayout();
            // This runs before LoadData, so the control already holds the instance and capture
            // settings when the descriptor is loaded into it.
            deviceSettingsUserControl.Initialize(this.ParentInstance, this.DisplayName, true, ShowSource, ParentInstance.CoreSettings.CaptureDeviceSettings, null);
            LoadData();
            ResumeLayout();
            }

        public override void LoadLanguageDependentResources(ILocaliser localiser)
            {
            base.LoadLanguageDependentResources(localiser);
            if(localiser != null)
                {
                deviceSettingsUserControl.LoadLanguageDependentResources(localiser);
                }
            // The comment label shows only when the override is on and its text is non-empty; in
            // every other case it is hidden.
            if(ParentInstance.ScanToPDFUI.UIState.OverrideDeviceOptions == true && string.IsNullOrEmpty(ParentInstance.ScanToPDFUI.UIState.OverrideDeviceOptionsComment) == false)
                {
                settingsOverrideCommentLabel.Text = ParentInstance.ScanToPDFUI.UIState.OverrideDeviceOptionsComment;
                settingsOverrideCommentLabel.Visible = true;
                }
            else
                {
                settingsOverrideCommentLabel.Visible = false;                
                }
            }

        public override void OnSetActive()
            {
            this.ParentInstance.ScanToPDFUI.InitialiseHelpTopics(this);
            // This is checked again on each activation, so an override in UIState disables the
            // whole device control, and the label then shows only if a comment exists.
            if(this.ParentInstance.ScanToPDFUI.UIState.OverrideDeviceOptions == true)
                {
                deviceSettingsUserControl.Enabled = false;
                settingsOverrideCommentLabel.Visible = (string.IsNullOrEmpty(ParentInstance.ScanToPDFUI.UIState.OverrideDeviceOptionsComment) == false);
                }
            else
                {
                deviceSettingsUserControl.Enabled = true;  
                settingsOverrideCommentLabel.Visible = false;
                }
            }

        public override void OnApply() 
            {
            // The control's edits are flushed before any device switch. CompareTo returning
            // non-zero means the device viewed in the control differs from SelectedDevice, and
            // only then does SetCaptureDevice run.
            FlushData();
            if(deviceSettingsUserControl.CurrentViewedDevice.CompareTo(ParentInstance.SelectedDevice) != 0)
                {
                this.ParentInstance.SetCaptureDevice(deviceSettingsUserControl.CurrentViewedDevice);
                }
            }

        public void LoadData()
            {
            deviceSettingsUserControl.LoadData(ParentInstance.CoreSettings.CaptureDeviceSettings.CaptureDeviceDescriptor);
            }

        public void FlushData() 
            {
            deviceSettingsUserControl.FlushData();
            }
        }
    }
