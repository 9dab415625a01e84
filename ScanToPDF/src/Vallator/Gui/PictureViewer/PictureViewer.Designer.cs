namespace Vallator.Gui.PictureViewer
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using ScanToPDF;
    using Vallator.Core;
    using Vallator.Core.Localisation;
    using ScanToPDF.Core;
    using ScanToPDF.UI;

    /// <summary>
    /// A user control used to display images
    /// </summary>
    [DefaultEvent("Scroll"), DefaultProperty("Image")]
    public class PictureViewer : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.ContextMenuStrip tbImageSelectionOptionsMenu;
        private System.Windows.Forms.ToolStripMenuItem zoomMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mgMenuItem;
        private IResourcer Resourcer;
        public List<Image> MenuImages;
        public System.Drawing.Rectangle ZoomedInPixelRectangle;
        public event System.EventHandler<ImageRotateEventArgs> ImageRotate;
        public event System.EventHandler ImageDelete;
        public event System.EventHandler ImageSave;
        public event System.EventHandler ImageDeskew;
        public event System.EventHandler ImageRestore;
        public event System.EventHandler<RubberBandSelectEventArgs> ImageSelect;
        public event System.EventHandler<RubberBandSelectEventArgs> ImageClick;

        private System.Collections.Hashtable floatingDisplayWindows = new System.Collections.Hashtable();
        private EnumHelper imageRenderingTranslator;
        private const string cstZoom = "Zoom:";
        private const string cstWholePage = "Whole Page";
        private const string cstWidth = "Width";
        private const string cstHeight = "Height";
        private const string cstRotateClockWise = "Rotate clockwise";
        private const string cstRotateAntiClockWise = "Rotate anti-clockwise";
        private const string cstDeleteImage = "Delete image";
        private const string cstSaveImage = "Save image";
        private const string cstLayout = "Layout";
        private string[] renderingDisplayStrings = new string[] { cstWholePage, cstWidth, cstHeight, "200%", "100%", "75%", "50%", "25%", };
        #region Form Controls

        private ImageDisplay imageDisplay;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStripBar;
        private System.Windows.Forms.ToolStripMenuItem prevCheckedMenuItem;
        private string sMiLayout = string.Empty;
        private System.Windows.Forms.ToolStripLabel renderingToolStripLabel;
        private System.Windows.Forms.ToolStripComboBox renderingToolStripListBox;
		private System.Windows.Forms.ToolStripButton tbRestore;
		private System.Windows.Forms.ToolStripButton tbDeskew;
		private System.Windows.Forms.ToolStripButton tbRotateClockwise;
		private System.Windows.Forms.ToolStripButton tbRotateAntiClockwise;
		private System.Windows.Forms.ToolStripButton tbDelete;
		private System.Windows.Forms.ToolStripButton tbCopy;

        #endregion

        #region Constructor and Destructors
        public PictureViewer()
        {
            // Populates the translator object with the translations of the rendering strings
            imageRenderingTranslator = new EnumHelper(typeof(ImageRendering), renderingDisplayStrings);

            InitializeComponent();
            this.renderingToolStripLabel.Text = cstZoom;

            // Populate the combo box
            renderingToolStripListBox.Items.AddRange(imageRenderingTranslator.DisplayStrings);

            // Set up some default values that can be overridden by consumers of this class.
            this.SuspendLayout();
            this.imageDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DoRotateBeforeEvent = true;
            this.ToolBarAttached = true;
            this.renderingToolStripListBox.SelectedIndexChanged += new EventHandler(this.renderingComboBox_SelectedIndexChanged);
            this.renderingToolStripListBox.Validating += new CancelEventHandler(renderingComboBox_Validating);
            this.renderingToolStripListBox.KeyDown += new KeyEventHandler(renderingComboBox_KeyDown);
            this.ResumeLayout();
        }

        public void LoadResources(IResourcer resourcer)
        {
            if (resourcer != null)
            {
                Resourcer = resourcer;
                imageDisplay.Resourcer = resourcer;
                Size sz = new System.Drawing.Size(16, 16);
                MenuImages = Resourcer.GetImageList("ImageEditor", typeof(ImageEditorIconsIndexEnum), sz);
                if (MenuImages != null)
                {
                    this.tbRotateAntiClockwise.Image = MenuImages[0];
                    this.tbRotateClockwise.Image = MenuImages[1];
                    this.tbDelete.Image = MenuImages[2];
                    this.tbCopy.Image = MenuImages[3];
                    this.tbDeskew.Image = MenuImages[5];
                    this.tbRestore.Image = MenuImages[4];
                }
            }
        }

        public void LoadLanguageDependentResources(ILocaliser localiser)
        {
            try
            {
                // Renderings
                this.renderingToolStripLabel.Text = localiser.ResourceString("PictureViewer.RenderingLabel.Text");
                string[] resourceRenderingStrings = new string[] {localiser.ResourceString("PictureViewer.Rendering.Whole"),
                                                  localiser.ResourceString("PictureViewer.Rendering.Width"),
                                                  localiser.ResourceString("PictureViewer.Rendering.Height"),
                                                  "200%", "100%", "75%", "50%", "25%",
                                            };
                imageRenderingTranslator = new EnumHelper(typeof(ImageRendering), resourceRenderingStrings);
                this.renderingToolStripListBox.Items.Clear();
                this.renderingToolStripListBox.Items.AddRange(imageRenderingTranslator.DisplayStrings);
                SetImageRenderingComboValue(this.ImageRendering);

                // Get any translated strings from the Language Resources and apply to the tool bar
                foreach (ToolStripItem uci in this.toolStripBar.Items)
                {
                    // Text
                    string resourceString = localiser.ResourceString("PictureViewer.ToolBar." + uci.Name.ToString() + ".Text");
                    if (resourceString != null)
                        uci.Text = resourceString;

                    // ToolTipText
                    resourceString = localiser.ResourceString("PictureViewer.ToolBar." + uci.Name.ToString() + ".ToolTip");
                    if (resourceString != null)
                        uci.ToolTipText = resourceString;
                }

            }
            catch (Exception innerErr)
            {
                MessageBox.Show(innerErr.Message);
            }

            sMiLayout = localiser == null ? cstLayout : localiser.ResourceString("PictureViewer.RenderingLabel.Text");
        }

        public System.Windows.Forms.ToolStrip ToolStrip { get { return this.toolStripBar; } }

        /// <summary>
        /// Set the picturebox toolbar visible or hidden
        /// </summary>
        private bool toolBarAttached = true;
        public bool ToolBarAttached
        {
            get { return this.toolBarAttached; }
            set
            {
                this.toolBarAttached = value;

                this.SuspendLayout();
                if (value)
                {
                    this.toolStripBar.Dock = System.Windows.Forms.DockStyle.None;
                    this.toolStripBar.Location = new System.Drawing.Point(this.ClientSize.Width - this.toolStripBar.Width, 0);
                    this.imageDisplay.Anchor = AnchorStyles.None;
                    this.imageDisplay.Top = this.toolStripBar.Top + this.toolStripBar.Height;
                    this.imageDisplay.Left = ClientRectangle.Left;
                    this.imageDisplay.Width = ClientRectangle.Width;
                    this.imageDisplay.Height = this.ClientRectangle.Height - this.imageDisplay.Top;
                    this.imageDisplay.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    try
                    {
                        this.Controls.Add(this.toolStripBar);
                    }
                    catch { }
                }
                else
                {
                    this.imageDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
                    try
                    {
                        this.Controls.Remove(this.toolStripBar);
                    }
                    catch { }
                }
                this.ResumeLayout();
            }
        }

		private string previousRendering = string.Empty;

        public ImageRendering ImageRendering
        {
            get { return imageDisplay.ImageRendering; }
            set
            {
				imageDisplay.ImageRendering = value;
                SetImageRenderingComboValue(value);
				previousRendering = this.renderingToolStripListBox.Text;
            }
        }

        /// <summary>
        /// Set whether the rotation should be performed by this control. Set "false" for if the image
        /// does not need rotating - for example, a scanned image that has already been rotated by the
        /// scanner driver. If this value is set to "true" then the rotation will be done by this class and
        /// separate event handling is not nnecessary.
        /// </summary>
        public bool DoRotateBeforeEvent { get; set; }

        public void EnableDeleteButton(bool flag)
        {
            this.tbDelete.Enabled = flag;
        }

        public bool Selectable
        {
            get
            {
                return (this.imageDisplay.Selectable);
            }
            set
            {
                this.imageDisplay.Selectable = value;
            }
        }

        public SelectionMode SelectionMode
        {
            get
            {
                return (this.imageDisplay.SelectionMode);
            }
            set
            {
                this.imageDisplay.SelectionMode = value;
            }
        }


        public System.Drawing.Drawing2D.SmoothingMode SmoothingMode
        {
            get
            {
                return (this.imageDisplay.SmoothingMode);
            }
            set
            {
                this.imageDisplay.SmoothingMode = value;
            }
        }

        /// <summary>
        /// Get or Set the CompositingQuality value used when the image is re-drawn
        /// </summary>
        public System.Drawing.Drawing2D.CompositingQuality CompositingQuality
        {
            get
            {
                return (this.imageDisplay.CompositingQuality);
            }
            set
            {
                this.imageDisplay.CompositingQuality = value;
            }
        }

        /// <summary>
        /// Get or Set the InterpolationMode value used when the image is re-drawn
        /// </summary>
        public System.Drawing.Drawing2D.InterpolationMode InterpolationMode
        {
            get
            {
                return (this.imageDisplay.InterpolationMode);
            }
            set
            {
                this.imageDisplay.InterpolationMode = value;
            }
        }

        /// <summary>
        /// Set or get the image document being displayed
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                return (this.imageDisplay.Image);
            }
            set
            {
                this.imageDisplay.Image = value;
                EnableToolbarItems(value != null);
                this.SelectionImagePixelRectangle = Rectangle.Empty;
            }
        }

        /// <summary>
        /// Get or set the PictureBox border
        /// </summary>
        public System.Windows.Forms.BorderStyle ImageBorderStyle
        {
            get
            {
                return (this.imageDisplay.BorderStyle);
            }
            set
            {
                this.imageDisplay.BorderStyle = value;
            }
        }

        /// <summary>
        /// Get or set the image pixel rectangle that is selected
        /// </summary>
        public System.Drawing.Rectangle SelectionImagePixelRectangle
        {
            get
            {
                return (this.imageDisplay.SelectionImagePixelRectangle);
            }
            set
            {
                this.imageDisplay.SelectionImagePixelRectangle = value;
            }
        }

        /// <summary>
        /// Retrieves a ToolStripMenuItem that can be used as a drop-down sub menu to allow
        /// the rendering to be selected via the menu
        /// </summary>
        public ToolStripMenuItem ZoomMenuItem
        {
            get
            {
                System.Windows.Forms.ToolStripMenuItem zoomMenu =
                    new ToolStripMenuItem(sMiLayout);
                foreach (object displayText in renderingToolStripListBox.Items)
                {
                    System.Windows.Forms.ToolStripMenuItem menuEntry =
                        new System.Windows.Forms.ToolStripMenuItem(displayText.ToString(), null, ChangeRendering);
                    if (menuEntry.Text == renderingToolStripListBox.Text)
                    {
                        prevCheckedMenuItem = menuEntry;
                        prevCheckedMenuItem.Checked = true;
                    }
                    zoomMenu.DropDownItems.Add(menuEntry);
                }
                return zoomMenu;
            }
        }
        private void ChangeRendering(object sender, System.EventArgs e)
        {
            if (prevCheckedMenuItem != null)
            {
                prevCheckedMenuItem.Checked = false;
            }
            ((System.Windows.Forms.ToolStripMenuItem)sender).Checked = true;
            prevCheckedMenuItem = (System.Windows.Forms.ToolStripMenuItem)sender;
            renderingToolStripListBox.Text = ((System.Windows.Forms.ToolStripMenuItem)sender).Text;
        }

        #endregion

        private void SetupToolBar()
        {

        }

        /// <summary>
        /// Enable or disable the toolbar
        /// </summary>
        /// <param name="flag">True to enable</param>
        public void EnableToolbarItems(bool flag)
        {
        }

        /// <summary>
        /// Called from context menu and tool bar buttons
        /// </summary>
        /// <param name="buttonName">Name of the button being clicked</param>
        public void ButtonClick(string buttonName)
        {
            if (buttonName == "tbRestore")
            {
                if (ImageRestore != null)
                    ImageRestore(this, null);
            }
            else if (buttonName == "tbRotateClockwise")
            {
                if (DoRotateBeforeEvent)
                {
                    this.imageDisplay.Rotate(RotateFlipType.Rotate90FlipNone);
                }
                if (ImageRotate != null)
                    ImageRotate(this, new ImageRotateEventArgs(RotateFlipType.Rotate90FlipNone));
            }
            else if (buttonName == "tbRotateAntiClockwise")
            {
                if (DoRotateBeforeEvent)
                {
                    this.imageDisplay.Rotate(RotateFlipType.Rotate270FlipNone);
                }
                if (ImageRotate != null)
                    ImageRotate(this, new ImageRotateEventArgs(RotateFlipType.Rotate270FlipNone));
            }
            else if (buttonName == "tbDelete")
            {
                if (ImageDelete != null)
                    ImageDelete(this, null);
            }
            else if (buttonName == "tbSave")
            {
                if (ImageSave != null)
                    ImageSave(this, null);
            }
            else if (buttonName == "tbDeskew")
            {
                if (ImageDeskew != null)
                    ImageDeskew(this, null);
            }
            else if (buttonName == "tbCopy")
            {
                // Copy current image to the clipboard
                this.imageDisplay.CopyToClipBoard(imageDisplay.SelectionImagePixelRectangle, true);
            }
        }
        /// <summary>
        /// This handler only fires when the selected index changes - in other words, when the user selects a new value from the 
        /// drop-down list.
        /// </summary>
        private void renderingComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ImageRendering imageRendering = ImageRendering.WholeImage;
			imageRendering = (ImageRendering)imageRenderingTranslator.GetInternalValueFromDisplayText(this.renderingToolStripListBox.Text);

            this.imageDisplay.ImageRendering = imageRendering;
        }


        private void SetImageRenderingComboValue(ImageRendering imageRendering)
        {
            if (imageRendering != ImageRendering.Zoomed)
            {
                try
                {
                    this.renderingToolStripListBox.SelectedIndex = this.imageRenderingTranslator.GetIndexFromInternalValue(imageRendering);
                }
                catch { }
            }
        }

        private void zoomMenuItem_Click(object sender, EventArgs e)
        {
            SetContextMenuOption((System.Windows.Forms.ToolStripMenuItem)sender);
        }

        private void mgMenuItem_Click(object sender, EventArgs e)
        {
            SetContextMenuOption((System.Windows.Forms.ToolStripMenuItem)sender);
        }

        private void SetContextMenuOption(System.Windows.Forms.ToolStripMenuItem selectedMenuEntry)
        {
            this.zoomMenuItem.Checked = (this.zoomMenuItem == selectedMenuEntry);
            this.mgMenuItem.Checked = (this.mgMenuItem == selectedMenuEntry);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PictureViewer));
            this.tbImageSelectionOptionsMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.zoomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mgMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripBar = new System.Windows.Forms.ToolStrip();
            this.tbCopy = new System.Windows.Forms.ToolStripButton();
            this.tbDeskew = new System.Windows.Forms.ToolStripButton();
            this.tbRestore = new System.Windows.Forms.ToolStripButton();
            this.tbDelete = new System.Windows.Forms.ToolStripButton();
            this.tbRotateClockwise = new System.Windows.Forms.ToolStripButton();
            this.tbRotateAntiClockwise = new System.Windows.Forms.ToolStripButton();
            this.renderingToolStripListBox = new System.Windows.Forms.ToolStripComboBox();
            this.renderingToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.imageDisplay = new ImageDisplay();
            this.tbImageSelectionOptionsMenu.SuspendLayout();
            this.toolStripBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbImageSelectionOptionsMenu
            // 
            this.tbImageSelectionOptionsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomMenuItem,
            this.mgMenuItem});
            this.tbImageSelectionOptionsMenu.Name = "tbImageSelectionOptionsMenu";
            this.tbImageSelectionOptionsMenu.Size = new System.Drawing.Size(165, 48);
            // 
            // zoomMenuItem
            // 
            this.zoomMenuItem.Checked = true;
            this.zoomMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.zoomMenuItem.Name = "zoomMenuItem";
            this.zoomMenuItem.Size = new System.Drawing.Size(164, 22);
            this.zoomMenuItem.Text = "Zoom";
            this.zoomMenuItem.Click += new System.EventHandler(this.zoomMenuItem_Click);
            // 
            // mgMenuItem
            // 
            this.mgMenuItem.Name = "mgMenuItem";
            this.mgMenuItem.Size = new System.Drawing.Size(164, 22);
            this.mgMenuItem.Text = "Magnifying glass";
            this.mgMenuItem.Click += new System.EventHandler(this.mgMenuItem_Click);
            // 
            // toolStripBar
            // 
            this.toolStripBar.Anchor = ((AnchorStyles)(AnchorStyles.Right | AnchorStyles.Top));
            this.toolStripBar.AutoSize = false;
            this.toolStripBar.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripBar.CanOverflow = false;
            this.toolStripBar.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbCopy,
            this.tbDeskew,
            this.tbRestore,
            this.tbDelete,
            this.tbRotateClockwise,
            this.tbRotateAntiClockwise,
            this.renderingToolStripListBox,
            this.renderingToolStripLabel});
            this.toolStripBar.Location = new System.Drawing.Point(224, 0);
            this.toolStripBar.Name = "toolStripBar";
            this.toolStripBar.Size = new System.Drawing.Size(360, 25);
            this.toolStripBar.TabIndex = 7;
            this.toolStripBar.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripBar_ItemClicked);
            // 
            // tbCopy
            // 
            this.tbCopy.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbCopy.ImageTransparentColor = Color.Magenta;
            this.tbCopy.Name = "tbCopy";
            this.tbCopy.Size = new System.Drawing.Size(23, 22);
            this.tbCopy.Visible = false;
            // 
            // tbDeskew
            // 
            this.tbDeskew.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbDeskew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbDeskew.ImageTransparentColor = Color.Magenta;
            this.tbDeskew.Name = "tbDeskew";
            this.tbDeskew.Size = new System.Drawing.Size(23, 22);
            this.tbDeskew.Visible = false;
            // 
            // tbRestore
            // 
            this.tbRestore.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbRestore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbRestore.ImageTransparentColor = Color.Magenta;
            this.tbRestore.Name = "tbRestore";
            this.tbRestore.Size = new System.Drawing.Size(23, 22);
            this.tbRestore.Visible = false;
            // 
            // tbDelete
            // 
            this.tbDelete.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbDelete.ImageTransparentColor = Color.Black;
            this.tbDelete.Name = "tbDelete";
            this.tbDelete.Size = new System.Drawing.Size(23, 22);
            this.tbDelete.Text = "toolStripButton1";
            // 
            // tbRotateClockwise
            // 
            this.tbRotateClockwise.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbRotateClockwise.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbRotateClockwise.ImageTransparentColor = Color.Black;
            this.tbRotateClockwise.Name = "tbRotateClockwise";
            this.tbRotateClockwise.Size = new System.Drawing.Size(23, 22);
            this.tbRotateClockwise.Text = "toolStripButton1";
            // 
            // tbRotateAntiClockwise
            // 
            this.tbRotateAntiClockwise.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbRotateAntiClockwise.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbRotateAntiClockwise.ImageTransparentColor = Color.Black;
            this.tbRotateAntiClockwise.Name = "tbRotateAntiClockwise";
            this.tbRotateAntiClockwise.Size = new System.Drawing.Size(23, 22);
            // 
            // renderingToolStripListBox
            // 
            this.renderingToolStripListBox.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.renderingToolStripListBox.Name = "renderingToolStripListBox";
            this.renderingToolStripListBox.Size = new System.Drawing.Size(121, 25);
            // 
            // renderingToolStripLabel
            // 
            this.renderingToolStripLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.renderingToolStripLabel.Name = "renderingToolStripLabel";
            this.renderingToolStripLabel.Size = new System.Drawing.Size(64, 22);
            this.renderingToolStripLabel.Text = "Rendering:";
            // 
            // imageDisplay
            // 
            this.imageDisplay.SuspendLayout();
            this.imageDisplay.AutoScrollMinSize = new System.Drawing.Size(304, 232);
            this.imageDisplay.BackColor = System.Drawing.SystemColors.Control;
            this.imageDisplay.BorderStyle = BorderStyle.FixedSingle;
            this.imageDisplay.CompositingQuality = CompositingQuality.Default;
            this.imageDisplay.Image = null;
            this.imageDisplay.ImageRendering = Vallator.Gui.PictureViewer.ImageRendering.WholeImage;
            this.imageDisplay.InterpolationMode = InterpolationMode.Default;
            this.imageDisplay.Location = new System.Drawing.Point(0, 40);
            this.imageDisplay.Name = "imageDisplay";
            this.imageDisplay.Selectable = false;
            this.imageDisplay.SelectionImagePixelRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.imageDisplay.SelectionMode = Vallator.Gui.PictureViewer.SelectionMode.Zoom;
            this.imageDisplay.Size = new System.Drawing.Size(304, 232);
            this.imageDisplay.SmoothingMode = SmoothingMode.AntiAlias;
            this.imageDisplay.TabIndex = 5;
            this.imageDisplay.Zoom = 1F;
            this.imageDisplay.ZoomedInPixelRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.imageDisplay.Zooming += new Vallator.Gui.PictureViewer.RenderingEventHandler(this.imageDisplay_Zooming);
            this.imageDisplay.ImageSelect += new System.EventHandler<RubberBandSelectEventArgs>(imageDisplay_ImageSelect);
            this.imageDisplay.ImageClick += new System.EventHandler<RubberBandSelectEventArgs>(imageDisplay_ImageClick);
            this.imageDisplay.ResumeLayout();
            // 
            // PictureViewer
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.imageDisplay);
            this.Controls.Add(this.toolStripBar);
            this.Name = "PictureViewer";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Size = new System.Drawing.Size(584, 392);
            this.tbImageSelectionOptionsMenu.ResumeLayout(false);
            this.toolStripBar.ResumeLayout(false);
            this.toolStripBar.PerformLayout();
            this.ResumeLayout(false);

        }

        void renderingComboBox_Validating(object sender, CancelEventArgs e)
        {
            string validatedEntry;
            if (IsValidRenderingComboEntry(out validatedEntry))
                this.renderingToolStripListBox.Text = validatedEntry;
            else
                e.Cancel = true;
        }

        private void renderingComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                string validatedEntry;
                if (IsValidRenderingComboEntry(out validatedEntry))
                {
                    this.renderingToolStripListBox.Text = validatedEntry;
					previousRendering = validatedEntry;
                }
                else
                    this.renderingToolStripListBox.Text = previousRendering;
                Refresh();
            }
        }

        private bool IsValidRenderingComboEntry(out string validatedValue)
        {
            string potentialValue = this.renderingToolStripListBox.Text;
            validatedValue = potentialValue;
            
            // Return true if the text starts matches any of the allowed translations
            if (Array.IndexOf(imageRenderingTranslator.DisplayStrings, potentialValue) > -1)
                return true;

            // If no match found, it has either been entered as a decimal (maybe with or without the
            // percent value attached), or hopefully an integer with the percent attached. 
            // If it is an integer without the percent attached, then put the percent on the end, after
            // checking that what is left is an integer.
            if (potentialValue.EndsWith("%"))
                potentialValue = potentialValue.Substring(0, potentialValue.Length - 1);
            else
                validatedValue = potentialValue + "%";

            // Check that this is an decimal string
            if (!GlobalHelper.IsDecimal(potentialValue))
                return false;

            double potentialAsDouble = Convert.ToDouble(potentialValue);
            if ((potentialAsDouble < 1) || (potentialAsDouble > 10000))
                return false;

            this.imageDisplay.ZoomOnRatio((float)potentialAsDouble / 100f, true);
            return true;
        }

        private void imageDisplay_Zooming(object sender, RenderingEventArgs e)
        {
            this.renderingToolStripListBox.Text = string.Format("{0:0%}", e.zoomFactor);
        }

        private void toolStripBar_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ButtonClick(e.ClickedItem.Name);
        }

        private void imageDisplay_ImageSelect(object sender, RubberBandSelectEventArgs e)
        {
            if ((this.ImageSelect != null) && (e.selectionMode == Vallator.Gui.PictureViewer.SelectionMode.Select))
                this.ImageSelect(sender, e);
        }

        private void imageDisplay_ImageClick(object sender, RubberBandSelectEventArgs e)
        {
            if (this.ImageClick != null)
                this.ImageClick(sender, e);
        }

                #region Clean up any resources being used.
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (imageDisplay != null)
                {
                    imageDisplay.Dispose();
                    imageDisplay = null;
                }

                ImageListHelper.Dispose(MenuImages);

                if(components != null)
                {
                    components.Dispose();
                    components = null;
                }

            }
            base.Dispose( disposing );
        }
        #endregion
    }

    public class SpecialPictureBox : ScrollableControl
    {
        private float _zoom = 1;
        private System.Windows.Forms.BorderStyle _borderStyle;
        private System.Drawing.Image _image;
        private SmoothingMode _smoothingMode = SmoothingMode.AntiAlias;
        private InterpolationMode _interpolationMode;
        private CompositingQuality _compositingQuality;
        /// <summary>
        /// Get or Set the border style of the control
        /// </summary>
        [Description("The border style")]
        [Category("Appearance")]
        public System.Windows.Forms.BorderStyle BorderStyle
        {
            get
            {
                return _borderStyle;
            }
            set
            {
                _borderStyle = value;

                this.RecreateHandle();

                this.Invalidate();
            }
        }

        /// <summary>
        /// Get or Set the image to display
        /// </summary>
        [Description("The image to be displayed")]
        [Category("Appearance")]
        public System.Drawing.Image Image
        {
            get
            {
                return _image;
            }
            set
            {
                if (_image != null && _image != value)
                {
                    _image.Dispose();
                    _image = null;
                }
                if (value == null)
                {
                    this.AutoScroll = false;
                    _image = null;
                    this.Invalidate();
                }
                else
                {
                    this.AutoScroll = true;
                    _image = value;
                    UpdateScaleFactor();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Get or Set the zoom factor (less than 1 = zoom out; mode than 1 = zoom in)
        /// </summary>
        [Category("Appearance"), Description("The zoom factor. Less than 1 to reduce. More than 1 to magnify.")]
        public float Zoom
        {
            get
            {
                return _zoom;
            }
            set
            {
                if (value < 0 || value < 0.00001)
                {
                    value = 0.00001f;
                }
                
                _zoom = value;
                UpdateScaleFactor();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Get or Set the interpolation mode used to smooth the image drawing
        /// </summary>
        [Category("Appearance"), Description("The interpolation mode used to smooth the drawing")]
        public InterpolationMode InterpolationMode
        {
            get
            {
                return _interpolationMode;
            }
            set
            {
                _interpolationMode = value;
            }
        }

        /// <summary>
        /// Get or Set the smoothing mode used to smooth the image drawing
        /// </summary>
        [Category("Appearance"), Description("The smoothing mode used to smooth the drawing")]
        public SmoothingMode SmoothingMode
        {
            get
            {
                return _smoothingMode;
            }
            set
            {
                _smoothingMode = value;
            }
        }

        /// <summary>
        /// Get or Set the compositing quality used to smooth the image drawing
        /// </summary>
        [Category("Appearance"), Description("The Compositing quality used to smooth the drawing")]
        public CompositingQuality CompositingQuality
        {
            get
            {
                return _compositingQuality;
            }
            set
            {
                _compositingQuality = value;
            }
        }

        public SpecialPictureBox()
        {
            this.SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                switch (_borderStyle)
                {
                    case System.Windows.Forms.BorderStyle.FixedSingle:
                        cp.Style |= 0x800000;
                        break;

                    case System.Windows.Forms.BorderStyle.Fixed3D:
                        cp.ExStyle |= 0x20000;
                        break;
                }
                return cp;
            }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (_image != null)
            {
                using (Matrix bitmapToDisplay = this.BitmapToDisplayMatrix)
                    e.Graphics.Transform = bitmapToDisplay;
                e.Graphics.InterpolationMode = _interpolationMode;
                e.Graphics.SmoothingMode = _smoothingMode;
                e.Graphics.CompositingQuality = _compositingQuality;

                // try catch was added to work around bug hit on VISTA release
                try
                {
                    e.Graphics.DrawImage(
                        _image,
                        new Rectangle(0, 0, _image.Width, _image.Height),
                        0, 0, _image.Width, _image.Height,
                        GraphicsUnit.Pixel);
                }
                catch (OutOfMemoryException)
                { }
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Get the bitmap-to-display space matrix
        /// </summary>
        public Matrix BitmapToDisplayMatrix
        {
            get
            {
                Matrix matrix = new Matrix(_zoom, 0, 0, _zoom, 0, 0);
                matrix.Translate(this.AutoScrollPosition.X / _zoom, this.AutoScrollPosition.Y / _zoom);
                return matrix;
            }
        }

        /// <summary>
        /// Get the display-to-bitmap space matrix
        /// </summary>
        public Matrix DisplayToBitmapMatrix
        {
            get
            {
                Matrix matrix = new Matrix(_zoom, 0, 0, _zoom, 0, 0);
                matrix.Invert();
                matrix.Translate(-this.AutoScrollPosition.X, -this.AutoScrollPosition.Y);
                return matrix;
            }
        }

        /// <summary>
        /// Convert a point from client space to image space
        /// </summary>
        public Point ClientToImage(Point pt)
        {
            Point[] points = new Point[] { pt };
            using (Matrix displayToBitmap = this.DisplayToBitmapMatrix)
                displayToBitmap.TransformPoints(points);
            return points[0];
        }

        /// <summary>
        /// Convert a rectangle from client space to image space
        /// </summary>
        public Rectangle ClientToImage(Rectangle rect)
        {
            using (Matrix displayToBitmap = this.DisplayToBitmapMatrix)
                return this.TransformRectangle(rect, displayToBitmap);
        }

        /// <summary>
        /// Convert a point from image space to client space
        /// </summary>
        public Point ImageToClient(Point pt)
        {
            Point[] points = new Point[] { pt };
            using (Matrix bitmapToDisplay = this.BitmapToDisplayMatrix)
                bitmapToDisplay.TransformPoints(points);
            return points[0];
        }

        /// <summary>
        /// Convert a rectangle from image space to client space
        /// </summary>
        public Rectangle ImageToClient(Rectangle rect)
        {
            using (Matrix bitmapToDisplay = this.BitmapToDisplayMatrix)
                return this.TransformRectangle(rect, bitmapToDisplay);
        }

        /// <summary>
        /// Sets a transform matrix for a rectangle and returns the normalized rectangle
        /// </summary>
        private Rectangle TransformRectangle(Rectangle rect, Matrix matrix)
        {
            Point[] points = new Point[] { 
                new Point(rect.Left, rect.Top),
                new Point(rect.Right, rect.Top),
                new Point(rect.Right, rect.Bottom),
                new Point(rect.Left, rect.Bottom)
            };
            matrix.TransformPoints(points);
            return Rectangle.FromLTRB(points[0].X, points[0].Y, points[2].X, points[2].Y);
        }

        /// <summary>
        /// Compute the scale factor
        /// </summary>
        private void UpdateScaleFactor()
        {
            if (_image == null)
            {
                this.AutoScrollMinSize = this.Size;
            }
            else
            {
                this.AutoScrollMinSize = new Size(
                    (int)(_image.Width * _zoom + 0.5f), (int)(_image.Height * _zoom + 0.5f));
            }
        }

    }
}
