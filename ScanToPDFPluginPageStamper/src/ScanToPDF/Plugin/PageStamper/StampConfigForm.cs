/*
 * Lets the user place stamp zones on the first page of a PDF template and edit the stamp behind
 * each zone. Each zone exists twice: as a stamp object in the zone combo box and the settings'
 * stamp list, and as a highlight annotation in the page view. The editedFlds dictionary pairs the
 * two, and every selection, move, resize and delete goes through it so both sides stay in step.
 * Stamps hold inch rectangles with a top-left origin, while annotations use PDF points with a
 * bottom-left origin, so coordinates are converted on load and after every move or resize. Edits
 * live in EditedSettings until OK or a save copies the dictionary's keys back into its stamp list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using O2S.Components.PDFView4NET;
using O2S.Components.PDFView4NET.Annotations;
using O2S.Components.PDFView4NET.Graphics;

using Vallator.ToolKit.PDF;
using Vallator.Core;
using Vallator.Core.Localisation;

namespace ScanToPDF.Plugin.PageStamper
{
    /// <summary>
    /// Description: Configuration form for the page decorator <br />
    /// </summary>
    public partial class StampConfigForm : Form, ILocalisable
    {
        #region Private properties

        /// <summary>
        /// Supplies the ScanToPDF instance, which gives the localiser, the templates folder and the
        /// owner passed to every new stamp.
        /// </summary>
        private PlugInMain PlugInMain
        {
            get;
            set;
        }

        /// <summary>
        /// Backing field of SelectedAnnotation; null when no zone is selected.
        /// </summary>
        private PDFHighlightAnnotation _SelectedAnnotation;
        private PDFHighlightAnnotation SelectedAnnotation
        {
            get
            {
                return _SelectedAnnotation;
            }

            // Setting the selection also selects the paired stamp in the combo and shows it in the
            // property grid. Remove is enabled only for a non-null annotation, and an unpaired
            // annotation empties the grid.
            set
            {
                _SelectedAnnotation = value;
                IPDFStamp fld;
                fld = GetStampFromAnnotation(_SelectedAnnotation);
                // Changing the combo's item raises its index-change handler, which selects the
                // same annotation in the view and re-enters this setter. The second pass assigns
                // the same item, so the index does not change, no further event fires, and the
                // recursion stops.
                zoneListComboBox.SelectedItem = fld;
                this.SetPropertyGrid(fld);
                this.cmdRemove.Enabled = (_SelectedAnnotation != null);
            }
        }

        private PDFHighlightAnnotation EditedAnnotation;
        private PDFPage CurrentPDFPage;

        /// <summary>
        /// Used both as the combo's DisplayMember and as the grid label that marks the stamp's Name
        /// row.
        /// </summary>
        private readonly string CSTName = "Name";

        /// <summary>
        /// These defaults hold only until LoadLanguageDependentResources replaces them with
        /// localised text.
        /// </summary>
        private string STR_ZoneName = "Zone name";
        private string STR_SettingsFileFilter = "Settings file (*.xml)|*.xml";
        private string STR_PDFFilesFilter = "PDF files (*.pdf)|*.pdf";
        private string STR_RemoveZone = "Delete zone";

        /// <summary>
        /// SetRendering compares the zoom text against these, so they must match entries 0 and 1 of
        /// the zoom box. LoadLanguageDependentResources updates both together.
        /// </summary>
        private string STR_Width = "Width";
        private string STR_Height = "Height";

        /// <summary>
        /// Pairs each stamp with its annotation. The keys form the zone list that FlushData writes
        /// back. A value is null when the stamp was loaded with no template page.
        /// </summary>
        private System.Collections.Generic.Dictionary<IPDFStamp, PDFHighlightAnnotation> editedFlds;

        private PDFDocument pdfDocument;

        /// <summary>
        /// Cleared by RefreshZoneListBox so that re-binding the combo does not reselect an
        /// annotation.
        /// </summary>
        private bool actOnZoneListComboBoxIndexChange = true;

        /// <summary>
        /// Empty until the first save picks a file; later plain saves reuse it.
        /// </summary>
        private string SettingsXMLFilePath;

        /// <summary>
        /// The settings under edit. Only the constructor and LoadSettings replace the object.
        /// </summary>
        public PageStamperSettings EditedSettings
        {
            get;
            private set;
        }

        private bool _ZoneModeIsAdding;
        /// <summary>
        /// Keeps the cursor, the view's work mode and the two Zones menu checks in step. Setting a
        /// check raises its CheckedChanged handler, which sets this property again to the same
        /// value. That pass leaves the checks unchanged, so no further event fires.
        /// </summary>
        private bool ZoneModeIsAdding
        {
            get
            {
                return _ZoneModeIsAdding;
            }

            set
            {
                _ZoneModeIsAdding = value;
                this.pdfPageView.Cursor = (_ZoneModeIsAdding) ? Cursors.Cross : Cursors.Default;
                this.pdfPageView.WorkMode = (_ZoneModeIsAdding) ? UserInteractiveWorkMode.AddAnnotation : UserInteractiveWorkMode.SelectAnnotation;
                this.menuZonesEdit.Checked = !_ZoneModeIsAdding;
                this.menuZonesAdd.Checked = _ZoneModeIsAdding;
            }
        }
        #endregion Private properties

        #region Constructors

        /// <summary>
        /// Initialises a new instance of the StampConfigForm class.
        /// </summary>
        /// <param name="plugInMain">Plug-in object.</param>
        /// <param name="settings">Settings object.</param>
        internal StampConfigForm(PlugInMain plugInMain, PageStamperSettings settings)
        {
            // Must be set first, because localisation and stamp settings below read the ScanToPDF
            // instance through it.
            this.PlugInMain = plugInMain;

            try { InitializeComponent(); } catch { }

            // Lets user-drawn zones match the light cyan that CreateAnnotationFromFld gives loaded
            // ones.
            pdfPageView.DefaultHighlightAnnotationColor = Color.LightCyan;

            // Runs before the zoom box is filled. Its item update is skipped while the box is
            // empty, so only STR_Width and STR_Height are set, and the entries added below then
            // use the localised text.
            this.LoadLanguageDependentResources(this.PlugInMain.ScanToPDFInstance.Localiser);

            // A null settings object starts an empty configuration; otherwise a clone is edited.
            if (settings == null)
            {
                this.EditedSettings = new PageStamperSettings(this.PlugInMain);
            }
            else
            {
                this.EditedSettings = (PageStamperSettings) settings.Clone();
            }

            // Must exist before SetTemplate and LoadData, which fill it.
            editedFlds = new System.Collections.Generic.Dictionary<IPDFStamp, PDFHighlightAnnotation>();

            // The first two entries select the fit modes. The rest are percentages that
            // SetRendering parses as numbers, for example "150" gives a custom zoom of 150.
            tcbxZoom.Items.AddRange(new object[]
                {
                    STR_Width, STR_Height, 
                    "25", "50", "75", "100", "125", "150", "200", "300", "400", "500", "600", "700", "800", "900", "1000"
                });
            this.tcbxZoom.Text = STR_Width;
            this.tcbxZoom.SelectedIndexChanged += new System.EventHandler(this.tcbxZoom_SelectedIndexChanged);

            this.zoneListComboBox.DisplayMember = CSTName;

            // One document instance serves every template; SetTemplate reloads it in place.
            this.pdfDocument = new PDFDocument();
            this.pdfDocument.SerialNumber = "YOUR-PDFVIEW4NET-SERIAL-NUMBER";
            this.pdfPageView.Document = pdfDocument;

            // These handlers carry the user's changes in the view back into the paired stamps.
            this.pdfPageView.AfterAnnotationResize += new EventHandler<AfterAnnotationResizeEventArgs>(pdfPageView_AfterAnnotationResize);
            this.pdfPageView.AnnotationContextMenu += new EventHandler<AnnotationContextMenuEventArgs>(pdfPageView_AnnotationContextMenu);
            this.pdfPageView.AfterAnnotationAdd += new EventHandler<AfterAnnotationAddEventArgs>(pdfPageView_AfterAnnotationAdd);
            this.pdfPageView.AfterAnnotationMove += new EventHandler<AfterAnnotationMoveEventArgs>(pdfPageView_AfterAnnotationMove);
            this.pdfPageView.AnnotationClick += new EventHandler<AnnotationClickEventArgs>(pdfPageView_AnnotationClick);

            this.zoneListComboBox.SelectedIndexChanged += new System.EventHandler(zoneListComboBox_SelectedIndexChanged);

            // Passes false because LoadData runs once just below whether or not a page loaded.
            // Stamps still reach the combo with a null annotation when there is no template.
            SetTemplate(this.EditedSettings.AbsoluteTemplatePath, false);
            this.SetRendering(this.STR_Width);
            LoadData();
            // With no zones, the dialog opens ready to draw the first one; otherwise it opens in
            // select mode.
            this.ZoneModeIsAdding = (this.editedFlds.Count == 0);
        }

        /// <summary>
        /// Localise the strings in this form.
        /// </summary>
        /// <param name="localiser"></param>
        public void LoadLanguageDependentResources(ILocaliser localiser)
        {
            // With no localiser, the English defaults stay in place.
            if (localiser != null)
            {
                this.loadTemplateWarningLabel.Text = localiser.ResourceString("PageStamper.NoTemplateWarning");

                /* Menu */
                STR_Width = localiser.ResourceString("PictureViewer.Rendering.Width");
                STR_Height = localiser.ResourceString("PictureViewer.Rendering.Height");

                // The count guard skips the constructor's call, when the box is still empty. On
                // later calls the two fit-mode entries are relabelled and the view falls back to
                // fit width.
                if (this.tcbxZoom.Items != null && this.tcbxZoom.Items.Count > 2)
                {
                    this.tcbxZoom.Items[0] = STR_Width;
                    this.tcbxZoom.Items[1] = STR_Height;
                    this.tcbxZoom.Text = this.tcbxZoom.Items[0] as string;
                }

                // Must equal the grid's displayed label for the stamp name, because
                // zonePropertyGrid_PropertyValueChanged detects a rename by this text.
                STR_ZoneName = localiser.ResourceString("PropertyGrid.Member.ScanToPDF.Plugin.PageStamper.ZoneField.Name.DisplayName");

                STR_SettingsFileFilter = localiser.ResourceString("PageStamper.SettingsFileFilter");
                STR_PDFFilesFilter = localiser.ResourceString("OutputFormat.Filter.PDF");

                STR_RemoveZone = localiser.ResourceString("PageStamper.RemoveZone");

                this.menuLoadTemplate.Text = localiser.ResourceString("PageStamper.ConfigForm.MenuLoadTemplate");
                this.menuZoneEditingMode.Text = localiser.ResourceString("PageStamper.ConfigForm.MenuEditMode");
                this.menuZonesAdd.Text = localiser.ResourceString("PageStamper.ConfigForm.MenuZonesAdd");
                this.menuZonesEdit.Text = localiser.ResourceString("PageStamper.ConfigForm.MenuZonesEdit");

                this.lblZoom.Text = localiser.ResourceString("PictureViewer.RenderingLabel.Text");

                /* Controls */
                this.cmdOK.Text = localiser.ResourceString("Standard.CmdOKText");
                this.cmdCancel.Text = localiser.ResourceString("Standard.CmdCancelText");
                this.cmdRemove.Text = localiser.ResourceString("Standard.CmdRemoveText");
            }
        }
        #endregion Constructors

        #region Private methods

        /// <summary>
        /// Loads data into the form.
        /// </summary>
        private void LoadData()
        {
            // Rebuilds the combo from the settings' stamp list. When a page is loaded, it also
            // creates one annotation per stamp on that page, then selects the first one.
            PDFHighlightAnnotation firstCreatedAnnotation = null;
            int fldIdx = -1;

            // The combo and the dictionary are both emptied here, and PairUpStampAndAnnotation
            // pairs each stamp again.
            this.zoneListComboBox.Items.Clear();
            this.editedFlds.Clear();

            foreach (IPDFStamp fld in this.EditedSettings.StampFieldList)
            {
                PDFHighlightAnnotation annotation = null;

                if (CurrentPDFPage != null)
                {
                    // Annotations are created only when a template page exists.
                    annotation = CreateAnnotationFromFld(CurrentPDFPage, fld);
                    CurrentPDFPage.Annotations.Add(annotation);

                    if (firstCreatedAnnotation == null)
                    {
                        firstCreatedAnnotation = annotation;
                    }
                }

                // Pairs the stamp even with a null annotation, so it remains a key and FlushData
                // still writes it back.
                PairUpStampAndAnnotation(fld, annotation);

                // The combo is sorted, so Add returns the position where the stamp landed rather
                // than the count.
                int idx = this.zoneListComboBox.Items.Add(fld);
                if (fldIdx == -1)
                {
                    fldIdx = idx;
                }
            }

            if (fldIdx != -1)
            {
                this.zoneListComboBox.SelectedIndex = fldIdx;
            }

            // Selecting through the property also fills the grid and enables Remove.
            if (firstCreatedAnnotation != null)
            {
                this.SelectedAnnotation = firstCreatedAnnotation;
            }
        }

        /// <summary>
        /// Removes the zone from the page, the combo and the dictionary. It then selects the
        /// annotation of the first remaining combo item, or clears the selection and disables the
        /// combo when none remain.
        /// </summary>
        private void RemoveAnnotation(PDFHighlightAnnotation annotation)
        {
            this.CurrentPDFPage.Annotations.Remove(annotation);
            IPDFStamp correspondingStamp = GetStampFromAnnotation(annotation);

            if (correspondingStamp != null)
            {
                zoneListComboBox.Items.Remove(correspondingStamp);
                // Dropping the key also drops the stamp from what FlushData writes back.
                this.editedFlds.Remove(correspondingStamp);
            }

            if (zoneListComboBox.Items.Count > 0)
            {
                // The new selection is only made when that stamp has an annotation.
                PDFHighlightAnnotation newAnnotation = GetAnnotationFromStamp(this.zoneListComboBox.Items[0] as IPDFStamp);
                if (newAnnotation != null)
                {
                    this.SelectedAnnotation = newAnnotation;
                }
            }
            else
            {
                SelectedAnnotation = null;
                zoneListComboBox.Enabled = false;
            }
        }

        /// <summary>
        /// Creates an annotation from a field.
        /// </summary>
        /// <param name="pdfPage">PDFPage</param>
        /// <param name="fld">Generic form field</param>
        /// <returns>Annotation</returns>
        private PDFHighlightAnnotation CreateAnnotationFromFld(PDFPage pdfPage, IPDFStamp fld)
        {
            // Builds a fully opaque highlight that carries the stamp name. Its rectangle is the
            // stamp's inch rectangle converted to points and flipped to a bottom origin.
            PDFHighlightAnnotation annotation = new PDFHighlightAnnotation();
            annotation.Color = new PDFRgbColor(Color.LightCyan.R, Color.LightCyan.G, Color.LightCyan.B);

            SetAnnotation(annotation, fld.Name, 1);

            // Every stamp is assumed to be a PDFStamp; the cast throws for any other IPDFStamp.
            RectangleF pdfRect = PDFEngine.GetPointsRectangleFromInchesCoordinates(((PDFStamp) fld).AbsoluteCoordinates);
            // For some weird reason it's 0,0 top left on image objects.
            pdfRect.Y = (float) pdfPage.Height - pdfRect.Y - pdfRect.Height;

            // Example: on a 792-point page, a stamp 36 points high with its top edge at Y = 72
            // gets a lower edge at 792 - 72 - 36 = 684.
            annotation.PDFRectangle = new PDFRectangle(pdfRect);

            return annotation;
        }

        /// <summary>
        /// Sets an annotation's properties.
        /// </summary>
        /// <param name="annotation">Annotation</param>
        /// <param name="name">Name</param>
        /// <param name="opacity">Opacity</param>
        private static void SetAnnotation(PDFHighlightAnnotation annotation, string name, float opacity)
        {
            // The name goes into both Contents and Subject.
            annotation.Contents = name;
            annotation.Subject = name;
            annotation.Opacity = opacity;
        }

        /// <summary>
        /// Copies the annotation's current rectangle into the paired stamp in inches, then
        /// refreshes the grid so the new coordinates show. An unpaired annotation is ignored.
        /// </summary>
        private void MoveOrResizeAnnotation(PDFHighlightAnnotation annotation)
        {
            IPDFStamp correspondingStamp = this.GetStampFromAnnotation(annotation);
            if (correspondingStamp != null)
            {
                RectangleF rect = this.GetAnnotationCoordinates(this.CurrentPDFPage.Height, annotation);
                ((PDFStamp) correspondingStamp).AbsoluteCoordinates = PDFEngine.GetInchesRectangleFromPointsCoordinates(rect);
                SetPropertyGrid(correspondingStamp);
            }
        }

        /// <summary>
        /// Returns the annotation's rectangle in points with a top-left origin, the inverse of
        /// CreateAnnotationFromFld. Min and Max accept corners in either order. Example: LLY 684
        /// and URY 720 on a 792-point page give y = 792 - 720 = 72.
        /// </summary>
        private RectangleF GetAnnotationCoordinates(double height, PDFAnnotation annotation)
        {
            double x = Math.Min(annotation.PDFRectangle.LLX, annotation.PDFRectangle.URX);
            double y = Math.Max(annotation.PDFRectangle.LLY, annotation.PDFRectangle.URY);
            y = height - y;

            return new RectangleF((float) x, (float) y, (float) annotation.PDFRectangle.Width, (float) annotation.PDFRectangle.Height);
        }

        /// <summary>
        /// Reverse lookup by a linear scan with reference comparison. A null annotation matches the
        /// first stamp paired with null, if there is one.
        /// </summary>
        private IPDFStamp GetStampFromAnnotation(PDFHighlightAnnotation annotation)
        {
            if (this.editedFlds.ContainsValue(annotation))
            {
                foreach (System.Collections.Generic.KeyValuePair<IPDFStamp, PDFHighlightAnnotation> kvp in this.editedFlds)
                {
                    if (kvp.Value == annotation)
                    {
                        return kvp.Key;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the PDFHighlightAnnotation from the stamp/shape.
        /// </summary>
        /// <param name="stamp">Stamp added to the annotation.</param>
        /// <returns>PDFHighlightAnnotation corresponding to the passed stamp.</returns>
        private PDFHighlightAnnotation GetAnnotationFromStamp(IPDFStamp stamp)
        {
            // The stamp must not be null, because Dictionary rejects null keys.
            if (!this.editedFlds.ContainsKey(stamp))
            {
                return null;
            }

            return this.editedFlds[stamp];
        }

        /// <summary>
        /// Inserts or replaces, so a stamp is never paired twice and reloading the same stamp only
        /// updates its annotation.
        /// </summary>
        private void PairUpStampAndAnnotation(IPDFStamp stamp, PDFHighlightAnnotation annotation)
        {
            if (this.editedFlds.ContainsKey(stamp))
            {
                this.editedFlds[stamp] = annotation;
            }
            else
            {
                this.editedFlds.Add(stamp, annotation);
            }
        }

        /// <summary>
        /// Populate the property grid of the form.
        /// </summary>
        /// <param name="stamp">The IPDFStamp to show in the property grid.</param>
        private void SetPropertyGrid(IPDFStamp stamp)
        {
            // Picks the concrete stamp class from StampType; any other type is treated as text. If
            // the object is not of that class, the cast yields null and the grid is emptied.
            PDFStamp pdfStamp = null;

            if (stamp != null)
            {
                switch (stamp.StampType)
                {
                    case StampType.Barcode:
                        pdfStamp = stamp as PDFBarcodeStamp;
                        break;
                    case StampType.Mask:
                        pdfStamp = stamp as PDFMaskStamp;
                        break;
                    default: 
                        pdfStamp = stamp as PDFTextStamp;
                        break;
                }
            }

            if (pdfStamp != null && !ReadOnlyAttribute.No.Equals(TypeDescriptor.GetAttributes(pdfStamp)[typeof(ReadOnlyAttribute)]))
            {
                // Adds ReadOnly(false) through TypeDescriptor for this instance, so the grid
                // offers the stamp's properties for editing.
                TypeDescriptor.AddAttributes(pdfStamp, new Attribute[]
                {
                    new ReadOnlyAttribute(false)
                });
            }

            this.zonePropertyGrid.SelectedObject = pdfStamp;
        }

        /// <summary>
        /// Order matters. AddZone pairs the new annotation first, so the SelectedAnnotation setter
        /// can find its stamp. MoveOrResizeAnnotation then copies the drawn rectangle into the
        /// stamp's coordinates.
        /// </summary>
        private void ManualAnnotationAdd(PDFHighlightAnnotation annotation)
        {
            if (annotation != null)
            {
                this.AddZone(annotation);
                this.SelectedAnnotation = annotation;
                EditedAnnotation = annotation;
                this.MoveOrResizeAnnotation(annotation);
            }
        }

        /// <summary>
        /// Select annotation.
        /// </summary>
        /// <param name="selectedAnnotation"></param>
        private void SelectAnnotation(PDFHighlightAnnotation selectedAnnotation)
        {
            // Sets the selection state first, then highlights the annotation in the view, which
            // takes select work mode.
            if (selectedAnnotation != null)
            {
                SelectedAnnotation = selectedAnnotation;
                this.ZoneModeIsAdding = false;
                this.pdfPageView.SelectAnnotation(selectedAnnotation);
            }
        }

        /// <summary>
        /// Shows the annotation's context menu.
        /// </summary>
        /// <param name="e">Arguments</param>
        private void ShowAnnotationContextmenu(AnnotationContextMenuEventArgs e)
        {
            // The menu is built on first use and kept for later calls.
            if (contextMenu == null)
            {
                contextMenu = GetAnnotationContextMenu();
            }

            if (contextMenu != null)
            {
                contextMenu.Show(pdfPageView, e.MousePosition.X, e.MousePosition.Y);
            }
        }

        /// <summary>
        /// Gets the annotation's context menu.
        /// </summary>
        /// <returns>ContextMenuStrip</returns>
        private ContextMenuStrip GetAnnotationContextMenu()
        {
            // The item text is read from STR_RemoveZone when the menu is built.
            ContextMenuStrip menu = new ContextMenuStrip();

            menu.Name = "ctxMenuAnnotation";
            menu.Size = new Size(256, 48);

            ToolStripMenuItem deleteAnnotationToolStripMenuItem;
            deleteAnnotationToolStripMenuItem = new ToolStripMenuItem();
            {
                deleteAnnotationToolStripMenuItem.Name = "deleteAnnotationToolStripMenuItem";
                deleteAnnotationToolStripMenuItem.Text = STR_RemoveZone;
                deleteAnnotationToolStripMenuItem.Visible = true;
                // The delete acts on SelectedAnnotation, not on the annotation under the mouse.
                deleteAnnotationToolStripMenuItem.Click += new EventHandler(deleteAnnotationToolStripMenuItem_Click);
            }

            menu.Items.Add(deleteAnnotationToolStripMenuItem);

            return menu;
        }

        /// <summary>
        /// Creates a stamp of the type checked in the Zones menu, gives it an unused name, pairs it
        /// and lists it. The combo is selected here only without an annotation or for the first
        /// item; otherwise the caller's selection does it.
        /// </summary>
        private void AddZone(PDFHighlightAnnotation annotation)
        {
            PDFStamp pdfStamp = StampCreator();
            pdfStamp.Name = GetUniqueZoneName();

            this.PairUpStampAndAnnotation(pdfStamp as IPDFStamp, annotation);
            zoneListComboBox.Items.Add(pdfStamp);
            zoneListComboBox.Enabled = true;

            if ((annotation == null) || zoneListComboBox.Items.Count == 1)
            {
                zoneListComboBox.SelectedItem = pdfStamp;
            }
        }

        private PDFStamp StampCreator()
        {
            // Barcode is checked before mask, and text is the fallback. The menu click handlers
            // keep exactly one of them checked.
            if (this.menuStampBarcode.Checked)
            {
                return new PDFBarcodeStamp(this.PlugInMain.ScanToPDFInstance);
            }
            else if (this.menuStampMask.Checked)
            {
                return new PDFMaskStamp(this.PlugInMain.ScanToPDFInstance);
            }
            else
            {
                return new PDFTextStamp(this.PlugInMain.ScanToPDFInstance);
            }
            
        }

        /// <summary>
        /// Tries Zone1, Zone2 and so on until a name is free. Example: with Zone1 and Zone3 listed,
        /// the second try returns Zone2.
        /// </summary>
        private string GetUniqueZoneName()
        {
            string ret = null;
            int i = 1;

            do
            {
                ret = String.Format("Zone{0}", i);
                i++;
            } while (this.ZoneListComboContainsKey(ret));

            return ret;
        }

        private bool ZoneListComboContainsKey(string zoneName)
        {
            // Every combo item is expected to be a stamp; any other item makes the as-cast null
            // and the Name access throw.
            foreach (object o in zoneListComboBox.Items)
            {
                if ((o as IPDFStamp).Name == zoneName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Refresh listbox when name has changed.
        /// </summary>
        private void RefreshZoneListBox()
        {
            // Resetting DisplayMember makes the combo re-read every item's Name, so a rename shows
            // up. The flag keeps the resulting index changes from reselecting annotations, and the
            // old selection is restored.
            this.actOnZoneListComboBoxIndexChange = false;

            object selectedItem = zoneListComboBox.SelectedItem;
            zoneListComboBox.DisplayMember = String.Empty;
            zoneListComboBox.DisplayMember = CSTName;
            zoneListComboBox.SelectedItem = selectedItem;

            this.actOnZoneListComboBoxIndexChange = true;
        }
        #endregion Private methods

        #region I/O

        private void LoadSettings()
        {
            this.ofd.FileName = String.Empty;
            this.ofd.Filter = STR_SettingsFileFilter;
            this.ofd.DefaultExt = "xml";
            if (this.ofd.ShowDialog() == DialogResult.OK)
            {
                LoadSettings(this.ofd.FileName, true);
            }
        }

        /// <summary>
        /// A missing file is ignored. Otherwise the settings object is replaced by one read from
        /// the XML, and reload rebuilds the combo and annotations from it.
        /// </summary>
        private void LoadSettings(string settingsPath, bool reload)
        {
            if (File.Exists(settingsPath))
            {
                this.EditedSettings = new PageStamperSettings(this.PlugInMain);
                this.EditedSettings.LoadFromXMLFile(settingsPath);

                if (reload)
                {
                    if (this.CurrentPDFPage != null)
                    {
                        foreach (PDFHighlightAnnotation oldAnnotation in this.editedFlds.Values)
                        {
                            if (oldAnnotation != null)
                            {
                                this.CurrentPDFPage.Annotations.Remove(oldAnnotation);
                            }
                        }
                    }

                    this.SelectedAnnotation = null;
                    LoadData();
                }
            }
        }

        /// <summary>
        /// Replaces the stamp list with the dictionary's keys, so removed zones disappear and added
        /// ones appear. The order follows the dictionary, not the combo.
        /// </summary>
        private void FlushData(PageStamperSettings settings)
        {
            settings.StampFieldList.Clear();

            // Put it back again
            foreach (IPDFStamp key in this.editedFlds.Keys)
            {
                settings.StampFieldList.Add(key);
            }
        }

        private void SaveSettings(string settingsPath)
        {
            // Flushing first makes the file reflect the zones as currently edited.
            FlushData(this.EditedSettings);
            this.EditedSettings.SaveToXMLFile(settingsPath);
        }

        private void LoadTemplate()
        {
            // The dialog starts in the templates folder with the stored template path.
            this.ofd.FileName = this.EditedSettings.TemplatePath;
            this.ofd.Filter = this.STR_PDFFilesFilter;
            this.ofd.DefaultExt = "pdf";
            this.ofd.InitialDirectory = this.PlugInMain.ScanToPDFInstance.TemplatesFolder;
            if (this.ofd.ShowDialog() == DialogResult.OK)
            {
                string templatePath = this.ofd.FileName;

                if (!String.IsNullOrEmpty(templatePath))
                {
                    // Convert to a relative path
                    if (Path.IsPathRooted(templatePath))
                    {
                        // The path is stored relative to the templates folder, and
                        // AbsoluteTemplatePath rebuilds it for loading.
                        templatePath = GlobalHelper.AbsoluteToRelativePath(this.PlugInMain.ScanToPDFInstance.TemplatesFolder, templatePath);
                    }

                    this.EditedSettings.TemplatePath = templatePath;
                    // Passes true so the existing stamps get annotations on the new page.
                    SetTemplate(this.EditedSettings.AbsoluteTemplatePath, true);
                }
            }
        }

        /// <summary>
        /// Loads the template and makes its first page the only editing page. The warning label and
        /// the Zones menu depend on whether that page is viewable. An empty or missing path leaves
        /// no current page.
        /// </summary>
        private void SetTemplate(string templatePath, bool loadData)
        {
            bool templateIsViewable = false;
            if (!String.IsNullOrEmpty(templatePath) && File.Exists(templatePath))
            {
                this.pdfDocument.Load(templatePath);

                if (this.pdfDocument != null && this.pdfDocument.Pages.Count > 0)
                {
                    this.pdfPageView.PageNumber = 0;
                    CurrentPDFPage = this.pdfDocument.Pages[0];

                    if (CurrentPDFPage != null)
                    {
                        if (loadData)
                        {
                            this.FlushData(this.EditedSettings);
                            this.LoadData();
                        }

                        // Fit height is set first; SetRendering then applies the zoom chosen in
                        // the box.
                        this.pdfPageView.ZoomMode = PDFZoomMode.FitHeight;
                        this.SetRendering(tcbxZoom.Text);

                        templateIsViewable = true;
                    }
                }
            }
            else
            {
                CurrentPDFPage = null;
            }

            this.loadTemplateWarningLabel.Visible = !templateIsViewable;
            this.menuZoneEditingMode.Enabled = templateIsViewable;
        }

        private void SetRendering(string rendering)
        {
            // The comparison ignores case and matches the localised labels.
            if (String.Compare(rendering, STR_Width, true) == 0)
            {
                pdfPageView.ZoomMode = PDFZoomMode.FitWidth;
            }
            else if (String.Compare(rendering, STR_Height, true) == 0)
            {
                pdfPageView.ZoomMode = PDFZoomMode.FitHeight;
            }
            else // Percentage
            {
                pdfPageView.ZoomMode = PDFZoomMode.Custom;
                // Only list entries reach this parse, because the zoom box is a drop-down list.
                pdfPageView.Zoom = float.Parse(rendering);
            }
        }
        #endregion I/O

        #region Event handlers

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // Runs before the dialog closes with the button's OK result; Cancel skips this, so
            // zone edits are not written into EditedSettings.
            FlushData(this.EditedSettings);
        }

        private void tcbxZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetRendering(tcbxZoom.Text);
        }

        private void pdfPageView_AnnotationContextMenu(object sender, AnnotationContextMenuEventArgs e)
        {
            ShowAnnotationContextmenu(e);
        }

        private void deleteAnnotationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveAnnotation(this.SelectedAnnotation);
        }

        private void pdfPageView_AnnotationClick(object sender, AnnotationClickEventArgs e)
        {
            // Only highlight annotations are zones; clicks on any other annotation are ignored.
            if (e.Annotation is PDFHighlightAnnotation)
            {
                this.SelectedAnnotation = (PDFHighlightAnnotation) e.Annotation;
            }
        }

        private void zoneListComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stamps without an annotation change nothing here, because there is nothing to select
            // in the view.
            if (this.actOnZoneListComboBoxIndexChange)
            {
                IPDFStamp stamp = zoneListComboBox.SelectedItem as IPDFStamp;
                if (stamp != null)
                {
                    PDFHighlightAnnotation annotation = GetAnnotationFromStamp(stamp);
                    if (annotation != null)
                    {
                        SelectAnnotation(annotation);
                    }
                }
            }
        }

        private void cmdRemove_Click(object sender, EventArgs e)
        {
            RemoveAnnotation(this.SelectedAnnotation);
        }

        private void pdfPageView_AfterAnnotationAdd(object sender, AfterAnnotationAddEventArgs e)
        {
            // A rectangle the user draws in add mode becomes a new zone.
            if (e.Annotation is PDFHighlightAnnotation)
            {
                ManualAnnotationAdd(e.Annotation as PDFHighlightAnnotation);
            }
        }

        private void pdfPageView_AfterAnnotationMove(object sender, AfterAnnotationMoveEventArgs e)
        {
            // Moves and resizes share one path: the stamp's coordinates are recomputed from the
            // annotation's new rectangle.
            if (e.Annotation is PDFHighlightAnnotation)
            {
                MoveOrResizeAnnotation(e.Annotation as PDFHighlightAnnotation);
            }
        }

        private void pdfPageView_AfterAnnotationResize(object sender, AfterAnnotationResizeEventArgs e)
        {
            if (e.Annotation is PDFHighlightAnnotation)
            {
                MoveOrResizeAnnotation(e.Annotation as PDFHighlightAnnotation);
            }
        }

        private void loadTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadTemplate();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadSettings();
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The first plain save asks for a file, and cancelling that dialog aborts the save.
            // Later saves reuse the chosen path.
            if (String.IsNullOrEmpty(this.SettingsXMLFilePath))
            {
                this.sfd.FileName = String.Empty;
                this.sfd.Filter = STR_SettingsFileFilter;
                this.sfd.DefaultExt = "xml";
                if (this.sfd.ShowDialog() == DialogResult.OK)
                {
                    this.SettingsXMLFilePath = this.sfd.FileName;
                }
                else
                {
                    return;
                }
            }

            if (!String.IsNullOrEmpty(this.SettingsXMLFilePath))
            {
                SaveSettings(this.SettingsXMLFilePath);
            }
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Always asks, starting from the last path. Cancelling keeps that path and saves
            // nothing.
            this.sfd.FileName = this.SettingsXMLFilePath;
            this.sfd.Filter = STR_SettingsFileFilter;
            this.sfd.DefaultExt = "xml";
            if (this.sfd.ShowDialog() == DialogResult.OK)
            {
                this.SettingsXMLFilePath = this.sfd.FileName;
            }
            else
            {
                return;
            }

            if (!String.IsNullOrEmpty(this.SettingsXMLFilePath))
            {
                SaveSettings(this.SettingsXMLFilePath);
            }
        }

        private void zonePropertyGrid_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            GridItem oldItem = e.OldSelection;
            // When the user leaves the Name row, its value is copied into the annotation's
            // Contents so the view's text follows the stamp name.
            if (oldItem != null && oldItem.Label == CSTName && this.SelectedAnnotation != null)
            {
                this.SelectedAnnotation.Contents = (string) oldItem.Value;
            }
        }

        private void menuZonesEdit_CheckedChanged(object sender, EventArgs e)
        {
            // The two Zones mode items act as a radio pair. Each check change re-enters
            // ZoneModeIsAdding, which resets both checks to one consistent state.
            this.ZoneModeIsAdding = !this.menuZonesEdit.Checked;
        }

        private void menuZonesAdd_CheckedChanged(object sender, EventArgs e)
        {
            this.ZoneModeIsAdding = this.menuZonesAdd.Checked;
        }

        private void menuZonesEdit_Click(object sender, EventArgs e)
        {
            // Setting both checks covers a click on an item that is already checked, where only
            // one CheckedChanged would fire.
            this.menuZonesEdit.Checked = true;
            this.menuZonesAdd.Checked = false;
        }

        private void menuZonesAdd_Click(object sender, EventArgs e)
        {
            this.menuZonesAdd.Checked = true;
            this.menuZonesEdit.Checked = false;
        }

        private void zonePropertyGrid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            // Only a rename changes the combo text, so only then is it re-bound.
            if (e.ChangedItem.Label == STR_ZoneName)
            {
                RefreshZoneListBox();
            }
        }

        private void menuStampText_Click(object sender, EventArgs e)
        {
            // The three stamp-type items form a radio group. They affect only zones created
            // afterwards through StampCreator.
            this.menuStampText.Checked = true;
            this.menuStampMask.Checked = false;
            this.menuStampBarcode.Checked = false;
        }

        private void menuStampMask_Click(object sender, EventArgs e)
        {
            this.menuStampMask.Checked = true;
            this.menuStampText.Checked = false;
            this.menuStampBarcode.Checked = false;
        }

        private void menuStampBarcode_Click(object sender, EventArgs e)
        {
            this.menuStampBarcode.Checked = true;
            this.menuStampText.Checked = false;
            this.menuStampMask.Checked = false;
        }
        #endregion Event handlers
    }
}
