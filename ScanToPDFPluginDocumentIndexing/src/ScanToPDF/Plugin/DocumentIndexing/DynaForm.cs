/*
 * Holds a docked two-column table, each column half the width, for entering index fields, and
 * reports the table's row count as the number of fields.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.DocumentIndexing {
  public class DynaForm : UserControl {

    // Properties
    public string Caption { get; set; }

    /// <summary>
    /// Reads RowCount, so it is 3 after construction until the table's rows change.
    /// </summary>
    public int FieldCount {
      get { return this.fieldTableLayoutPanel.RowCount; }
    }
    #region Constructor
    public DynaForm() {
      InitializeComponent();
    }
    #endregion Constructor
    #region Windows Form Designer generated code

    private IContainer components = null;
    internal TableLayoutPanel fieldTableLayoutPanel;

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
      this.fieldTableLayoutPanel = new TableLayoutPanel();
      this.SuspendLayout();
      // 
      // fieldTableLayoutPanel
      // 
      this.fieldTableLayoutPanel.ColumnCount = 2;
      this.fieldTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
      this.fieldTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
      this.fieldTableLayoutPanel.Dock = DockStyle.Fill;
      this.fieldTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
      this.fieldTableLayoutPanel.Name = "fieldTableLayoutPanel";
      this.fieldTableLayoutPanel.RowCount = 3;
      this.fieldTableLayoutPanel.RowStyles.Add(new RowStyle());
      this.fieldTableLayoutPanel.RowStyles.Add(new RowStyle());
      this.fieldTableLayoutPanel.RowStyles.Add(new RowStyle());
      this.fieldTableLayoutPanel.Size = new System.Drawing.Size(150, 150);
      this.fieldTableLayoutPanel.TabIndex = 0;
      // 
      // DynaForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.fieldTableLayoutPanel);
      this.Name = "DynaForm";
      this.ResumeLayout(false);
    }
    #endregion
  }
}
