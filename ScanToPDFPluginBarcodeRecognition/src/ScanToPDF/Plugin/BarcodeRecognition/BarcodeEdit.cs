/*
 * Shows the barcode tokens of one page in a two-column list (value, type) and lets the operator
 * add, edit or delete them when the plug-in settings allow editing. Assigning Page rebuilds the
 * list from the page's barcode list, and each row keeps its token in Tag, so the handlers can work
 * on the row and the page token together. Edits use the list view's in-place label editing:
 * BeforeLabelEdit arms a flag, and AfterLabelEdit checks the new text against the pass-0 pattern
 * and then either changes the token or cancels, removing a new blank row. Selection changes drive
 * an optional preview that crops the page bitmap around the selected token, or around the
 * configured default zone when nothing is selected.
 */
using Vallator.Core.Localisation;
using Vallator.Gui.PictureViewer;
using ScanToPDF;
using ScanToPDF.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;



namespace ScanToPDF.Plugin.BarcodeRecognition
{
    /// <summary>
    /// Event data that carries a single integer index, which is 0 when built with the parameterless
    /// constructor and cannot be changed after construction.
    /// </summary>
    public class MultiPassEventArgs : EventArgs
    {
        public int Index { get; private set; }

        public MultiPassEventArgs()
        {
            Index = 0;
        }

        public MultiPassEventArgs(int index)
        {
            Index = index;
        }
    }


    public class BarcodeEdit : Form, ILocalisable
    {
        #region Properties
        /// <summary>
        /// Owning plug-in, read throughout for settings, host services (localiser, UI, trace,
        /// plug-in messages) and the current-token slot.
        /// </summary>
        PlugInMain PlugInMain { get; set; }

        /// <summary>
        /// Localised text shown in the type column for manually entered tokens; it is filled by
        /// LoadLanguageDependentResources and stays null until that runs.
        /// </summary>
        string manualType;
        /// <summary>
        /// Used both as the toolbar Edit button text and as the context-menu Edit item text.
        /// </summary>
        string editBarcodeValueStr;
        string deleteBarcodeContextMenuStr;

        /// <summary>
        /// Preview control created once in the constructor; ViewBCZone moves it into and out of the
        /// layout table instead of recreating it.
        /// </summary>
        ImageDisplay imDisp;

        /// <summary>
        /// Guards the resize handler against running again while it is itself setting column
        /// widths.
        /// </summary>
        bool listViewResizing;

        bool _ViewBCZone;
        /// <summary>
        /// On: docks the preview into cell (0, 1) below the list, limits the list to one row and
        /// loads the preview at once. Off: removes the preview and lets the list span both rows
        /// again.
        /// </summary>
        bool ViewBCZone
        {
            get => _ViewBCZone;
            set
            {
                _ViewBCZone = value;
                if (value)
                {
                    imDisp.Dock = DockStyle.Fill;
                    imDisp.Visible = true;
                    tableLayoutPanel.Controls.Add(imDisp, 0, 1);
                    // Loads the preview for the current selection straight away, rather than
                    // waiting for the next selection change.
                    SelectSelectedBarcode(this, null);
                    tableLayoutPanel.SetRowSpan(recognitionBCListView, 1);
                }
                else
                {
                    imDisp.Visible = false;
                    tableLayoutPanel.Controls.Remove(imDisp);
                    tableLayoutPanel.SetRowSpan(recognitionBCListView, 2);
                }
            }
        }

        ScanToPDFPage _Page;
        /// <summary>
        /// Assigning shows the form only for a non-null page and always rebuilds the list, which
        /// also reselects the first row, even when the same page is assigned again.
        /// </summary>
        public ScanToPDFPage Page
        {
            get => _Page;
            set
            {
                _Page = value;
                Visible = _Page != null;
                LoadData(PlugInMain.ScanToPDFInstance.Localiser);
            }
        }

        #endregion Properties

        #region Controls

        private IContainer components;
        private ListView recognitionBCListView;
        private TableLayoutPanel tableLayoutPanel;
        private ToolStrip toolStrip;
        private ToolStripButton cmdViewZoneToolStripButton;
        private ToolStripButton cmdAddToolStripButton;
        private ToolStripButton cmdDeleteToolStripButton;
        private ToolStripButton cmdEditToolStripButton;
        private ToolStripButton cmdDiscoveryToolStripButton;

        #endregion Controls


        /// <summary>
        /// Constructor. 
        /// </summary>
        public BarcodeEdit(PlugInMain plugInMain)
        {
            PlugInMain = plugInMain;
            imDisp = new ImageDisplay();
            // InitializeComponent does not create this container, so it is made here; context
            // menus built on right-click are added to it and disposed with the form.
            components = new System.ComponentModel.Container();

            //Create the designer controls
            InitializeComponent();

            // Set the size of the imagelist used by the toolbar
            if (plugInMain != null)
            {
                // A failure while loading toolbar images is caught and ignored, so the buttons
                // have no images but the form still opens.
                try
                {
                    // The same 16x16 size is used both for toolbar scaling and for building the
                    // image list, so the images are not rescaled.
                    Size toolImageSize = new Size(16, 16);
                    toolStrip.ImageScalingSize = toolImageSize;
                    List<Image> imageList = plugInMain.ScanToPDFInstance.Resourcer.GetImageList("BarcodeBar", typeof(BarcodeToolbarIndexEnum), toolImageSize);
                    toolStrip.ImageList = WinformsHelper.GetImageListFromListOfImages(imageList, toolImageSize);
                }
                catch (Exception)
                {

                }

            }

            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            MinimumSize = new Size(300, 200);

            //Setup 
            LoadLanguageDependentResources(plugInMain.ScanToPDFInstance.Localiser);

            //Setup toolbar
            cmdViewZoneToolStripButton.ImageIndex = (int)BarcodeToolbarIndexEnum.PreviewBarcodeZones;
            // Each button's index is taken from the same enum type that was passed to
            // GetImageList, which ties a button to its image position.
            cmdAddToolStripButton.ImageIndex = (int)BarcodeToolbarIndexEnum.AddBarcode;
            cmdDeleteToolStripButton.ImageIndex = (int)BarcodeToolbarIndexEnum.DeleteBarcode;
            cmdEditToolStripButton.ImageIndex = (int)BarcodeToolbarIndexEnum.EditBarcode;
            cmdDiscoveryToolStripButton.ImageIndex = (int)BarcodeToolbarIndexEnum.AutodiscoverBarcodes;

            //Hide the autodiscovery button.
            cmdDiscoveryToolStripButton.Visible = false;

            // The initial state is set before the CheckedChanged handler is attached, so setting
            // Checked here does not run the setter a second time.
            ViewBCZone = false;
            cmdViewZoneToolStripButton.CheckOnClick = true;
            cmdViewZoneToolStripButton.Checked = ViewBCZone;
            cmdViewZoneToolStripButton.CheckedChanged += CmdViewZone_CheckedChanged;

            cmdDeleteToolStripButton.Click += DeleteCurrentLvi;

            // Adds an empty manual token to the page first and then opens an in-place edit on its
            // new row. The value is only checked in AfterLabelEdit, which removes the row and
            // token if the operator leaves it blank, cancels, or enters a value that does not
            // match.
            cmdAddToolStripButton.Click += (object sender, EventArgs e) =>
            {
                // New tokens carry the pattern of recognition pass 0, the same pattern that
                // AfterLabelEdit checks against.
                string regexString = PlugInMain.PlugInSettings.GetPassSpecificBarcodeRecognitionSettings(0).RegexCaptureString;
                BarcodeToken newToken = new BarcodeToken(BCEngine.Manual, string.Empty) { RegexCaptureString = regexString };
                Page.AddBarcodeTokens(new List<IBarcodeToken>() { newToken } );
                PlugInMain.CurrentBarcodeToken = newToken;
                var listviewitem = AddBarcodeToListView(newToken, manualType);
                // BeginEdit needs LabelEdit to be on; AfterLabelEdit turns it off again, so rows
                // cannot be edited by clicking on them.
                recognitionBCListView.LabelEdit = true;
                listviewitem.BeginEdit();
            };

            // Runs settings discovery on the page asynchronously and, if any results come back,
            // reports only their count in an info box.
            cmdDiscoveryToolStripButton.Click += async (object sender, EventArgs e) =>
            {
                var result = await PlugInMain.DetermineOptimalBCSettings(Page);
                if (result != null && result.Count > 0)
                {
                    string txt = string.Format("{0}", result.Count);
                    PlugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Info, txt, PlugInMain.Name);
                }
            };

            // Opens the in-place editor on the selected row; MultiSelect is off, so there is at
            // most one.
            cmdEditToolStripButton.Click += (object sender, EventArgs e) =>
            {
                if (recognitionBCListView.SelectedItems != null && recognitionBCListView.SelectedItems.Count > 0)
                {
                    ListViewItem oldLVI = recognitionBCListView.SelectedItems[0];
                    recognitionBCListView.LabelEdit = true;
                    oldLVI.BeginEdit();
                }
            };

            // Runs before any row exists, so Delete and Edit start disabled and Add follows the
            // editing setting.
            RefreshCommandsEnableStatus();

            // Columns must exist before LoadData adds rows, and the SelectedIndexChanged handler
            // attached here makes LoadData's first-row selection load the preview.
            SetupListview(plugInMain.ScanToPDFInstance.Localiser);
            LoadData(plugInMain.ScanToPDFInstance.Localiser);

            // Leaves the form hidden with an empty list until the host assigns a page.
            Page = null;
        }


        /// <summary>
        /// Clears the list, then adds one row per page token in list order. A manual token gets the
        /// localised manual label; any other token looks up a resource key built from its type
        /// name, so a type named X reads "BarcodeRecognition.BC.X".
        /// </summary>
        private void LoadData(ILocaliser localiser)
        {
            recognitionBCListView.Items.Clear();
            if (Page != null && Page.BarcodeList != null)
            {
                // Each entry is cast to BarcodeToken, the type that the Tag casts in the handlers
                // rely on.
                foreach (BarcodeToken barCode in Page.BarcodeList)
                {
                    var bcType = barCode.IsManuallyEntered ? manualType : localiser.ResourceString("BarcodeRecognition.BC." + barCode.Type.ToString());
                    AddBarcodeToListView(barCode, bcType);
                }
                
                if (recognitionBCListView.Items.Count > 0)
                {
                    // Selecting row 0 raises SelectedIndexChanged, which refreshes the preview and
                    // the button states.
                    recognitionBCListView.Items[0].Selected = true;
                }
            }
        }


        /// <summary>
        /// Load Localised texts. 
        /// </summary>
        public void LoadLanguageDependentResources(ILocaliser localiser)
        {
            // With a null localiser, every text is left as it was.
            if (localiser != null)
            {
                Text = localiser.ResourceString("BarcodeRecognition.BCEdit.Text");
                
                // These cached strings are read only when rows and context menus are built, so
                // rows already in the list keep their old type text until the list is reloaded.
                manualType = localiser.ResourceString("BarcodeRecognition.BC.Manual");
                editBarcodeValueStr = localiser.ResourceString("BarcodeRecognition.BCEdit.EditBarcode");
                deleteBarcodeContextMenuStr = localiser.ResourceString("Standard.CmdDelete");

                cmdViewZoneToolStripButton.Text = localiser.ResourceString("BarcodeRecognition.BCEdit.BarcodeZoneViewerToggle");
                cmdAddToolStripButton.Text = localiser.ResourceString("BarcodeRecognition.BCEdit.AddBarcode");
                cmdDeleteToolStripButton.Text = localiser.ResourceString("BarcodeRecognition.BCEdit.DeleteBarcode");
                cmdEditToolStripButton.Text = editBarcodeValueStr;

            }

        }

        /// <summary>
        /// Appends a row with the token text in the value column and the description in the type
        /// column, and stores the token in Tag. Returns the row so that callers can start editing
        /// it.
        /// </summary>
        private ListViewItem AddBarcodeToListView(BarcodeToken barcodeToken, string barcodeDescription)
        {
            ListViewItem currentListViewItem = recognitionBCListView.Items.Add(barcodeToken.Text);
            currentListViewItem.SubItems.Add(barcodeDescription);
            currentListViewItem.Tag = barcodeToken;
            return currentListViewItem;
        }



        /// <summary>
        /// Shared by the toolbar Delete button and the context-menu Delete item. It works on the
        /// focused row and acts only when editing is allowed and the question box returns a
        /// positive result for Yes.
        /// </summary>
        void DeleteCurrentLvi(object sender, EventArgs e)
        {
            if (PlugInMain.PlugInSettings.AllowBarcodeEditing)
            {
                ListViewItem oldLVI = recognitionBCListView.FocusedItem;
                if (oldLVI != null)
                {
                    BarcodeToken currentBarcodeToken = (BarcodeToken)oldLVI.Tag;
                    IScanToPDF app = PlugInMain.ScanToPDFInstance;
                    if (app.ScanToPDFUI.MessageBoxQuestion(
                        MessageBoxType.Question,
                        app.Localiser.ResourceString("BarcodeRecognition.BCEdit.DeleteBarcode.Question", new object[] { currentBarcodeToken.Text }),
                        app.Localiser.ResourceString("BarcodeRecognition.BCEdit.DeleteBarcode"),
                        MessageBoxButtonType.YesNo,
                        true) > 0)
                    {
                        // Makes any AfterLabelEdit still pending for this row do nothing;
                        // BeforeLabelEdit sets the flag again on the next edit.
                        canRespondToAfterEditLabelEvent = false;
                        DeleteBarcodeToken(oldLVI, currentBarcodeToken);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when no pattern is set, when the cached capture has no regex, or when the
        /// regex matches anywhere in the value. An unanchored pattern such as \d{4} accepts
        /// "AB1234" but rejects "AB12". An exception thrown while matching counts as no match.
        /// </summary>
        bool PatternValidated(string regexString, string bcValue)
        {
            if (!string.IsNullOrEmpty(regexString))
            {
                RegexCapture regexCapture = BarcodeToken.GetRegexCaptureFromCache(regexString);
                if (regexCapture != null && regexCapture.HasRegex)
                {
                    Match m = null;
                    try
                    {
                        m = regexCapture.Regex.Match(bcValue);
                    }
                    catch (Exception)
                    {
                    }
                    if (m != null && m.Success)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Adds a manual token only if its value passes the pass-0 pattern. Otherwise it shows a
        /// localised warning and returns false, leaving both the page and the list unchanged.
        /// </summary>
        bool ManuallyAddBarcode(string bcValue)
        {
            BarcodeToken bcToken = new BarcodeToken(BCEngine.Manual, bcValue);
            bcToken.RegexCaptureString = PlugInMain.PlugInSettings.GetPassSpecificBarcodeRecognitionSettings(0).RegexCaptureString;
            if (PatternValidated(bcToken.RegexCaptureString, bcToken.Text))
            {
                Page.AddBarcodeTokens(new List<IBarcodeToken>() { bcToken } );
                // The trace line is only formatted when verbose tracing is on.
                if (PlugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    PlugInMain.ScanToPDFInstance.WriteLine(PlugInMain.InternalName, String.Format("bc={0} at pos={1} (Manual={2})", bcToken.Text, bcToken.Coordinates, bcToken.IsManuallyEntered));
                }
                // The Add button makes its new token current, whereas this path clears the current
                // token.
                PlugInMain.CurrentBarcodeToken = null;
                AddBarcodeToListView(bcToken, manualType);
                return true;
            }
            else
            {
                string message = PlugInMain.ScanToPDFInstance.Localiser.ResourceString("BarcodeRecognition.BCEdit.RegexNoMatch", new object[] { bcValue });
                PlugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(
                    MessageBoxType.Warning,
                    message
                );
            }
            return false;
        }

        /// <summary>
        /// Handles SelectedIndexChanged and is also called when the preview is turned on. With no
        /// selection it passes -1, which makes SelectBarcode fall back to the default zone, and the
        /// preview zoom is reset to 100 after every new image.
        /// </summary>
        void SelectSelectedBarcode(object sender, EventArgs e)
        {
            if (Page != null)
            {
                int selectedBarcodeIndex = -1;
                if (recognitionBCListView.SelectedIndices != null && recognitionBCListView.SelectedIndices.Count > 0)
                {
                    selectedBarcodeIndex = recognitionBCListView.SelectedIndices[0];
                }
                SelectBarcode(selectedBarcodeIndex);
                imDisp.Zoom = 100;
            }
        }

        /// <summary>
        /// b stays null unless a zone is found, so the preview is cleared when the zone view is
        /// off, for manual tokens and for tokens with empty pixel coordinates.
        /// </summary>
        void SelectBarcode(int bcIndex)
        {
            Bitmap b = null;
            if (bcIndex > -1)
            {
                ListViewItem selected = recognitionBCListView.Items[bcIndex];
                if (selected != null)
                {
                    BarcodeToken selectedToken = (BarcodeToken)selected.Tag;
                    // Button states are refreshed here only when a row is selected.
                    RefreshCommandsEnableStatus();
                    if (ViewBCZone)
                    {
                        if (!selectedToken.IsManuallyEntered)
                        {
                            if (!selectedToken.PixelCoordinates.IsEmpty)
                            {
                                Rectangle z = selectedToken.PixelCoordinates;
                                // Grows the token rectangle by a fifth of its size on each side,
                                // using integer division. For example, 100x40 at (200,300) becomes
                                // 140x56 at (180,292).
                                z.Inflate(z.Width / 5, z.Height / 5);
                                b = Page.GetBitmapZone(z);
                            }
                        }
                    }
                }
            }
            else
            {
                // With no row selected, shows the configured default zone if the settings enable
                // it.
                if (PlugInMain.PlugInSettings.ShowBarcodeZone)
                {
                    if (!PlugInMain.PlugInSettings.DefaultBarcodeZone.IsEmpty)
                    {
                        b = Page.GetBitmapZone(PlugInMain.PlugInSettings.DefaultBarcodeZone);
                    }
                }
            }

            imDisp.Image = b;
        }

        void CmdViewZone_CheckedChanged(object sender, EventArgs e)
        {
            ViewBCZone = cmdViewZoneToolStripButton.Checked;
        }

        /// <summary>
        /// Removes the token from the page list (skipped for a null token) and the row from the
        /// list. It then asks the host to refresh its visualisation and updates the buttons, which
        /// disables Delete and Edit when nothing is left selected.
        /// </summary>
        void DeleteBarcodeToken(ListViewItem lvi, BarcodeToken token)
        {
            if (token != null)
            {
                Page.BarcodeList.Remove(token);
            }
            if (PlugInMain.CurrentBarcodeToken == token)
            {
                PlugInMain.CurrentBarcodeToken = null;
            }
            recognitionBCListView.Items.Remove(lvi);
            this.PlugInMain.ScanToPDFInstance.TriggerPlugInMessage("RefreshVisualisation", null);
            RefreshCommandsEnableStatus();
        }

        #region ListView Manipulation

        /// <summary>
        /// Sets up a single-select details view with two columns. Each column's Tag is a relative
        /// width weight that the resize handler reads.
        /// </summary>
        void SetupListview(ILocaliser localiser)
        {
            recognitionBCListView.MultiSelect = false;
            recognitionBCListView.View = View.Details;
            recognitionBCListView.FullRowSelect = true;

            // Value column, weight 2; its starting width of -1 sizes it to its content until the
            // first resize.
            recognitionBCListView.Columns.Add(
                localiser.ResourceString("BarcodeRecognition.BCEdit.BarcodeValue.Text"),
                -1,
                HorizontalAlignment.Left).Tag = 2;

            // Type column, weight 1, with a starting width of 100.
            recognitionBCListView.Columns.Add(
                localiser.ResourceString("BarcodeRecognition.BCEdit.BarcodeType.Text"),
                100,
                HorizontalAlignment.Center).Tag = 1;

            recognitionBCListView.BeforeLabelEdit += recognitionBCListView_BeforeLabelEdit;
            recognitionBCListView.AfterLabelEdit += recognitionBCListView_AfterLabelEdit;
            recognitionBCListView.Resize += recognitionBCListView_SizeChanged;
            recognitionBCListView.SelectedIndexChanged += SelectSelectedBarcode;
            recognitionBCListView.MouseClick += recognitionBCListView_MouseClick;
            // Rows start read-only and become editable only through the Add or Edit commands.
            recognitionBCListView.LabelEdit = false;
        }

        /// <summary>
        /// Shares the client width between the columns in proportion to their Tag weights. With a
        /// client width of 600 and weights 2 and 1, the total is 3, so the value column gets 400
        /// and the type column gets 200.
        /// </summary>
        void recognitionBCListView_SizeChanged(object sender, EventArgs e)
        {
            if (!listViewResizing)
            {
                listViewResizing = true;
                var list = sender as ListView;
                if (list != null)
                {
                    // A float total makes the weight division fractional instead of integer.
                    float otherColumnTotalWidth = 0;
                    for (int i = 0; i < list.Columns.Count; i++)
                    {
                        otherColumnTotalWidth += Convert.ToInt32(list.Columns[i].Tag);
                    }
                    
                    for (int i = 0; i < list.Columns.Count; i++)
                    {
                        var quotient = Convert.ToInt32(list.Columns[i].Tag) / otherColumnTotalWidth;
                        list.Columns[i].Width = (int)(quotient * list.ClientRectangle.Width);
                    }
                }
                listViewResizing = false;
            }

        }

        #endregion ListView Manipulation

        #region Command Buttons

        /// <summary>
        /// Add depends only on the editing setting, while Delete and Edit also need a selected row.
        /// </summary>
        internal void RefreshCommandsEnableStatus()
        {
            bool allowBarcodeEditing = PlugInMain.PlugInSettings.AllowBarcodeEditing;
            bool selected = recognitionBCListView.SelectedItems != null && recognitionBCListView.SelectedItems.Count > 0;
            cmdAddToolStripButton.Enabled = allowBarcodeEditing;
            cmdDeleteToolStripButton.Enabled = allowBarcodeEditing & selected;
            cmdEditToolStripButton.Enabled = allowBarcodeEditing & selected;
        }


        #endregion Command Buttons

        #region List items events
        /// <summary>
        /// Shows a Delete/Edit menu only for a right-click inside the focused row's bounds while
        /// editing is allowed.
        /// </summary>
        void recognitionBCListView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && this.PlugInMain.PlugInSettings.AllowBarcodeEditing)
            {
                ListViewItem focusedItem = recognitionBCListView.FocusedItem;
                if (focusedItem != null)
                {
                    if (focusedItem.Bounds.Contains(e.Location))
                    {
                        BarcodeToken focusedBarcodeToken = (BarcodeToken)focusedItem.Tag;
                        ToolStripMenuItem menuDelete = new ToolStripMenuItem(deleteBarcodeContextMenuStr, null, DeleteCurrentLvi);
                        ToolStripMenuItem menuEdit = new ToolStripMenuItem(editBarcodeValueStr, null, (object o, EventArgs ev) => 
                        {
                            recognitionBCListView.LabelEdit = true;
                            // Edits whichever row has focus when the menu item is clicked.
                            recognitionBCListView.FocusedItem.BeginEdit();
                        });

                        // A new menu is created on each right-click and added to components; it is
                        // disposed after it closes, or together with the form.
                        ContextMenuStrip myMenu = new ContextMenuStrip(components);
                        myMenu.Closed += (object cs, ToolStripDropDownClosedEventArgs ce) => BeginInvoke(new Action(myMenu.Dispose));
                        myMenu.Items.AddRange(new ToolStripItem[] { menuDelete, menuEdit });
                        myMenu.Show(Cursor.Position);
                    }
                }
            }
        }


        // https://msdn.microsoft.com/en-us/library/system.windows.forms.listview.beginedit(v=vs.110).aspx
        void recognitionBCListView_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Sets the flag again at the start of every edit, so an earlier delete does not block
            // this edit.
            canRespondToAfterEditLabelEvent = true;
        }

        /// <summary>
        /// Set to false by DeleteCurrentLvi and to true by BeforeLabelEdit; AfterLabelEdit returns
        /// early while it is false.
        /// </summary>
        bool canRespondToAfterEditLabelEvent = true;


        // https://msdn.microsoft.com/en-us/library/system.windows.forms.listview.beginedit(v=vs.110).aspx
        void recognitionBCListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Turns label editing off first, so it is off however the method exits.
            recognitionBCListView.LabelEdit = false;
            if (!canRespondToAfterEditLabelEvent || e.Item < 0)
                return;

            ListViewItem item = null;
            try
            {
                // An index that no longer points to a row leaves item null, and the edit is then
                // ignored.
                item = recognitionBCListView.Items[e.Item];
            }
            catch { }

            if (item != null)
            {
                BarcodeToken barcodeToken = (BarcodeToken)item.Tag;
                // The row still holds its old text here, because the new label is committed only
                // after this handler returns.
                String oldLabel = item.Text;

                // A null label (a cancelled edit) or an empty one removes a row that was blank
                // before, such as one just added; otherwise the old text is kept.
                if (String.IsNullOrEmpty(e.Label))
                {
                    if (String.IsNullOrEmpty(oldLabel))
                    {
                        DeleteBarcodeToken(item, barcodeToken);
                    }
                    else
                    {
                        // Cancel the edit and leave the old label.
                        e.CancelEdit = true;
                        return;
                    }
                }
                else
                {
                    if (e.Label != null)
                    {
                        // Pattern matching
                        string regexString = PlugInMain.PlugInSettings.GetPassSpecificBarcodeRecognitionSettings(0).RegexCaptureString;
                        if (PatternValidated(regexString, e.Label))
                        {
                            // The token takes the new value, and because CancelEdit stays false
                            // the row shows the new text too.
                            barcodeToken.ChangeValue(e.Label);
                            PlugInMain.ScanToPDFInstance.TriggerPlugInMessage("RefreshVisualisation", null);
                        }
                        else
                        {
                            string message = PlugInMain.ScanToPDFInstance.Localiser.ResourceString("BarcodeRecognition.BCEdit.RegexNoMatch", new object[] { e.Label });
                            PlugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(
                                MessageBoxType.Warning,
                                message
                            );
                            // Cancelling keeps the old row text. A new manual row that never had a
                            // valid value is removed instead of being left blank.
                            e.CancelEdit = true;
                            if (String.IsNullOrEmpty(oldLabel) && barcodeToken.IsManuallyEntered)
                            {
                                DeleteBarcodeToken(item, barcodeToken);
                            }
                        }
                    }
                }

            }
        }
        #endregion List items events

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposing components also disposes the context menus that were added to it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a one-column table whose two rows split the height about 56/44 percent, with the
        /// list in the top row; ViewBCZone later changes the list's row span.
        /// </summary>
        private void InitializeComponent()
        {
            recognitionBCListView = new ListView();
            tableLayoutPanel = new TableLayoutPanel();
            toolStrip = new ToolStrip();
            cmdViewZoneToolStripButton = new ToolStripButton();
            cmdAddToolStripButton = new ToolStripButton();
            cmdDeleteToolStripButton = new ToolStripButton();
            cmdEditToolStripButton = new ToolStripButton();
            cmdDiscoveryToolStripButton = new ToolStripButton();
            tableLayoutPanel.SuspendLayout();
            toolStrip.SuspendLayout();
            SuspendLayout();
            // 
            // recognitionBCListView
            // 
            recognitionBCListView.Dock = DockStyle.Fill;
            recognitionBCListView.FullRowSelect = true;
            recognitionBCListView.HideSelection = false;
            recognitionBCListView.Location = new Point(6, 6);
            recognitionBCListView.Margin = new Padding(6);
            recognitionBCListView.Name = "recognitionBCListView";
            recognitionBCListView.Size = new Size(974, 319);
            recognitionBCListView.TabIndex = 1;
            recognitionBCListView.UseCompatibleStateImageBehavior = false;
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel.ColumnCount = 1;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel.Controls.Add(recognitionBCListView, 0, 0);
            tableLayoutPanel.Location = new Point(-2, 49);
            tableLayoutPanel.Margin = new Padding(0);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.RowCount = 2;
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 56.41447F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 43.58553F));
            tableLayoutPanel.Size = new Size(986, 588);
            tableLayoutPanel.TabIndex = 4;
            // 
            // toolStrip
            // 
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip.Items.AddRange(new ToolStripItem[] {
                cmdViewZoneToolStripButton,
                cmdAddToolStripButton,
                cmdDeleteToolStripButton,
                cmdEditToolStripButton,
                cmdDiscoveryToolStripButton });
            toolStrip.Location = new Point(0, 0);
            toolStrip.Name = "toolStrip";
            toolStrip.Size = new Size(980, 38);
            toolStrip.TabIndex = 6;
            toolStrip.Text = "toolStrip1";
            // 
            // cmdViewZoneToolStripButton
            // 
            cmdViewZoneToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            cmdViewZoneToolStripButton.ImageTransparentColor = Color.Magenta;
            cmdViewZoneToolStripButton.Name = "cmdViewZoneToolStripButton";
            cmdViewZoneToolStripButton.Size = new Size(23, 22);
            // 
            // cmdAddToolStripButton
            // 
            cmdAddToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            cmdAddToolStripButton.ImageTransparentColor = Color.Magenta;
            cmdAddToolStripButton.Name = "cmdAddToolStripButton";
            cmdAddToolStripButton.Size = new Size(23, 22);
            // 
            // cmdDeleteToolStripButton
            // 
            cmdDeleteToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            cmdDeleteToolStripButton.ImageTransparentColor = Color.Magenta;
            cmdDeleteToolStripButton.Name = "cmdDeleteToolStripButton";
            cmdDeleteToolStripButton.Size = new Size(23, 22);
            // 
            // cmdEditToolStripButton
            // 
            cmdEditToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            cmdEditToolStripButton.ImageTransparentColor = Color.Magenta;
            cmdEditToolStripButton.Name = "cmdEditToolStripButton";
            cmdEditToolStripButton.Size = new Size(23, 22);
            // 
            // cmdDiscoveryToolStripButton
            // 
            cmdDiscoveryToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            cmdDiscoveryToolStripButton.ImageTransparentColor = Color.Magenta;
            cmdDiscoveryToolStripButton.Name = "cmdDiscoveryToolStripButton";
            cmdDiscoveryToolStripButton.Size = new Size(23, 22);
            // 
            // BarcodeEdit
            // 
            AutoScaleDimensions = new SizeF(12F, 25F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(980, 637);
            Controls.Add(toolStrip);
            Controls.Add(tableLayoutPanel);
            Margin = new Padding(6);
            Name = "BarcodeEdit";
            tableLayoutPanel.ResumeLayout(false);
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Windows Form Designer generated code

    } // End of class

} // End of namespace
