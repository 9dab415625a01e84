/*
 * A settings page that lists the zone fields of the edited settings and shows the selected field
 * read-only in a property grid. Fields are changed only in a separate config form opened by the
 * Edit button. That form opens as a host tab when the UI supports tabs, or as a modal dialog
 * otherwise. When the form closes with OK, its settings are copied back into the page's edited
 * settings, which are then flushed and the list is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using O2S.Components.PDFView4NET;
using O2S.Components.PDF4NET;
using QWhale.Editor;
using ScanToPDF;
using ScanToPDF.UI;
using Vallator;
using Vallator.Core.Localisation;

namespace ScanToPDF.Plugin.DataGatherer
{
	public class DataGathererSettingsPage : PluginPropertyPageBase<DataGathererSettings,PlugInMain>
	{
        /// <summary>
        /// Static and shared by every instance. It is set only when localised resources load with a
        /// non-null localiser.
        /// </summary>
        public static IScanToPDF ScanToPDFInstance;
        private DataGathererConfigForm configForm;
        /// <summary>
        /// The key used to look up, select and add the config form's tab in the host UI.
        /// </summary>
        private const string STR_ConfigForm = "_DataGathererConfig";
        /// <summary>
        /// The provider and the field it was added to are kept together because removal needs the
        /// same instance that received the attribute.
        /// </summary>
        private TypeDescriptionProvider readOnlyProvider;
        private ZoneField readOnlyField;

		#region Changes to design in this section may cause errors
        private IContainer components;
        private ListBox zonesListBox;
        private PropertyGrid zonePropertyGrid;
		private System.Windows.Forms.Button cmdEdit;
		#endregion

		#region Constructors, destructors

		public DataGathererSettingsPage( PlugInMain plugInMain ): base( 
			plugInMain )
		{
			//
			// Required by the Windows Form Designer
			//
			try
			{
				InitializeComponent();
			}
			catch
			{
			}
		}
		#endregion

        #region Overriden functions

        public override void LoadLanguageDependentResources(ILocaliser localiser)
        {
            base.LoadLanguageDependentResources(localiser);

            if (localiser != null)
            {
                cmdEdit.Text = localiser.ResourceString("Standard.CmdEditText");
                ScanToPDFInstance = plugInMain.ScanToPDFInstance;
                GlobalizedPropertyDescriptor.Localiser = localiser;
                // Resetting the grid makes it rebuild its descriptors with the new localiser.
                SetPropertyGrid(zonesListBox.SelectedItem as ZoneField);
            }
        }
		#endregion

		#region Public Methods

		public override void LoadData()
		{
			base.LoadData();
            zonesListBox.DisplayMember = "Name";
            zonesListBox.Items.Clear();

            foreach (ZoneField fld in editedSettings.ZoneFieldList)
            {
                zonesListBox.Items.Add(fld);
            }

            if (zonesListBox.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which fills the grid. An empty
                // list raises no such event, so the grid is cleared explicitly below.
                zonesListBox.SelectedIndex = 0;
            }
            else
            {
                SetPropertyGrid(null);
            }
           
		}

        /// <summary>
        /// Marks fld read-only for the grid by adding a ReadOnlyAttribute through TypeDescriptor
        /// for that instance only. The previous field's provider is removed first, so at most one
        /// field carries the attribute at a time. Passing null just clears the grid.
        /// </summary>
        private void SetPropertyGrid(ZoneField fld)
        {
            if (readOnlyProvider != null)
            {
                TypeDescriptor.RemoveProvider(readOnlyProvider, readOnlyField);
                readOnlyProvider = null;
                readOnlyField = null;
            }
            if (fld != null)
            {
                readOnlyProvider = TypeDescriptor.AddAttributes(fld, new ReadOnlyAttribute(true));
                readOnlyField = fld;
            }
            try
            {
                zonePropertyGrid.SelectedObject = fld;
            }
            catch
            {
            }
        } 

		#endregion

		#region Private Methods

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
            this.zonesListBox = new System.Windows.Forms.ListBox();
            this.zonePropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.cmdEdit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // zonesListBox
            // 
            this.zonesListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.zonesListBox.FormattingEnabled = true;
            this.zonesListBox.Location = new System.Drawing.Point(0, 1);
            this.zonesListBox.Name = "zonesListBox";
            this.zonesListBox.Size = new System.Drawing.Size(600, 160);
            this.zonesListBox.TabIndex = 0;
            this.zonesListBox.SelectedIndexChanged += new System.EventHandler(this.zonesListBox_SelectedIndexChanged);
            // 
            // zonePropertyGrid
            // 
            this.zonePropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.zonePropertyGrid.Location = new System.Drawing.Point(0, 167);
            this.zonePropertyGrid.Name = "zonePropertyGrid";
            this.zonePropertyGrid.Size = new System.Drawing.Size(600, 395);
            this.zonePropertyGrid.TabIndex = 1;
            // 
            // cmdEdit
            // 
            this.cmdEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdEdit.Location = new System.Drawing.Point(458, 568);
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.Size = new System.Drawing.Size(137, 23);
            this.cmdEdit.TabIndex = 2;
            this.cmdEdit.UseVisualStyleBackColor = true;
            this.cmdEdit.Click += new System.EventHandler(this.cmdEdit_Click);
            // 
            // DataGathererSettingsPage
            // 
            this.Controls.Add(this.cmdEdit);
            this.Controls.Add(this.zonePropertyGrid);
            this.Controls.Add(this.zonesListBox);
            this.Name = "DataGathererSettingsPage";
            this.Size = new System.Drawing.Size(600, 600);
            this.ResumeLayout(false);
		}
		#endregion

        private void zonesListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetPropertyGrid(zonesListBox.SelectedItem as ZoneField);
        }

        private void cmdEdit_Click(object sender, EventArgs e)
        {
            ShowConfigForm(sender, e);
        }

        private void ShowConfigForm(object sender, System.EventArgs e)
        {
            IScanToPDFUI ui = plugInMain.ScanToPDFInstance.ScanToPDFUI;
            if (ui.SupportsTabbedUI)
            {
                try
                {
                    // An existing tab is brought forward instead of opening a second form.
                    if (ui.ContainsTab(STR_ConfigForm))
                    {
                        ui.SelectTab(STR_ConfigForm);
                    }
                    else
                    {
                        CreateConfigForm(true);
                    }
                }
                catch (Exception err)
                {
                    if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceError)
                    {
                        plugInMain.ScanToPDFInstance.WriteLine(string.Format("Exception constructing UI ConfigForm {0}", err.Message));
                    }
                }
            }
            else
            {
                try
                {
                    if (CreateConfigForm(false))
                    {
                        // ShowDialog blocks until the form closes, so the FormClosed handler has
                        // already run before the dispose below.
                        configForm.Size = new System.Drawing.Size(1000, 800);
                        configForm.ShowDialog(this);
                        configForm.Dispose();
                        configForm = null;
                    }
                }
                catch (Exception err)
                {
                    if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceError)
                    {
                        plugInMain.ScanToPDFInstance.WriteLine(string.Format("Exception constructing UI ConfigForm {0}", err.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Reports success to ShowConfigForm, which shows and disposes the dialog only when this
        /// returns true.
        /// </summary>
        private bool CreateConfigForm(bool tabs)
        {
            configForm = new DataGathererConfigForm(plugInMain, editedSettings, tabs);
            if (configForm != null)
            {
                if (tabs)
                {
                    // Profile changes stay locked while the tab is open and are unlocked in the
                    // FormClosed handler.
                    plugInMain.ScanToPDFInstance.LockProfileChange();
                    plugInMain.ScanToPDFInstance.ScanToPDFUI.AddTab(STR_ConfigForm, configForm, true);
                }

                // The handler reads the configForm field, so it must run before that field is
                // cleared. In tab mode it disposes the form itself; in dialog mode ShowConfigForm
                // does that.
                configForm.FormClosed += (sender, e) =>
                {
                    if (configForm.DialogResult == DialogResult.OK)
                    {
                        configForm.EditedSettings.CopyTo(editedSettings);
                        FlushData();
                        // LoadData rebuilds the list from the updated settings and selects the
                        // first field again.
                        LoadData();
                        SetPropertyGrid(zonesListBox.SelectedItem as ZoneField);
                    }

                    if (tabs)
                    {
                        plugInMain.ScanToPDFInstance.UnlockProfileChange();
                        configForm.Dispose();
                        configForm = null;
                    }
                };
              return true;
            }
            return false;
        }
		#endregion
	}
}
