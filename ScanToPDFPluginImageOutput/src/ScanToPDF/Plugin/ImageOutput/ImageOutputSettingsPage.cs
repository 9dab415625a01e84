/*
 * Property page for editing an ImageOutputSettings object: LoadData copies the edited settings
 * into checkboxes and expression boxes, and FlushData copies the control values back. The
 * constructor builds the controls, hands both expression boxes the host IScanToPDF instance and
 * wires two enabling rules. The secondary export checkbox enables the secondary name group, and
 * the produce-PDF checkbox enables the one-PDF-per-page checkbox. LoadLanguageDependentResources
 * fills the control captions from localised resource keys.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ScanToPDF.UI;
using ScanToPDFUI;
using ScanToPDFUI.WinForms.Controls;
using Vallator.Core.Localisation;

namespace ScanToPDF.Plugin.ImageOutput
{
	public class ImageOutputSettingsPage : PluginPropertyPageBase<ImageOutputSettings, PlugInMain>
	{
		private ScanToPDFUI.WinForms.Controls.ExpressionEditBox pageFileNamingConventionTextBox;
		private ScanToPDFUI.WinForms.Controls.ExpressionEditBox secondaryfileNameFormatTextBox;
		private System.Windows.Forms.Label labelFileNameFormat;
		private System.Windows.Forms.CheckBox secondaryAutoCreateFolderCheckBox;
		#region Constructor
		public ImageOutputSettingsPage(PlugInMain plugInMain):base(plugInMain) 
		{
			
            try
            {
			    InitializeComponent();
            }
            catch
            { throw; }
			// Must follow InitializeComponent, which creates both expression boxes; earlier, these
			// fields would still be null.
			IScanToPDF scanToPDF = plugInMain.ScanToPDFInstance;

			pageFileNamingConventionTextBox.Initialise(scanToPDF);
			secondaryfileNameFormatTextBox.Initialise(scanToPDF);
			


			secondaryImageExportCheckBox.CheckedChanged += new EventHandler(RefreshSecondaryFilenameGroupBox);
			// Only disables the per-page checkbox; its checked state is kept, and FlushData still
			// saves it while disabled.
			producePDFFileCheckBox.CheckedChanged += (sender, e) =>
			{
				produceOnePDFFilePerPageCheckBox.Enabled = producePDFFileCheckBox.Checked;
			};

        }
		#endregion

        #region PluginPropertyPageBase overrides
        public override void LoadLanguageDependentResources(ILocaliser localiser)
        {
			base.LoadLanguageDependentResources(localiser);
			// With a null localiser only the base runs, and these captions stay blank because the
			// designer code sets no text for them.
			if (localiser != null)
			{
				this.availableFormatsGroupBox.Text  = localiser.ResourceString("ImageOutput.AvailableFormats.Text");
				this.pdfCheckBox.Text               = localiser.ResourceString("ImageOutput.ImageFormat.PDF");
				this.tifCheckBox.Text               = localiser.ResourceString("ImageOutput.ImageFormat.Tif");
				this.jpgCheckBox.Text               = localiser.ResourceString("ImageOutput.ImageFormat.Jpg");
				this.pngCheckBox.Text               = localiser.ResourceString("ImageOutput.ImageFormat.Png");
				this.bmpCheckBox.Text               = localiser.ResourceString("ImageOutput.ImageFormat.Bmp");
				this.singleImageFormatGroupBox.Text = localiser.ResourceString("ImageOutput.SinglePageImageFormats.Text");
				this.singleImageFormatConventionLabel.Text = localiser.ResourceString("ImageOutput.SingleImageFormatConvention.Text");
				this.applyOnlyToSubsequentPagesCheckBox.Text = localiser.ResourceString("ImageOutput.ApplyOnlyToSubsequentPages.Text");
				this.applyOnlyIfFileAlreadyExistsCheckBox.Text  = localiser.ResourceString("ImageOutput.ApplyOnlyIfFileAlreadyExists.Text");
				this.producePDFFileCheckBox.Text = localiser.ResourceString("ImageOutput.ProducePDFFile.Text");
				this.retainSourceFileCheckBox.Text = localiser.ResourceString("ImageOutput.RetainSourceFile.Text");
				this.produceOnePDFFilePerPageCheckBox.Text = localiser.ResourceString("ImageOutput.ProduceOnePDFFilePerPage.Text");
				this.secondaryImageExportCheckBox.Text = localiser.ResourceString("ImageOutput.SecondaryImageExport.Text");
				this.pdfImageOutputGroupBox.Text = localiser.ResourceString("ImageOutput.PDFImageOutputs.Text");
				labelFileNameFormat.Text = localiser.ResourceString("ImageOutput.FileNameFormat.Text");
				secondaryAutoCreateFolderCheckBox.Text = localiser.ResourceString("Standard.AutoCreateFolderText");
			} 
		}

		/// <summary>
		/// A format checkbox is ticked when its flag bit is set; for example, a value of PDF | Png
		/// ticks only pdfCheckBox and pngCheckBox.
		/// </summary>
		public override void LoadData()
		{
			base.LoadData();

			this.pdfCheckBox.Checked = (base.editedSettings.AvailableFormats & OutputFormat.PDF)!= 0;
			this.tifCheckBox.Checked = (base.editedSettings.AvailableFormats & OutputFormat.Tif) != 0;
			this.jpgCheckBox.Checked = (base.editedSettings.AvailableFormats & OutputFormat.Jpg) != 0;
			this.pngCheckBox.Checked = (base.editedSettings.AvailableFormats & OutputFormat.Png) != 0;
			this.bmpCheckBox.Checked = (base.editedSettings.AvailableFormats & OutputFormat.Bmp) != 0;

			this.pageFileNamingConventionTextBox.Text = base.editedSettings.PageFileNameSyntax;
			this.applyOnlyIfFileAlreadyExistsCheckBox.Checked = (base.editedSettings.ApplyOnlyIfFileAlreadyExists);
			this.applyOnlyToSubsequentPagesCheckBox.Checked = (base.editedSettings.ApplyOnlyToSubsequentPages);
			this.producePDFFileCheckBox.Checked = base.editedSettings.ProducePDFFile;
			this.retainSourceFileCheckBox.Checked = base.editedSettings.RetainSourceFile;
			this.produceOnePDFFilePerPageCheckBox.Checked = base.editedSettings.ProduceOnePDFFilePerPage;
			// Setting Checked raises CheckedChanged only when the value changes, so the enabling
			// rule is applied directly instead of relying on the handler.
			this.produceOnePDFFilePerPageCheckBox.Enabled = producePDFFileCheckBox.Checked;
			this.secondaryImageExportCheckBox.Checked = base.editedSettings.SecondaryImageExportEnabled;
			this.secondaryAutoCreateFolderCheckBox.Checked = base.editedSettings.AutoCreateFolder;
			this.secondaryfileNameFormatTextBox.Text = base.editedSettings.SecondaryFileNameFormat;
			// Called directly for the same reason: if the checkbox already held the loaded value,
			// no event fired.
			RefreshSecondaryFilenameGroupBox(this, null);
		}

		public override void FlushData()
		{
			base.FlushData();

 			// Cleared first so that unchecking a box removes its flag; with none ticked the stored
 			// value is 0, and any extra bits read from XML are dropped.
 			base.editedSettings.AvailableFormats  = (OutputFormat)0;

			if (pdfCheckBox.Checked)
			{
				base.editedSettings.AvailableFormats |= OutputFormat.PDF;
			}
            
			if (tifCheckBox.Checked)
			{
				base.editedSettings.AvailableFormats |= OutputFormat.Tif;
			}
            
			if (jpgCheckBox.Checked)
			{
				base.editedSettings.AvailableFormats |= OutputFormat.Jpg;
			}
            
			if (pngCheckBox.Checked)
			{
				base.editedSettings.AvailableFormats |= OutputFormat.Png;
			}
            
			if (bmpCheckBox.Checked)
			{
				base.editedSettings.AvailableFormats |= OutputFormat.Bmp;
			}
            
			base.editedSettings.PageFileNameSyntax = this.pageFileNamingConventionTextBox.Text;
			base.editedSettings.ApplyOnlyIfFileAlreadyExists = applyOnlyIfFileAlreadyExistsCheckBox.Checked;
			base.editedSettings.ApplyOnlyToSubsequentPages = applyOnlyToSubsequentPagesCheckBox.Checked;

			base.editedSettings.ProducePDFFile = this.producePDFFileCheckBox.Checked;
			base.editedSettings.RetainSourceFile = this.retainSourceFileCheckBox.Checked;
			base.editedSettings.ProduceOnePDFFilePerPage = this.produceOnePDFFilePerPageCheckBox.Checked;
			// Secondary values are saved even while their group is disabled, so turning export off
			// keeps the name format and folder option.
			base.editedSettings.SecondaryImageExportEnabled = this.secondaryImageExportCheckBox.Checked;
			base.editedSettings.SecondaryFileNameFormat = this.secondaryfileNameFormatTextBox.Text;
			base.editedSettings.AutoCreateFolder = this.secondaryAutoCreateFolderCheckBox.Checked;
        }
		#endregion
		#region Event handlers
		/// <summary>
		/// Shared by the checkbox event and LoadData; disabling the group also disables the name
		/// format box, label and auto-create checkbox inside it.
		/// </summary>
		private void RefreshSecondaryFilenameGroupBox(object sender, EventArgs e)
		{
			pdfImageOutputGroupBox.Enabled = secondaryImageExportCheckBox.Checked;
		}
		#endregion
		#region Disposal
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The two expression boxes were constructed with this container, and it is disposed
			// before the base disposal.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Designer
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox pdfCheckBox;
		private System.Windows.Forms.CheckBox tifCheckBox;
		private System.Windows.Forms.CheckBox jpgCheckBox;
		private System.Windows.Forms.CheckBox pngCheckBox;
		private System.Windows.Forms.CheckBox bmpCheckBox;
		private System.Windows.Forms.GroupBox availableFormatsGroupBox;
		private System.Windows.Forms.GroupBox singleImageFormatGroupBox;
		private System.Windows.Forms.Label singleImageFormatConventionLabel;
		private System.Windows.Forms.GroupBox pdfImageOutputGroupBox;
		private System.Windows.Forms.CheckBox applyOnlyToSubsequentPagesCheckBox;
		private System.Windows.Forms.CheckBox applyOnlyIfFileAlreadyExistsCheckBox;
		private System.Windows.Forms.CheckBox producePDFFileCheckBox;
		private System.Windows.Forms.CheckBox secondaryImageExportCheckBox;
		private System.Windows.Forms.CheckBox produceOnePDFFilePerPageCheckBox;
		private System.Windows.Forms.CheckBox retainSourceFileCheckBox;

		/// <summary>
		/// Lays out the page. The format checkboxes sit in one group. The naming box, the two
		/// apply-only checkboxes and retainSourceFileCheckBox sit in a second. The secondary name
		/// box, its label and the auto-create checkbox sit in the group that secondary export
		/// toggles. The PDF and export checkboxes sit on the page itself. Layout stays suspended
		/// while controls are added and resumes at the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.labelFileNameFormat = new System.Windows.Forms.Label();
			this.secondaryAutoCreateFolderCheckBox = new System.Windows.Forms.CheckBox();
			this.pdfCheckBox = new System.Windows.Forms.CheckBox();
			this.tifCheckBox = new System.Windows.Forms.CheckBox();
			this.jpgCheckBox = new System.Windows.Forms.CheckBox();
			this.pngCheckBox = new System.Windows.Forms.CheckBox();
			this.bmpCheckBox = new System.Windows.Forms.CheckBox();
			this.availableFormatsGroupBox = new System.Windows.Forms.GroupBox();
			this.singleImageFormatGroupBox = new System.Windows.Forms.GroupBox();
			this.applyOnlyToSubsequentPagesCheckBox = new System.Windows.Forms.CheckBox();
			this.applyOnlyIfFileAlreadyExistsCheckBox = new System.Windows.Forms.CheckBox();
			this.pageFileNamingConventionTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox(this.components);
			this.singleImageFormatConventionLabel = new System.Windows.Forms.Label();
			this.pdfImageOutputGroupBox = new System.Windows.Forms.GroupBox();
			this.secondaryfileNameFormatTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox(this.components);
			this.producePDFFileCheckBox = new System.Windows.Forms.CheckBox();
			this.secondaryImageExportCheckBox = new System.Windows.Forms.CheckBox();
			this.produceOnePDFFilePerPageCheckBox = new System.Windows.Forms.CheckBox();
			this.retainSourceFileCheckBox = new System.Windows.Forms.CheckBox();
			this.availableFormatsGroupBox.SuspendLayout();
			this.singleImageFormatGroupBox.SuspendLayout();
			this.pdfImageOutputGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelFileNameFormat
			// 
			this.labelFileNameFormat.Location = new System.Drawing.Point(6, 20);
			this.labelFileNameFormat.Name = "labelFileNameFormat";
			this.labelFileNameFormat.Size = new System.Drawing.Size(128, 20);
			this.labelFileNameFormat.TabIndex = 25;
			this.labelFileNameFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// secondaryAutoCreateFolderCheckBox
			// 
			this.secondaryAutoCreateFolderCheckBox.Location = new System.Drawing.Point(144, 56);
			this.secondaryAutoCreateFolderCheckBox.Name = "secondaryAutoCreateFolderCheckBox";
			this.secondaryAutoCreateFolderCheckBox.Size = new System.Drawing.Size(352, 28);
			this.secondaryAutoCreateFolderCheckBox.TabIndex = 12;
			// 
			// pdfCheckBox
			// 
			this.pdfCheckBox.AutoSize = true;
			this.pdfCheckBox.Location = new System.Drawing.Point(6, 19);
			this.pdfCheckBox.Name = "pdfCheckBox";
			this.pdfCheckBox.Size = new System.Drawing.Size(28, 27);
			this.pdfCheckBox.TabIndex = 0;
			this.pdfCheckBox.UseVisualStyleBackColor = true;
			// 
			// tifCheckBox
			// 
			this.tifCheckBox.AutoSize = true;
			this.tifCheckBox.Location = new System.Drawing.Point(6, 42);
			this.tifCheckBox.Name = "tifCheckBox";
			this.tifCheckBox.Size = new System.Drawing.Size(28, 27);
			this.tifCheckBox.TabIndex = 1;
			this.tifCheckBox.UseVisualStyleBackColor = true;
			// 
			// jpgCheckBox
			// 
			this.jpgCheckBox.AutoSize = true;
			this.jpgCheckBox.Location = new System.Drawing.Point(6, 65);
			this.jpgCheckBox.Name = "jpgCheckBox";
			this.jpgCheckBox.Size = new System.Drawing.Size(28, 27);
			this.jpgCheckBox.TabIndex = 2;
			this.jpgCheckBox.UseVisualStyleBackColor = true;
			// 
			// pngCheckBox
			// 
			this.pngCheckBox.AutoSize = true;
			this.pngCheckBox.Location = new System.Drawing.Point(6, 88);
			this.pngCheckBox.Name = "pngCheckBox";
			this.pngCheckBox.Size = new System.Drawing.Size(28, 27);
			this.pngCheckBox.TabIndex = 3;
			this.pngCheckBox.UseVisualStyleBackColor = true;
			// 
			// bmpCheckBox
			// 
			this.bmpCheckBox.AutoSize = true;
			this.bmpCheckBox.Location = new System.Drawing.Point(6, 111);
			this.bmpCheckBox.Name = "bmpCheckBox";
			this.bmpCheckBox.Size = new System.Drawing.Size(28, 27);
			this.bmpCheckBox.TabIndex = 4;
			this.bmpCheckBox.UseVisualStyleBackColor = true;
			// 
			// availableFormatsGroupBox
			// 
			this.availableFormatsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.availableFormatsGroupBox.Controls.Add(this.pdfCheckBox);
			this.availableFormatsGroupBox.Controls.Add(this.bmpCheckBox);
			this.availableFormatsGroupBox.Controls.Add(this.tifCheckBox);
			this.availableFormatsGroupBox.Controls.Add(this.pngCheckBox);
			this.availableFormatsGroupBox.Controls.Add(this.jpgCheckBox);
			this.availableFormatsGroupBox.Location = new System.Drawing.Point(3, 3);
			this.availableFormatsGroupBox.Name = "availableFormatsGroupBox";
			this.availableFormatsGroupBox.Size = new System.Drawing.Size(713, 144);
			this.availableFormatsGroupBox.TabIndex = 27;
			this.availableFormatsGroupBox.TabStop = false;
			// 
			// singleImageFormatGroupBox
			// 
			this.singleImageFormatGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.singleImageFormatGroupBox.Controls.Add(this.applyOnlyToSubsequentPagesCheckBox);
			this.singleImageFormatGroupBox.Controls.Add(this.applyOnlyIfFileAlreadyExistsCheckBox);
			this.singleImageFormatGroupBox.Controls.Add(this.retainSourceFileCheckBox);
			this.singleImageFormatGroupBox.Controls.Add(this.pageFileNamingConventionTextBox);
			this.singleImageFormatGroupBox.Controls.Add(this.singleImageFormatConventionLabel);
			this.singleImageFormatGroupBox.Location = new System.Drawing.Point(3, 145);
			this.singleImageFormatGroupBox.Name = "singleImageFormatGroupBox";
			this.singleImageFormatGroupBox.Size = new System.Drawing.Size(713, 174);
			this.singleImageFormatGroupBox.TabIndex = 28;
			this.singleImageFormatGroupBox.TabStop = false;
			// 
			// applyOnlyToSubsequentPagesCheckBox
			// 
			this.applyOnlyToSubsequentPagesCheckBox.Location = new System.Drawing.Point(238, 132);
			this.applyOnlyToSubsequentPagesCheckBox.Name = "applyOnlyToSubsequentPagesCheckBox";
			this.applyOnlyToSubsequentPagesCheckBox.Size = new System.Drawing.Size(254, 23);
			this.applyOnlyToSubsequentPagesCheckBox.TabIndex = 7;
			// 
			// applyOnlyIfFileAlreadyExistsCheckBox
			// 
			this.applyOnlyIfFileAlreadyExistsCheckBox.Location = new System.Drawing.Point(238, 103);
			this.applyOnlyIfFileAlreadyExistsCheckBox.Name = "applyOnlyIfFileAlreadyExistsCheckBox";
			this.applyOnlyIfFileAlreadyExistsCheckBox.Size = new System.Drawing.Size(254, 27);
			this.applyOnlyIfFileAlreadyExistsCheckBox.TabIndex = 6;
			// 
			// pageFileNamingConventionTextBox
			// 
			this.pageFileNamingConventionTextBox.AcceptReturns = false;
			this.pageFileNamingConventionTextBox.AcceptTabs = false;
			this.pageFileNamingConventionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pageFileNamingConventionTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.pageFileNamingConventionTextBox.BorderStyle = QWhale.Common.EditBorderStyle.Single;
			this.pageFileNamingConventionTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.pageFileNamingConventionTextBox.Font = new System.Drawing.Font("Courier New", 10F);
			this.pageFileNamingConventionTextBox.Location = new System.Drawing.Point(238, 66);
			this.pageFileNamingConventionTextBox.Name = "pageFileNamingConventionTextBox";
			this.pageFileNamingConventionTextBox.SearchGlobal = false;
			this.pageFileNamingConventionTextBox.SingleLineMode = true;
			this.pageFileNamingConventionTextBox.Size = new System.Drawing.Size(469, 20);
			this.pageFileNamingConventionTextBox.TabIndex = 5;
			this.pageFileNamingConventionTextBox.Text = "";
			// 
			// singleImageFormatConventionLabel
			// 
			this.singleImageFormatConventionLabel.Location = new System.Drawing.Point(9, 66);
			this.singleImageFormatConventionLabel.Name = "singleImageFormatConventionLabel";
			this.singleImageFormatConventionLabel.Size = new System.Drawing.Size(223, 20);
			this.singleImageFormatConventionLabel.TabIndex = 27;
			this.singleImageFormatConventionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pdfImageOutputGroupBox
			// 
			this.pdfImageOutputGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.pdfImageOutputGroupBox.Controls.Add(this.secondaryAutoCreateFolderCheckBox);
			this.pdfImageOutputGroupBox.Controls.Add(this.labelFileNameFormat);
			this.pdfImageOutputGroupBox.Controls.Add(this.secondaryfileNameFormatTextBox);
			this.pdfImageOutputGroupBox.Location = new System.Drawing.Point(0, 419);
			this.pdfImageOutputGroupBox.Name = "pdfImageOutputGroupBox";
			this.pdfImageOutputGroupBox.Size = new System.Drawing.Size(713, 90);
			this.pdfImageOutputGroupBox.TabIndex = 28;
			this.pdfImageOutputGroupBox.TabStop = false;
			// 
			// secondaryfileNameFormatTextBox
			// 
			this.secondaryfileNameFormatTextBox.AcceptReturns = false;
			this.secondaryfileNameFormatTextBox.AcceptTabs = false;
			this.secondaryfileNameFormatTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.secondaryfileNameFormatTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.secondaryfileNameFormatTextBox.BorderStyle = QWhale.Common.EditBorderStyle.Single;
			this.secondaryfileNameFormatTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.secondaryfileNameFormatTextBox.Font = new System.Drawing.Font("Courier New", 10F);
			this.secondaryfileNameFormatTextBox.Location = new System.Drawing.Point(142, 20);
			this.secondaryfileNameFormatTextBox.Name = "secondaryfileNameFormatTextBox";
			this.secondaryfileNameFormatTextBox.SearchGlobal = false;
			this.secondaryfileNameFormatTextBox.SingleLineMode = true;
			this.secondaryfileNameFormatTextBox.Size = new System.Drawing.Size(565, 20);
			this.secondaryfileNameFormatTextBox.TabIndex = 11;
			this.secondaryfileNameFormatTextBox.Text = "";
			// 
			// producePDFFileCheckBox
			// 
			this.producePDFFileCheckBox.Location = new System.Drawing.Point(3, 335);
			this.producePDFFileCheckBox.Name = "producePDFFileCheckBox";
			this.producePDFFileCheckBox.Size = new System.Drawing.Size(517, 24);
			this.producePDFFileCheckBox.TabIndex = 8;
			this.producePDFFileCheckBox.UseVisualStyleBackColor = true;
			// 
			// secondaryImageExportCheckBox
			// 
			this.secondaryImageExportCheckBox.Location = new System.Drawing.Point(3, 387);
			this.secondaryImageExportCheckBox.Name = "secondaryImageExportCheckBox";
			this.secondaryImageExportCheckBox.Size = new System.Drawing.Size(517, 24);
			this.secondaryImageExportCheckBox.TabIndex = 10;
			this.secondaryImageExportCheckBox.UseVisualStyleBackColor = true;
			// 
			// produceOnePDFFilePerPageCheckBox
			// 
			this.produceOnePDFFilePerPageCheckBox.Location = new System.Drawing.Point(3, 361);
			this.produceOnePDFFilePerPageCheckBox.Name = "produceOnePDFFilePerPageCheckBox";
			this.produceOnePDFFilePerPageCheckBox.Size = new System.Drawing.Size(517, 24);
			this.produceOnePDFFilePerPageCheckBox.TabIndex = 9;
			this.produceOnePDFFilePerPageCheckBox.UseVisualStyleBackColor = true;
			// 
			// retainSourceFileCheckBox
			// 
			this.retainSourceFileCheckBox.Location = new System.Drawing.Point(6, 30);
			this.retainSourceFileCheckBox.Name = "retainSourceFileCheckBox";
			this.retainSourceFileCheckBox.Size = new System.Drawing.Size(517, 24);
			this.retainSourceFileCheckBox.TabIndex = 8;
			this.retainSourceFileCheckBox.UseVisualStyleBackColor = true;
			// 
			// ImageOutputSettingsPage
			// 
			this.Controls.Add(this.secondaryImageExportCheckBox);
			this.Controls.Add(this.produceOnePDFFilePerPageCheckBox);
			this.Controls.Add(this.producePDFFileCheckBox);
			this.Controls.Add(this.pdfImageOutputGroupBox);
			this.Controls.Add(this.singleImageFormatGroupBox);
			this.Controls.Add(this.availableFormatsGroupBox);
			this.Name = "ImageOutputSettingsPage";
			this.Size = new System.Drawing.Size(719, 670);
			this.availableFormatsGroupBox.ResumeLayout(false);
			this.availableFormatsGroupBox.PerformLayout();
			this.singleImageFormatGroupBox.ResumeLayout(false);
			this.pdfImageOutputGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
