/*
 * Presents BookmarkSettings as a WinForms property page. The constructor builds the controls,
 * seeds two enum-to-caption dictionaries with every key and wires a colour picker to the colour
 * swatch label. LoadLanguageDependentResources fills in the captions and rebuilds both combo
 * boxes. LoadData copies editedSettings into the controls and FlushData copies the controls back,
 * so in between the swatch's BackColor and the combo boxes' SelectedValue act as the edited state.
 */
using JetBrains.Annotations;
using ScanToPDF.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Vallator.Core.Localisation;

using ScanToPDFUI.WinForms.Controls;

using QWhale.Common;

namespace ScanToPDF.Plugin.Bookmarks
{
    public class BookmarkSettingsPage : PluginPropertyPageBase<BookmarkSettings, PlugInMain>
    {
        #region Constructor
        public BookmarkSettingsPage(PlugInMain plugInMain)
            : base(plugInMain)
        {
            try
            {
                InitializeComponent();
            }
            catch { throw; }

            // Called after InitializeComponent, because the edit box only exists once the designer
            // code has created it.
            autoCreateTitleTextBox.Initialise(plugInMain.ScanToPDFInstance);
            // Keys are added with empty captions so each dictionary already holds every enum
            // value; LoadLanguageDependentResources later overwrites the captions through the
            // indexer without adding keys.
            SortModeDictionary = new Dictionary<BookmarkSortMode, string>();
            SortModeDictionary.Add(BookmarkSortMode.None, String.Empty);
            SortModeDictionary.Add(BookmarkSortMode.Caption, String.Empty);
            SortModeDictionary.Add(BookmarkSortMode.PathTitle, String.Empty);

            PDFBookmarkDisplayStyleDictionary = new Dictionary<O2S.Components.PDF4NET.PDFBookmarkDisplayStyle, string>();
            PDFBookmarkDisplayStyleDictionary.Add(O2S.Components.PDF4NET.PDFBookmarkDisplayStyle.Regular, String.Empty);
            PDFBookmarkDisplayStyleDictionary.Add(O2S.Components.PDF4NET.PDFBookmarkDisplayStyle.Bold, String.Empty);
            PDFBookmarkDisplayStyleDictionary.Add(O2S.Components.PDF4NET.PDFBookmarkDisplayStyle.Italic, String.Empty);

            // The swatch label doubles as the colour store: the dialog opens on its current
            // BackColor, and a cancelled dialog leaves that colour unchanged.
            colorEntryLabel.Click += delegate (object sender, EventArgs evArgs)
            {
                using (ColorDialog colorDialog = new ColorDialog())
                {
                    colorDialog.Color = colorEntryLabel.BackColor;
                    if (colorDialog.ShowDialog() != DialogResult.Cancel)
                    {
                        colorEntryLabel.BackColor = colorDialog.Color;
                    }
                }
            };
        }
        #endregion

        #region Load Language Dependent Resources
        public override void LoadLanguageDependentResources([NotNull] ILocaliser localiser)
        {
            base.LoadLanguageDependentResources(localiser);
            if (localiser != null)
            {
                colorLabel.Text = localiser.ResourceString("Bookmarks.DefaultColor.Text");
                bookmarkDisplayStyleLabel.Text = localiser.ResourceString("Bookmarks.DefaultPDFBookmarkDisplayStyle.Text");
                expandedCheckBox.Text = localiser.ResourceString("Bookmarks.DefaultExpandedState.Text");
                sortLabel.Text = localiser.ResourceString("Bookmarks.SortedBookmarks.Text");

                SortModeDictionary[BookmarkSortMode.None] = localiser.ResourceString("Bookmarks.BookmarkSortMode.None");
                SortModeDictionary[BookmarkSortMode.Caption] = localiser.ResourceString("Bookmarks.BookmarkSortMode.Caption");
                SortModeDictionary[BookmarkSortMode.PathTitle] = localiser.ResourceString("Bookmarks.BookmarkSortMode.PathTitle");
                // The current choice is read before the list is rebuilt and is passed back in with
                // the refreshed captions; with nothing selected yet, None is used.
                BookmarkSortMode stored = BookmarkSortMode.None;
                if (bookmarkSortModeComboBox.SelectedValue != null)
                {
                    stored = (BookmarkSortMode)bookmarkSortModeComboBox.SelectedValue;
                }
                WinformsHelper.LoadListControl(bookmarkSortModeComboBox, SortModeDictionary, stored);

                autoCreateBookmarkCheckBox.Text = localiser.ResourceString("Bookmarks.AutoCreateBookmarkWhenNoneExists.Text");
                autoCreateTitleLabel.Text = localiser.ResourceString("Bookmarks.AutoCreateBookmarkTitle.Text");

                PDFBookmarkDisplayStyleDictionary[O2S.Components.PDF4NET.PDFBookmarkDisplayStyle.Regular] = localiser.ResourceString("Bookmarks.PDFBookmarkDisplayStyle.Regular");
                PDFBookmarkDisplayStyleDictionary[O2S.Components.PDF4NET.PDFBookmarkDisplayStyle.Bold] = localiser.ResourceString("Bookmarks.PDFBookmarkDisplayStyle.Bold");
                PDFBookmarkDisplayStyleDictionary[O2S.Components.PDF4NET.PDFBookmarkDisplayStyle.Italic] = localiser.ResourceString("Bookmarks.PDFBookmarkDisplayStyle.Italic");
                // Follows the same pattern as the sort list, falling back to Regular when no style
                // is selected.
                O2S.Components.PDF4NET.PDFBookmarkDisplayStyle pdfBookmarkDisplayStyle_ = O2S.Components.PDF4NET.PDFBookmarkDisplayStyle.Regular;
                if (bookmarkDisplayStyleComboBox.SelectedValue != null) pdfBookmarkDisplayStyle_ = (O2S.Components.PDF4NET.PDFBookmarkDisplayStyle)bookmarkDisplayStyleComboBox.SelectedValue;
                WinformsHelper.LoadListControl(bookmarkDisplayStyleComboBox, PDFBookmarkDisplayStyleDictionary, pdfBookmarkDisplayStyle_);
            }
        }
        #endregion

        #region Load
        public override void LoadData()
        {
            base.LoadData();
            // The colour lives in the swatch label's BackColor until FlushData reads it back.
            colorEntryLabel.BackColor = editedSettings.DefaultColor;
            WinformsHelper.LoadListControl(bookmarkSortModeComboBox, SortModeDictionary, editedSettings.SortMode);
            WinformsHelper.LoadListControl(bookmarkDisplayStyleComboBox, PDFBookmarkDisplayStyleDictionary, editedSettings.DefaultBookmarkDisplayStyle);
            expandedCheckBox.Checked = editedSettings.DefaultExpandedState;
            autoCreateBookmarkCheckBox.Checked = editedSettings.AutoCreateBookmarkEnabled;
            autoCreateTitleTextBox.Text = editedSettings.AutoCreateBookmarkTitle;
        }
        #endregion

        #region Flush
        public override void FlushData()
        {
            base.FlushData();
            editedSettings.DefaultColor = colorEntryLabel.BackColor;
            // SelectedValue is unboxed straight to the enum types used as the dictionary keys.
            editedSettings.SortMode = (BookmarkSortMode)bookmarkSortModeComboBox.SelectedValue;
            editedSettings.DefaultBookmarkDisplayStyle = (O2S.Components.PDF4NET.PDFBookmarkDisplayStyle)bookmarkDisplayStyleComboBox.SelectedValue;
            editedSettings.DefaultExpandedState = expandedCheckBox.Checked;
            editedSettings.AutoCreateBookmarkEnabled = autoCreateBookmarkCheckBox.Checked;
            editedSettings.AutoCreateBookmarkTitle =  autoCreateTitleTextBox.Text;
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // The container holds the components registered with it, including the title edit box,
            // which was constructed with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.autoCreateBookmarkCheckBox = new System.Windows.Forms.CheckBox();
            this.expandedCheckBox = new System.Windows.Forms.CheckBox();
            this.bookmarkDisplayStyleComboBox = new System.Windows.Forms.ComboBox();
            this.colorEntryLabel = new System.Windows.Forms.Label();
            this.bookmarkDisplayStyleLabel = new System.Windows.Forms.Label();
            this.colorLabel = new System.Windows.Forms.Label();
            this.autoCreateTitleLabel = new System.Windows.Forms.Label();
            this.autoCreateTitleTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox(this.components);
            this.sortLabel = new System.Windows.Forms.Label();
            this.bookmarkSortModeComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // autoCreateBookmarkCheckBox
            this.autoCreateBookmarkCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.autoCreateBookmarkCheckBox.Location = new System.Drawing.Point(255, 255);
            this.autoCreateBookmarkCheckBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.autoCreateBookmarkCheckBox.Name = "autoCreateBookmarkCheckBox";
            this.autoCreateBookmarkCheckBox.Size = new System.Drawing.Size(414, 37);
            this.autoCreateBookmarkCheckBox.TabIndex = 5;
            this.autoCreateBookmarkCheckBox.UseVisualStyleBackColor = true;
            // expandedCheckBox
            this.expandedCheckBox.Location = new System.Drawing.Point(255, 129);
            this.expandedCheckBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.expandedCheckBox.Name = "expandedCheckBox";
            this.expandedCheckBox.Size = new System.Drawing.Size(414, 37);
            this.expandedCheckBox.TabIndex = 3;
            this.expandedCheckBox.UseVisualStyleBackColor = true;
            // bookmarkDisplayStyleComboBox
            this.bookmarkDisplayStyleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.bookmarkDisplayStyleComboBox.FormattingEnabled = true;
            this.bookmarkDisplayStyleComboBox.Location = new System.Drawing.Point(255, 75);
            this.bookmarkDisplayStyleComboBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.bookmarkDisplayStyleComboBox.Name = "bookmarkDisplayStyleComboBox";
            this.bookmarkDisplayStyleComboBox.Size = new System.Drawing.Size(436, 28);
            this.bookmarkDisplayStyleComboBox.TabIndex = 2;
            // colorEntryLabel
            this.colorEntryLabel.BackColor = System.Drawing.Color.Black;
            this.colorEntryLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.colorEntryLabel.Location = new System.Drawing.Point(255, 17);
            this.colorEntryLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.colorEntryLabel.Name = "colorEntryLabel";
            this.colorEntryLabel.Size = new System.Drawing.Size(54, 34);
            this.colorEntryLabel.TabIndex = 1;
            // bookmarkDisplayStyleLabel
            this.bookmarkDisplayStyleLabel.Location = new System.Drawing.Point(22, 75);
            this.bookmarkDisplayStyleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.bookmarkDisplayStyleLabel.Name = "bookmarkDisplayStyleLabel";
            this.bookmarkDisplayStyleLabel.Size = new System.Drawing.Size(222, 35);
            this.bookmarkDisplayStyleLabel.TabIndex = 4;
            this.bookmarkDisplayStyleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // colorLabel
            this.colorLabel.Location = new System.Drawing.Point(22, 17);
            this.colorLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.colorLabel.Name = "colorLabel";
            this.colorLabel.Size = new System.Drawing.Size(222, 35);
            this.colorLabel.TabIndex = 5;
            this.colorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // autoCreateTitleLabel
            this.autoCreateTitleLabel.Location = new System.Drawing.Point(22, 306);
            this.autoCreateTitleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.autoCreateTitleLabel.Name = "autoCreateTitleLabel";
            this.autoCreateTitleLabel.Size = new System.Drawing.Size(222, 35);
            this.autoCreateTitleLabel.TabIndex = 5;
            this.autoCreateTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // autoCreateTitleTextBox
            this.autoCreateTitleTextBox.AcceptReturns = false;
            this.autoCreateTitleTextBox.AcceptTabs = false;
            this.autoCreateTitleTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.autoCreateTitleTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.autoCreateTitleTextBox.BorderStyle = QWhale.Common.EditBorderStyle.Fixed3D;
            this.autoCreateTitleTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.autoCreateTitleTextBox.Font = new System.Drawing.Font("Courier New", 10F);
            this.autoCreateTitleTextBox.Location = new System.Drawing.Point(255, 311);
            this.autoCreateTitleTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.autoCreateTitleTextBox.Name = "autoCreateTitleTextBox";
            this.autoCreateTitleTextBox.SearchGlobal = false;
            this.autoCreateTitleTextBox.SingleLineMode = true;
            this.autoCreateTitleTextBox.Size = new System.Drawing.Size(437, 30);
            this.autoCreateTitleTextBox.TabIndex = 6;
            this.autoCreateTitleTextBox.Text = "";
            // sortLabel
            this.sortLabel.Location = new System.Drawing.Point(22, 194);
            this.sortLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.sortLabel.Name = "sortLabel";
            this.sortLabel.Size = new System.Drawing.Size(222, 35);
            this.sortLabel.TabIndex = 4;
            this.sortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // bookmarkSortModeComboBox
            this.bookmarkSortModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.bookmarkSortModeComboBox.FormattingEnabled = true;
            this.bookmarkSortModeComboBox.Location = new System.Drawing.Point(255, 194);
            this.bookmarkSortModeComboBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.bookmarkSortModeComboBox.Name = "bookmarkSortModeComboBox";
            this.bookmarkSortModeComboBox.Size = new System.Drawing.Size(436, 28);
            this.bookmarkSortModeComboBox.TabIndex = 4;
            // BookmarkSettingsPage
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.autoCreateTitleTextBox);
            this.Controls.Add(this.autoCreateBookmarkCheckBox);
            this.Controls.Add(this.expandedCheckBox);
            this.Controls.Add(this.colorEntryLabel);
            this.Controls.Add(this.bookmarkSortModeComboBox);
            this.Controls.Add(this.bookmarkDisplayStyleComboBox);
            this.Controls.Add(this.autoCreateTitleLabel);
            this.Controls.Add(this.colorLabel);
            this.Controls.Add(this.sortLabel);
            this.Controls.Add(this.bookmarkDisplayStyleLabel);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "BookmarkSettingsPage";
            this.Size = new System.Drawing.Size(698, 368);
            this.ResumeLayout(false);

        }
        #endregion

        #region Private Members
        /// <summary>
        /// These map each enum value to its localised caption; the keys are fixed in the
        /// constructor and only the captions change.
        /// </summary>
        private IDictionary<O2S.Components.PDF4NET.PDFBookmarkDisplayStyle, string> PDFBookmarkDisplayStyleDictionary;
        private IDictionary<BookmarkSortMode, string> SortModeDictionary;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox expandedCheckBox;
        private System.Windows.Forms.ComboBox bookmarkDisplayStyleComboBox;
        private System.Windows.Forms.Label colorEntryLabel;
        private System.Windows.Forms.Label bookmarkDisplayStyleLabel;
        private System.Windows.Forms.Label colorLabel;
        private System.Windows.Forms.CheckBox autoCreateBookmarkCheckBox;
        private System.Windows.Forms.Label autoCreateTitleLabel;
        /// <summary>
        /// Expression editor for the auto-create title, set to single-line mode in the designer
        /// code.
        /// </summary>
        private ExpressionEditBox autoCreateTitleTextBox;
        private System.Windows.Forms.Label sortLabel;
        private System.Windows.Forms.ComboBox bookmarkSortModeComboBox;
        #endregion
    }
}
