/*
 * Lets the user rename or copy an XML index definition file to a new name in the same folder. The
 * constructor stores the source path and the copy-or-move choice, builds the controls, then fills
 * their captions from the host's localiser. OK runs RenameAction, which checks the typed name and
 * does the file operation, then either closes or shows a localised error and keeps the dialog
 * open. Cancel closes the dialog through the form's CancelButton.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Vallator.Core.Localisation;
using ScanToPDF;

namespace ScanToPDF.Plugin.DocumentIndexing {
  public class DocumentIndexingRename : Form, ILocalisable {
    private PlugInMain plugInMain;
    private string SourceFilePath;
    /// <summary>
    /// True copies the file and keeps the source; false moves it. It also picks the window caption.
    /// </summary>
    private bool CopyFlag;
    private System.ComponentModel.IContainer components;

    private TextBox txtFileName;
    private TextBox txtNewFileName;
    private Label fileNameLabel;
    private Label newFileNameLabel;
    private Button cmdOK;
    private Button cmdCancel;
    /// <summary>
    /// Folder of SourceFilePath; any exception from Path.GetDirectoryName gives an empty string
    /// instead.
    /// </summary>
    private string SourceFolder {
      get {
        string folderPath = string.Empty;
        try {
          folderPath = Path.GetDirectoryName(SourceFilePath);
        } catch { }
        return folderPath;
      }
    }

    #region Constructor

    public DocumentIndexingRename(PlugInMain plugInMain, string sourceFilePath, bool copyFlag) {
      this.plugInMain = plugInMain;
      // Set before localising, because LoadLanguageDependentResources picks the caption from
      // CopyFlag.
      this.CopyFlag = copyFlag;
      InitializeComponent();
      LoadLanguageDependentResources(this.plugInMain.ScanToPDFInstance.Localiser);
      txtFileName.Text = Path.GetFileName(sourceFilePath);
      this.SourceFilePath = sourceFilePath;
    }


    #endregion Constructor

    #region ILocalisable

    public void LoadLanguageDependentResources(ILocaliser localiser) {
      if (localiser != null) {
        cmdOK.Text = localiser.ResourceString("Standard.CmdOKText");
        cmdCancel.Text = localiser.ResourceString("Standard.CmdCancelText");
        this.Text  = this.CopyFlag ? localiser.ResourceString("DocumentIndexing.SettingsCopy.Caption") : localiser.ResourceString("DocumentIndexing.Settings.Caption");
        fileNameLabel.Text = localiser.ResourceString("DocumentIndexing.FileName.Text");
        newFileNameLabel.Text = localiser.ResourceString("DocumentIndexing.NewFileName.Text");
      }
    }

    #endregion ILocalisable

    #region Rename

    private void RenameAction(object sender, EventArgs e) {
      string newFileName = this.txtNewFileName.Text.Trim();
      string msg = null;
      if (!string.IsNullOrEmpty(newFileName)) {
        // A name with no extension gets .xml, so "index" becomes "index.xml". "index.txt" or "a.b"
        // keep their own extension and fail the check below.
        string extension = Path.GetExtension(newFileName);
        string fileName  = Path.GetFileNameWithoutExtension(newFileName);
        if (string.IsNullOrEmpty(extension)) {
          extension = ".xml";
        }
        // The comparison is case-sensitive, so "index.XML" is rejected with the wrong-extension
        // message.
        if (string.Compare(extension, ".xml") == 0) {
          string destFileName = Path.Combine(this.SourceFolder, fileName + extension);
          // If the source file is missing, no message is set and the dialog still closes; if Copy
          // or Move throws, its message is shown and the dialog stays open.
          if (File.Exists(this.SourceFilePath)) {
            try {
              if (this.CopyFlag) {
                File.Copy(this.SourceFilePath, destFileName);
              } else {
                File.Move(this.SourceFilePath, destFileName);
              }
            } catch (Exception ex) {
              msg = ex.Message;
            }
          }
        } else {
          msg = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("DocumentIndexing.Error.WrongExtension", new object[] { ".xml" });
        }
      } else {
        msg = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("DocumentIndexing.Error.NoFilename");
      }
      // Only an empty msg closes the dialog; otherwise focus returns to the new-name box so the
      // user can correct it.
      if (string.IsNullOrEmpty(msg)) {
        this.Close();
      } else {
        this.plugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Ok, msg, null);
        this.txtNewFileName.Focus();
      }
    }
    #endregion Rename

    #region Windows Form Designer generated code

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.txtFileName = new TextBox();
      this.txtNewFileName = new TextBox();
      this.fileNameLabel = new Label();
      this.newFileNameLabel = new Label();
      this.cmdOK = new Button();
      this.cmdCancel = new Button();
      this.SuspendLayout();
      // 
      // txtFileName
      // 
      this.txtFileName.BackColor = System.Drawing.SystemColors.MenuBar;
      this.txtFileName.Location = new System.Drawing.Point(110, 12);
      this.txtFileName.Name = "txtFileName";
      this.txtFileName.ReadOnly = true;
      this.txtFileName.Size = new System.Drawing.Size(157, 20);
      this.txtFileName.TabIndex = 11;
      // 
      // txtNewFileName
      // 
      this.txtNewFileName.Location = new System.Drawing.Point(110, 48);
      this.txtNewFileName.Name = "txtNewFileName";
      this.txtNewFileName.Size = new System.Drawing.Size(157, 20);
      this.txtNewFileName.TabIndex = 1;
      // 
      // fileNameLabel
      // 
      this.fileNameLabel.Location = new System.Drawing.Point(-1, 13);
      this.fileNameLabel.Name = "fileNameLabel";
      this.fileNameLabel.Size = new System.Drawing.Size(98, 19);
      this.fileNameLabel.TabIndex = 77;
      this.fileNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // newFileNameLabel
      // 
      this.newFileNameLabel.Location = new System.Drawing.Point(-4, 51);
      this.newFileNameLabel.Name = "newFileNameLabel";
      this.newFileNameLabel.Size = new System.Drawing.Size(108, 17);
      this.newFileNameLabel.TabIndex = 3;
      this.newFileNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cmdOK
      // 
      this.cmdOK.Location = new System.Drawing.Point(160, 77);
      this.cmdOK.Name = "cmdOK";
      this.cmdOK.Size = new System.Drawing.Size(49, 23);
      this.cmdOK.TabIndex = 2;
      this.cmdOK.Click += new EventHandler(this.RenameAction);
      // 
      // cmdCancel
      // 
      this.cmdCancel.DialogResult = DialogResult.Cancel;
      this.cmdCancel.Location = new System.Drawing.Point(215, 77);
      this.cmdCancel.Name = "cmdCancel";
      this.cmdCancel.Size = new System.Drawing.Size(52, 23);
      this.cmdCancel.TabIndex = 3;
      // 
      // DocumentIndexingRename
      // 
      this.AcceptButton = this.cmdOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cmdCancel;
      this.ClientSize = new System.Drawing.Size(292, 125);
      this.ControlBox = false;
      this.Controls.Add(this.cmdCancel);
      this.Controls.Add(this.cmdOK);
      this.Controls.Add(this.newFileNameLabel);
      this.Controls.Add(this.fileNameLabel);
      this.Controls.Add(this.txtNewFileName);
      this.Controls.Add(this.txtFileName);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(300, 141);
      this.Name = "DocumentIndexingRename";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
