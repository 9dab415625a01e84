/*
 * Shows a preferences panel with main modules and optional plugins in two icon list views, and
 * shows the selected entry's property page, description, version and load state on the right. A
 * click in a list goes through ActivateItem, which hides the previous page and fills the detail
 * area. On first use it also initialises and localises the new page, then makes its holder
 * ActivePluginHolder. SetCurrentPageGlobalProperties and RefreshEnableCmdText then decide which
 * profile, enable and restart controls are shown. Checkbox changes in the plugin list write each
 * holder's Loaded flag, and the isLoading flag keeps those handlers quiet until
 * ActivateInitialItem ends the loading phase. OK and Apply ask every initialised page to apply
 * itself and then raise SaveEventNotification; scanToPDFCore must be assigned before most members
 * run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Vallator.Core.Localisation;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using ScanToPDF.UI;
using ScanToPDFUI.WinForms.Controls;

namespace Vallator.Gui.OptionsDialog
{
    /// <summary>
    /// Implements ILocalisable so the host can push a new language; pages of plugins that are not
    /// shown are only marked stale and get localised when next activated.
    /// </summary>
    public class OptionsDialog : UserControl, ILocalisable
    {
        #region ListViewItemCheckboxComparer

        /// <summary>
        /// Orders plugin list items by check state or by caption. One instance serves as the plugin
        /// list view's ListViewItemSorter, so changing SortByChecked changes the result of the next
        /// Sort().
        /// </summary>
        private class ListViewItemCheckboxComparer : IComparer<ListViewItem>, System.Collections.IComparer
        {
            /// <summary>
            /// True puts checked items first; false sorts items by caption.
            /// </summary>
            public bool SortByChecked { get; set; }

            public ListViewItemCheckboxComparer(bool sortByChecked)
            {
                this.SortByChecked = sortByChecked;
            }

            public int Compare(ListViewItem x, ListViewItem y)
            {
                if (this.SortByChecked)
                {
                    // return reverse sort result to have List displayed in decending order
                    int checkedX = x.Checked ? 1 : 0;
                    // Negating the comparison puts checked items first: for a checked x and an
                    // unchecked y, 1.CompareTo(0) is 1, which becomes -1, so x sorts ahead; two
                    // items with the same state compare as equal.
                    return -checkedX.CompareTo(y.Checked ? 1 : 0);
                }
                else
                {
                    // String.CompareTo compares by the current culture, so captions sort the way
                    // that culture orders text.
                    return x.Text.CompareTo(y.Text);
                }
            }

            /// <summary>
            /// The non-generic entry point that ListView calls through ListViewItemSorter; it
            /// forwards to the typed overload.
            /// </summary>
            public int Compare(object x, object y)
            {
                return Compare(x as ListViewItem, y as ListViewItem);
            }
        }

        #endregion

        #region Persistent Data

        /// <summary>
        /// Public so the host can reach the buttons; SetHooks wires their clicks and
        /// ButtonsSaveOnly controls which of them are visible.
        /// </summary>
        public System.Windows.Forms.Button cmdApply;
        public System.Windows.Forms.Button cmdCancel;
        public System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Panel pagePanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        /// <summary>
        /// Once the DocTypeSettingsFrame setter has run, this is the same object as
        /// _DocTypeSettingsFrame, viewed as a Control placed in the bottom row of tableLayoutPanel.
        /// </summary>
        private System.Windows.Forms.Control docProfileSelectorControl;
        private ScanToPDF.Plugin.IDocumentProfileSelector _DocTypeSettingsFrame;
        /// <summary>
        /// Lists holders of every ModuleType other than Optional and has no checkboxes.
        /// </summary>
        private MyListView mainModulesListView;
        /// <summary>
        /// Lists Optional plugins, with checkboxes that mirror each holder's Loaded flag.
        /// </summary>
        private MyListView plugInListView;
        private Panel pluginsPanel;
        private Label moduleMainLabel;
        private Panel disabledPluginPanel;
        private PictureBox pluginIconPictureBox;
        private Label moduleLoadLabel;
        private Button cmdEnable;
        private Panel moduleLoadPanel;
        private Label profileDependencyLabel;
        private ToggleSwitch profileDependencyToggleSwitch;
        private Panel moduleDescriptionPanel;
        private Label moduleDescriptionLabel;
        private TransparentLinkLabel moduleDescriptionMoreLinkLabel;
        private Button cmdRestart;
        private ToggleSwitch enableDisableToggle;
        private ToolTip warningToolTip;
        private Button includeAllCheckBox;
        private Label moduleVersionLabel;
        private PictureBox freePictureBox;
        private TableLayoutPanel pluginDefTableLayoutPanel;
        private ToolStripMenuItem miSelectAllPlugins;
        private ToolStripMenuItem miDeselectAllPlugins;

        #endregion

        #region Transient Data

        /// <summary>
        /// Raised after the pages have applied their data and SaveEventNotification has run;
        /// ApplyClicked follows the same order for the Apply button.
        /// </summary>
        public event EventHandler OKClicked;
        public event EventHandler ApplyClicked;
        public event EventHandler CancelClicked;
        /// <summary>
        /// Raised only when the core reports SettingsUpdatable.
        /// </summary>
        public event EventHandler RestartClicked;
        /// <summary>
        /// Raised by Apply with a flag that tells whether OK or Apply started the save; Apply
        /// catches exceptions thrown by its handlers.
        /// </summary>
        public event EventHandler<OptionsDialogEventArgs> SaveEventNotification;
        /// <summary>
        /// Raised before a clicked item is activated; setting Cancel on the arguments keeps the
        /// current item.
        /// </summary>
        public event EventHandler<ItemSelectEventArgs> ItemSelectEvent;

        /// <summary>
        /// The host must set this before a non-null frame is assigned and before any button
        /// handler, ActivateItem or SetCurrentPageGlobalProperties runs, since they all read it.
        /// </summary>
        internal ScanToPDFCore scanToPDFCore { get; set; }
        /// <summary>
        /// Every holder given to the dialog; IncludeAllPlugins re-adds list items from it, and
        /// Dispose disposes each holder's property page.
        /// </summary>
        internal List<PluginHolder> PluginHolders { get; private set; }
        /// <summary>
        /// The holder whose details are shown. The profile switch handler, RefreshGeneralSettings
        /// and SelectPluginHolder read it without a null check, so an item must be active before
        /// they run.
        /// </summary>
        internal PluginHolder ActivePluginHolder { get; private set; }
        /// <summary>
        /// SetExpandToggle uses index 0 for the collapsed state and index 1 for the expanded state;
        /// Dispose releases these images.
        /// </summary>
        internal List<Image> PluginActionImageList { get; set; }

        public ScanToPDF.Plugin.IDocumentProfileSelector DocTypeSettingsFrame
        {
            get { return this._DocTypeSettingsFrame; }

            set
            {
                // Assigning null only clears the reference; a control added by an earlier
                // assignment stays in the table.
                _DocTypeSettingsFrame = value;
                if (_DocTypeSettingsFrame != null)
                {
                    // Tracing reads scanToPDFCore, so the core must be set before a non-null frame
                    // is assigned.
                    if (this.scanToPDFCore.TraceSwitch.TraceVerbose) this.scanToPDFCore.WriteLine("Adding DocumentSelectorFrame to UI");
                    this.SuspendLayout();
                    // The frame must derive from Control, or this cast throws.
                    this.docProfileSelectorControl = (Control)_DocTypeSettingsFrame;
                    this.docProfileSelectorControl.Location = new Point(0, 0);
                    this.docProfileSelectorControl.TabIndex = 1;
                    this.docProfileSelectorControl.Dock = DockStyle.Fill;

                    // Column 3 of the bottom row is the only Percent column, between the profile
                    // switch at column 2 and the enable toggle at column 4, so the frame takes the
                    // spare width left of the buttons.
                    this.tableLayoutPanel.Controls.Add(this.docProfileSelectorControl, 3, 6);

                    this.ResumeLayout(false);
                }
            }
        }

        /// <summary>
        /// Builds the profile label, the profile switch and the enable toggle in code and puts them
        /// in the bottom row of tableLayoutPanel at columns 1, 2 and 4. It must run after
        /// InitializeComponent, which creates that table.
        /// </summary>
        private void ConfigureDocPanelComponents()
        {
            this.SuspendLayout();

            this.profileDependencyLabel = new Label();
            this.profileDependencyLabel.Text = "Profile: ";
            this.profileDependencyLabel.AutoSize = true;
            this.profileDependencyLabel.Location = new Point(0, 0);
            this.profileDependencyLabel.Dock = DockStyle.Fill;
            this.profileDependencyLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.profileDependencyLabel.Visible = false;
            this.tableLayoutPanel.Controls.Add(this.profileDependencyLabel, 1, 6);

            // Stays hidden until SetCurrentPageGlobalProperties finds a page that can depend on a
            // document profile.
            this.profileDependencyToggleSwitch = new ToggleSwitch("Standard.GlobalText", "Standard.SpecificText");
            this.profileDependencyToggleSwitch.Location = new Point(0, 0);
            this.profileDependencyToggleSwitch.Name = "profileDependencyToggleSwitch";
            this.profileDependencyToggleSwitch.TabIndex = 4;
            this.profileDependencyToggleSwitch.Visible = false;
            this.profileDependencyToggleSwitch.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Controls.Add(this.profileDependencyToggleSwitch, 2, 6);

            this.enableDisableToggle = new ToggleSwitch();
            this.enableDisableToggle.Location = new Point(0, 16);
            this.enableDisableToggle.Name = "enableDisableToggle";
            this.enableDisableToggle.TabIndex = 5;
            this.enableDisableToggle.Enabled = true;
            this.enableDisableToggle.Checked = true;
            this.enableDisableToggle.Dock = DockStyle.Fill;
            // Writes the toggle back only for an active holder that can be disabled and has a
            // page. SetActiveToggleSwitchControl and RefreshGeneralSettings set Checked to
            // !IsDisabled, which writes the same value back here.
            this.enableDisableToggle.CheckedChanged += (sender, e) =>
            {
                if (this.ActivePluginHolder != null && this.ActivePluginHolder.CanBeDisabled && this.ActivePluginHolder.PropertyPage != null)
                {
                    this.ActivePluginHolder.IsDisabled = !this.enableDisableToggle.Checked;
                }
            };
            this.tableLayoutPanel.Controls.Add(this.enableDisableToggle, 4, 6);
           
            this.ResumeLayout();
        }

        /// <summary>
        /// Created in the constructor at IconSize. Both list views share it, and ActivateItem uses
        /// it to find the detail icon by the holder's ImageIndex.
        /// </summary>
        private ImageList _ImageList;

        public ImageList ImageList
        {
            get { return _ImageList; }

            set
            {
                _ImageList = value;
                // Both lists share one image list, so a holder's ImageIndex means the same image
                // in either list; setting null in Dispose detaches it from both.
                this.mainModulesListView.LargeImageList = _ImageList;
                this.plugInListView.LargeImageList = _ImageList;
            }
        }

        /// <summary>
        /// Starts as true, so the constructor's assignment of false counts as a change and runs the
        /// setter's filtering path.
        /// </summary>
        private bool _IncludeAllPlugins = true;

        public bool IncludeAllPlugins
        {
            get { return this._IncludeAllPlugins; }

            // Only a real change does anything. Turning it on re-adds every holder; turning it off
            // drops plugins that are unloaded and removable. Either way the list is then sorted by
            // caption, and if the shown holder was dropped, another item is activated.
            set
            {
                if (this._IncludeAllPlugins != value)
                {
                    bool delCurrentlyActive = false;

                    this._IncludeAllPlugins = value;
                    if (this._IncludeAllPlugins)
                    {
                        // add plugins not currently loaded
                        foreach (var pluginHolder in this.PluginHolders)
                        {
                            // AddListViewItem reuses the item already keyed for a holder, so only
                            // the dropped plugins come back as new items.
                            AddListViewItem(pluginHolder);
                        }
                    }
                    else
                    {
                        // remove plugins that are not loaded and are removable
                        for (int i = 0; i < this.plugInListView.Items.Count; i++)
                        {
                            var listViewItem = this.plugInListView.Items[i];
                            // Items in this list come from AddListViewItem, which tags each one
                            // with its holder.
                            var pluginHolder = listViewItem.Tag as PluginHolder;
                            if (pluginHolder.Removable && !pluginHolder.Loaded)
                            {
                                // Stepping back after a removal keeps the loop from skipping an
                                // item: with [A, B] and A removed at i = 0, i becomes -1, the loop
                                // raises it to 0, and B is tested next.
                                this.plugInListView.Items.Remove(listViewItem);
                                if (this.ActivePluginHolder == pluginHolder)
                                {
                                    delCurrentlyActive = true;
                                }
                                i--; // since items are removed
                            }
                        }
                    }

                    // Updates the expand button's image and tooltip to match the new state.
                    this.SetExpandToggle(this._IncludeAllPlugins);

                    // reenable sorting by text
                    this.listViewItemCheckboxComparer.SortByChecked = false;
                    this.plugInListView.Sort();

                    // if active has been removed then activare first active plugin (first list)
                    if (delCurrentlyActive)
                    {
                        // Picks the first plugin item, or the first main module when the plugin
                        // list is now empty.
                        this.ActivateItem(this.plugInListView.Items.Count == 0 ? this.mainModulesListView.Items[0] : this.plugInListView.Items[0]);
                    }
                }
            }
        }

        private bool _ButtonsSaveOnly = false;

        public bool ButtonsSaveOnly
        {
            get { return _ButtonsSaveOnly; }

            set
            {
                // Save-only mode hides OK and Cancel and keeps Apply, which
                // LoadLanguageDependentResources then labels with the save text; set this before
                // localising so the caption matches.
                _ButtonsSaveOnly = value;
                cmdApply.Visible = true;
                cmdCancel.Visible = !_ButtonsSaveOnly;
                cmdOK.Visible = !_ButtonsSaveOnly;
            }
        }

        /// <summary>
        /// Lets ActivateInitialItem act only once; ActivateItem with selectControl also clears it,
        /// so a later initial request does not override an explicit choice.
        /// </summary>
        private bool activateInitialItem = true;
        #endregion

        private IContainer components;
        private ToolTip containerToolTip;
        private ContextMenuStrip pluginsContextMenuStrip;
        /// <summary>
        /// A single shared instance; the plugin list view uses it as its sorter, and
        /// IncludeAllPlugins switches its mode before sorting.
        /// </summary>
        private ListViewItemCheckboxComparer listViewItemCheckboxComparer;
        /// <summary>
        /// While true, the ItemChecked handler and the profile switch handler return early, so
        /// check and switch changes made while the dialog is filled do not reach the holders.
        /// ActivateInitialItem ends this phase.
        /// </summary>
        private bool isLoading = true;

        #region Construction

        public OptionsDialog()
        {
            this.isLoading = true;
            this.components = new Container();

            InitializeComponent();
            ConfigureDocPanelComponents();

            // An owner-drawn warning tooltip that warningToolTip_OnDraw paints. It belongs to
            // components, so disposing the container also releases it.
            this.warningToolTip = new ToolTip(this.components);
            this.warningToolTip.ToolTipIcon = ToolTipIcon.Warning;
            this.warningToolTip.UseFading = true;
            this.warningToolTip.OwnerDraw = true;
            this.warningToolTip.Draw += this.warningToolTip_OnDraw;

            // 32-bit colour keeps each icon's alpha channel; IconSize is 48 by 48.
            this._ImageList = new ImageList(components);
            this._ImageList.ImageSize = IconSize;
            this._ImageList.ColorDepth = ColorDepth.Depth32Bit;

            this.containerToolTip = new ToolTip(this.components);
            // The tooltip stays up for five seconds, appears after half a second, and shows even
            // when the form is not active.
            this.containerToolTip.AutoPopDelay = 5000;
            this.containerToolTip.InitialDelay = 500;
            this.containerToolTip.ReshowDelay = 500;
            this.containerToolTip.ShowAlways = true;

            this.PluginHolders = new List<PluginHolder>();
            this.listViewItemCheckboxComparer = new ListViewItemCheckboxComparer(false);

            this._IncludeAllPlugins = true; // needed to be set here, initially to configure listviews properly
            // Runs the setter's path for false before the list views are configured. With no items
            // yet, it only sets the comparer's mode and sorts an empty list. SetExpandToggle does
            // nothing because no core is assigned yet.
            this.IncludeAllPlugins = false;
            // The order matters: SetupModuleListView assigns its comparer argument to
            // plugInListView's sorter whichever list it configures. The plugin list must therefore
            // be set up last, or its comparer is replaced by null.
            this.SetupModuleListView(this.mainModulesListView, this._ImageList, null);
            this.SetupModuleListView(this.plugInListView, this._ImageList, this.listViewItemCheckboxComparer); // plugin list view can have check boxes to determine loading state

            this.miSelectAllPlugins = new ToolStripMenuItem();
            // Switches to showing all plugins first so unloaded ones are listed, then checks each
            // item. Once loading has ended, the ItemChecked handler writes each new state to its
            // holder.
            this.miSelectAllPlugins.Click += (sender, e) =>
            {
                this.IncludeAllPlugins = true;
                foreach (ListViewItem item in this.plugInListView.Items)
                {
                    item.Checked = true;
                }
            };
            
            this.miDeselectAllPlugins = new ToolStripMenuItem();
            // The same steps as select-all, but clearing every check; the ItemCheck handler forces
            // items of loaded, non-removable plugins back to checked.
            this.miDeselectAllPlugins.Click += (sender, e) =>
            {
                this.IncludeAllPlugins = true;
                foreach (ListViewItem item in this.plugInListView.Items)
                {
                    item.Checked = false;
                }
            };
            
            // Runs last so the handlers attach to existing controls, and so cmdOK's DialogResult
            // set by InitializeComponent gets overwritten.
            SetHooks();
        }

        /// <summary>
        /// Paints the warning tooltip itself: a light blue fill, a 3-pixel blue border, and black
        /// text at the top-left corner.
        /// </summary>
        private void warningToolTip_OnDraw(object sender, DrawToolTipEventArgs e)
        {
            // so this is クレイジー.NET：
            // https://stackoverflow.com/questions/11706583/change-tooltip-background-colour-c-sharp
            // I would have preferred to subclass and write my own full blown MS ToolTip
            // but to do so relies on P/Invoke unmanaged code which I'm trying to avoid
            // see: https://msdn.microsoft.com/en-us/library/x4312449.aspx
            Graphics g = e.Graphics;
            g.FillRectangle(System.Drawing.Brushes.LightBlue, e.Bounds);

            using (var pen = new Pen(System.Drawing.Color.CornflowerBlue, 3))
            {
                // Width and height are reduced by 1 because DrawRectangle covers one pixel more
                // than its size; this keeps the border's right and bottom edges inside the tooltip
                // bounds.
                g.DrawRectangle(pen, new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));
            }

            g.DrawString(e.ToolTipText, e.Font, System.Drawing.Brushes.Black, new PointF(e.Bounds.X, e.Bounds.Y));
        }

        /// <summary>
        /// Attaches the handlers for the buttons, the more link and the profile switch.
        /// </summary>
        private void SetHooks()
        {
            this.includeAllCheckBox.Click += (sender, e) =>
            {
                // Each click switches between showing all plugins and showing only loaded or
                // non-removable ones.
                this.IncludeAllPlugins = !this.IncludeAllPlugins;
            };

            // hook for cmdEnable
            this.cmdEnable.Click += (sender, e) =>
            {
                if (this.ActivePluginHolder != null && this.ActivePluginHolder.Removable)
                {
                    // Flips the holder's load state. Setting the item's check then raises the
                    // list's ItemChecked handler, which writes the same state back and
                    // re-activates the item once loading has ended.
                    this.ActivePluginHolder.Loaded = !this.ActivePluginHolder.Loaded;

                    // update list view item group and checkbox
                    var item = this.GetListViewItemForHolder(this.ActivePluginHolder);
                    if (item != null)
                    {
                        item.Checked = this.ActivePluginHolder.Loaded;
                    }

                    this.RefreshEnableCmdText(this.ActivePluginHolder);
                }
            };

            // hook for cmdRestart
            this.cmdRestart.Click += (sender, e) =>
            {
                // A restart is requested only when the core allows settings to be updated.
                if (this.scanToPDFCore.SettingsUpdatable && this.RestartClicked != null)
                {
                    this.RestartClicked(this, new EventArgs());
                }
            };

            // hook for cmdOK
            // Mono closes a dialog as soon as a button sets its DialogResult, before the button's Click handlers
            // run: OK sets it itself once the pages are applied
            this.cmdOK.DialogResult = DialogResult.None;
            // Saves the pages and raises SaveEventNotification with the OK flag, then raises
            // OKClicked, and only then sets the parent form's result, which closes a modally shown
            // form.
            this.cmdOK.Click += (sender, e) =>
            {
                this.Apply(true);
                if (this.OKClicked != null)
                {
                    this.OKClicked(this, new EventArgs());
                }
                if (this.ParentForm != null)
                {
                    this.ParentForm.DialogResult = DialogResult.OK;
                }
            };

            // hook for cmdCancel
            this.cmdCancel.Click += (sender, e) =>
            {
                // cmdCancel keeps the Cancel DialogResult set in InitializeComponent, so the form
                // closes by itself; this handler only tells subscribers.
                if (this.CancelClicked != null)
                {
                    this.CancelClicked(this, new EventArgs());
                }
            };

            // hook for cmdApply
            this.cmdApply.Click += (sender, e) =>
            {
                // The same save path as OK, but with the flag false and without closing the form.
                this.Apply(false);
                if (this.ApplyClicked != null)
                {
                    this.ApplyClicked(this, new EventArgs());
                }
            };

            // hook for moduleDescriptionMoreLinkLabel
            this.moduleDescriptionMoreLinkLabel.Click += (sender, eventArgs) =>
            {
                if (this.ActivePluginHolder != null)
                {
                    // The URL is the localised string under Module.<Key>.Url. When that string is
                    // empty, nothing is opened, and ActivateItem hides the link in that case.
                    var link = this.scanToPDFCore.Localiser.ResourceString("Module." + this.ActivePluginHolder.Key + ".Url");
                    if (!string.IsNullOrEmpty(link))
                    {
                        object result;
                        // The link is sent through the core as an OpenUrl UI command; the return
                        // value and the out result are ignored.
                        var r = this.scanToPDFCore.BroadcastUICommand(ScanToPDF.Plugin.UICommand.OpenUrl, out result, link);
                    }
                }
            };

            // hook for profile switch
            this.profileDependencyToggleSwitch.CheckedChanged += (sender, e) =>
            {
                // Ignores changes made during loading and while the MouseDown handler refreshes
                // the profile controls.
                if (this.isLoading) return;
                // The page's RepondToGlobalOptionCheckChange callback runs only when it is set,
                // and the profile frame is then shown exactly when the switch is on.
                if (this.ActivePluginHolder.PropertyPage != null && ((ScanToPDF.IScanToPDFPropertyPage)this.ActivePluginHolder.PropertyPage).RepondToGlobalOptionCheckChange != null)
                {
                    ((ScanToPDF.IScanToPDFPropertyPage)this.ActivePluginHolder.PropertyPage).RepondToGlobalOptionCheckChange(sender, e);
                    if (_DocTypeSettingsFrame != null) ((Control)(this._DocTypeSettingsFrame)).Visible = this.profileDependencyToggleSwitch.Checked;
                }
                // Works out the visibility of all profile controls again from the page's new
                // state.
                this.SetCurrentPageGlobalProperties();
            };
        }

        // Mono scales the controls but not their margins nor the fixed rows and columns of a TableLayoutPanel, as .NET does
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Type.GetType finds Mono.Runtime only when running on Mono, so .NET skips this block.
            if (Type.GetType("Mono.Runtime") != null)
            {
                foreach (var table in new[] { this.tableLayoutPanel, this.pluginDefTableLayoutPanel })
                {
                    table.SuspendLayout();
                    foreach (ColumnStyle style in table.ColumnStyles)
                    {
                        // Scales absolute sizes by the factor: at 1.5 the 700-pixel list column
                        // becomes 1050 and the 62-pixel button row becomes 93. Percent and
                        // AutoSize entries are left to the layout.
                        if (style.SizeType == SizeType.Absolute) style.Width *= factor.Width;
                    }
                    foreach (RowStyle style in table.RowStyles)
                    {
                        if (style.SizeType == SizeType.Absolute) style.Height *= factor.Height;
                    }
                    foreach (Control control in table.Controls)
                    {
                        var margin = control.Margin;
                        // The casts truncate: a margin of 4, 6 scaled by 1.25 becomes 5, 7,
                        // because 7.5 is cut to 7.
                        control.Margin = new Padding((int)(margin.Left * factor.Width), (int)(margin.Top * factor.Height), (int)(margin.Right * factor.Width), (int)(margin.Bottom * factor.Height));
                    }
                    // ResumeLayout(false) keeps the pending layout deferred instead of running it
                    // once per table.
                    table.ResumeLayout(false);
                }
            }
            base.ScaleControl(factor, specified);
        }

        /// <summary>
        /// Disposing the container releases the tooltips, the icon list and the context menu
        /// created with it. The steps after that clear the references and detach the icon list from
        /// both list views.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                if (this.warningToolTip != null)
                {
                    this.warningToolTip.Dispose();
                    this.warningToolTip = null;
                }

                if (this.ImageList != null)
                {
                    this.ImageList.Dispose();
                    this.ImageList = null;
                }

                // Releases the action images assigned by the host.
                ImageListHelper.Dispose(this.PluginActionImageList);
                
                this.ActivePluginHolder = null;

                if (this.PluginHolders != null)
                {
                    // Disposes every property page and empties the list; ActivePluginHolder is
                    // cleared first, so it no longer refers to a disposed page.
                    DisposeOfPluginHolder(this.PluginHolders);
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Disposes each non-null holder's page through IDisposable, so every page must implement
        /// it; the list is cleared at the end.
        /// </summary>
        private void DisposeOfPluginHolder(List<PluginHolder> list)
        {
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    var pluginHolder = list[i];
                    if (pluginHolder != null)
                    {
                        if (pluginHolder.PropertyPage != null)
                        {
                            ((IDisposable)pluginHolder.PropertyPage).Dispose();
                        }
                        pluginHolder = null;
                    }
                }
                list.Clear();
            }
        }

        #endregion

        /// <summary>
        /// Does nothing until both the core and the action images are assigned;
        /// LoadLanguageDependentResources calls it again so the tooltip follows the language.
        /// </summary>
        private void SetExpandToggle(bool includeAll)
        {
            if(this.scanToPDFCore != null && this.PluginActionImageList != null)
            {
                try
                {
                    // Index 1 marks the expanded state and 0 the collapsed one. If the image list
                    // has too few images, the exception is swallowed and the button keeps its
                    // image.
                    this.includeAllCheckBox.Image = this.PluginActionImageList[includeAll? 1 : 0];
                }
                catch
                {
                }
                // The tooltip names what the next click does: hide inactive plugins when all are
                // shown, show all otherwise.
                this.containerToolTip.SetToolTip(this.includeAllCheckBox, this.scanToPDFCore.Localiser.ResourceString(includeAll ? "Dialog.Preferences.Plugins.HideInactive" : "Dialog.Preferences.Plugins.ShowAll"));
            }
        }

        #region Helper Methods
        private Size _IconSize = new Size(48, 48);
        public Size IconSize { get { return this._IconSize; } }

        /// <summary>
        /// Applies the shared settings to one list view and attaches its check and mouse handlers;
        /// a non-null comparer turns checkboxes on.
        /// </summary>
        private void SetupModuleListView(ListView listView, ImageList imList, System.Collections.IComparer listViewItemCheckboxComparer)
        {
            listView.Items.Clear();

            //Create columns for the items and subitems.
            listView.Columns.Add(string.Empty, 150, HorizontalAlignment.Left);
            listView.Columns.Add(string.Empty, 60, HorizontalAlignment.Center);
            listView.Columns.Add(string.Empty, 260, HorizontalAlignment.Left);

            listView.LargeImageList = imList;
            listView.MultiSelect = false;
            listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listView.AllowColumnReorder = false;
            listView.AllowDrop = false;
            listView.OwnerDraw = false;
            listView.HideSelection = false;
            listView.FullRowSelect = false;
            listView.View = System.Windows.Forms.View.LargeIcon;
            listView.CheckBoxes = listViewItemCheckboxComparer != null; // only plugInListView can has checkboxes

            // currently only plugin list view sorts items based on check state
            this.plugInListView.ListViewItemSorter = listViewItemCheckboxComparer;

            // Stops a loaded plugin that cannot be removed from being unchecked by forcing the new
            // state back to Checked; any failure, such as an item without a holder, is ignored.
            listView.ItemCheck += (sender, e) =>
            {
                try
                {
                    var pluginHolder = (PluginHolder)listView.Items[e.Index].Tag;
                    if (!pluginHolder.Removable && pluginHolder.Loaded)
                    {
                        e.NewValue = System.Windows.Forms.CheckState.Checked;
                    }
                }
                catch
                {
                }
            };

            // Outside loading, a removable plugin's Loaded flag follows its checkbox. The item is
            // then re-activated with force so its page is shown or hidden again, and the enable
            // button and load label are refreshed.
            listView.ItemChecked += (sender, e) =>
            {
                if (this.isLoading)
                {
                    return;
                }

                try
                {
                    var pluginHolder = (PluginHolder)e.Item.Tag;
                    if (pluginHolder != null && pluginHolder.Removable)
                    {
                        pluginHolder.Loaded = e.Item.Checked;
                        this.ActivateItem(e.Item, true);
                        this.RefreshEnableCmdText(pluginHolder);
                        this.moduleLoadLabel.Visible = pluginHolder.PropertyPage == null || !pluginHolder.Loaded;
                    }
                }
                catch
                {
                }
            };

            // Attached to both list views, so the current item may belong to the other list.
            listView.MouseDown += (sender, e) =>
            {
                var currentListViewItem = GetListViewItemForHolder(this.ActivePluginHolder);

                var hitTestInfo = ((ListView)sender).HitTest(e.Location);
                // A click on empty space, with any mouse button, opens the select-all and
                // deselect-all menu at the cursor; the menu is built once, on first use.
                if (hitTestInfo.Item == null)
                {
                    if (this.pluginsContextMenuStrip == null)
                    {
                        this.pluginsContextMenuStrip = new ContextMenuStrip(this.components) { Items = { this.miSelectAllPlugins, this.miDeselectAllPlugins } };
                    }
                    ContextMenuStrip x = this.pluginsContextMenuStrip;
                    x.Show(Cursor.Position);
                    return;
                }

                // Clicking the item that is already current does nothing.
                if (hitTestInfo.Item != currentListViewItem)
                {
                    var eventArgs = new ItemSelectEventArgs((PluginHolder)hitTestInfo.Item.Tag, e);
                    if (this.ItemSelectEvent != null)
                    {
                        this.ItemSelectEvent(this, eventArgs);
                    }

                    // Only an uncancelled selection changes anything; the previous item loses
                    // focus and selection, so only the clicked item stays selected.
                    if (!eventArgs.Cancel)
                    {
                        if (currentListViewItem != null)
                        {
                            if (currentListViewItem.ListView != null && currentListViewItem.ListView.FocusedItem != null)
                            {
                                currentListViewItem.ListView.FocusedItem.Focused = false;
                            }
                            currentListViewItem.Selected = false;
                        }

                        hitTestInfo.Item.Selected = true;
                        this.ActivateItem(hitTestInfo.Item);

                        // isLoading is raised around the refresh so that setting the profile
                        // switch's Checked does not run its handler and call back into the page;
                        // it is left false afterwards.
                        this.isLoading = true;
                        this.SetCurrentPageGlobalProperties();
                        this.isLoading = false;
                    }
                }
            };
        }

        /// <summary>
        /// Searches the list that matches the holder's ModuleType and compares each Tag by
        /// reference. Returns null for a null holder or for one whose item was removed, for example
        /// by hiding inactive plugins.
        /// </summary>
        private ListViewItem GetListViewItemForHolder(PluginHolder pluginHolder)
        {
            if (pluginHolder != null)
            {
                var listView = (pluginHolder.ModuleType == ModuleType.Optional) ? this.plugInListView : this.mainModulesListView;
                foreach (var item in listView.Items)
                {
                    if (pluginHolder == ((ListViewItem)item).Tag)
                    {
                        return (ListViewItem)item;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// With set true, the panel is emptied first, so only one page is shown at a time. With set
        /// false, the page is removed, hidden and notified through OnSetInactive.
        /// </summary>
        private void ShowPropertyPagePage(ScanToPDF.Plugin.IPropertyPage page, bool set)
        {
            if (page != null)
            {
                var control = page as System.Windows.Forms.Control;
                if (set)
                {
                    this.pagePanel.Controls.Clear();
                    if (!this.pagePanel.Controls.Contains(control))
                    {
                        this.pagePanel.Controls.Add(control);
                    }
                    control.Dock = DockStyle.Fill;
                    control.Visible = true;
                }
                else
                {
                    if (this.pagePanel.Controls.Contains(control))
                    {
                        this.pagePanel.Controls.Remove(control);
                    }
                    control.Visible = false;
                    page.OnSetInactive();
                }
            }
        }

        /// <summary>
        /// Decides the visibility of the profile label, the switch, the selector frame and the
        /// enable toggle from whether the core offers a profile selector and what the active page
        /// supports.
        /// </summary>
        private void SetCurrentPageGlobalProperties()
        {
            bool avail = this.scanToPDFCore.DocumentProfiles.IsSelectorAvailable;
            bool isChecked = false;

            if (this.ActivePluginHolder != null && this.ActivePluginHolder.PropertyPage != null)
            {
                var propertyPage = (ScanToPDF.IScanToPDFPropertyPage)this.ActivePluginHolder.PropertyPage;
                this.profileDependencyToggleSwitch.Visible = avail && propertyPage.CanBeDocumentProfileDependent;

                // Example: a selector is available and the page is profile-dependent. For a loaded
                // holder, this shows the profile controls, turns the switch on, and shows the
                // selector and the enable toggle; for an unloaded holder, it hides all of them.
                if (avail && propertyPage.IsDocumentProfileDependent)
                {
                    if (_DocTypeSettingsFrame != null)
                    {
                        ((Control)_DocTypeSettingsFrame).Visible = true;
                        // Refreshes the selector's list of values through the core before the
                        // selector is shown.
                        this.scanToPDFCore.DocumentProfiles.RefreshAttachedFrameListOfValues(_DocTypeSettingsFrame);
                    }

                    if (this.ActivePluginHolder.Loaded)
                    {
                        SetProfileControls(true);
                        this.profileDependencyToggleSwitch.Checked = true;
                        isChecked = true;
                    }
                    else
                    {
                        SetProfileControls(false);
                        this.profileDependencyToggleSwitch.Checked = false;
                        isChecked = false;
                    }
                }
                else
                {
                    if (_DocTypeSettingsFrame != null)
                    {
                        ((Control)_DocTypeSettingsFrame).Visible = false;
                    }

                    // A page that can depend on a profile but does not yet gets the switch shown
                    // in the off position, so the user can turn it on.
                    if (avail && propertyPage.CanBeDocumentProfileDependent)
                    {
                        SetProfileControls(true);
                        this.profileDependencyToggleSwitch.Checked = false;
                        isChecked = false;
                    }
                    else
                    {
                        SetProfileControls(false);
                        this.profileDependencyToggleSwitch.Checked = false;
                        isChecked = false;
                    }
                }

                if (this.docProfileSelectorControl != null)
                {
                    // docProfileSelectorControl is the frame set through DocTypeSettingsFrame, so
                    // this line overrides the visibility set above: the frame shows only for a
                    // loaded holder whose switch is visible and on.
                    this.docProfileSelectorControl.Visible = this.ActivePluginHolder.Loaded && this.profileDependencyToggleSwitch.Visible && this.profileDependencyToggleSwitch.Checked;
                }
            }
            else
            {
                SetProfileControls(false);
                if (this.docProfileSelectorControl != null)
                {
                    this.docProfileSelectorControl.Visible = false;
                }
            }

            // The enable toggle is shown only when the switch ended up on, which is the case for a
            // loaded, profile-dependent page with a selector available.
            SetActiveToggleSwitchControl(isChecked);
        }

        /// <summary>
        /// Hides the toggle when tickVisible is false; when it is shown, its state is reloaded from
        /// the active holder's IsDisabled.
        /// </summary>
        private void SetActiveToggleSwitchControl(bool tickVisible)
        {
            this.enableDisableToggle.Visible = tickVisible;
            if (tickVisible)
            {
                if (this.ActivePluginHolder != null && this.ActivePluginHolder.PropertyPage != null)
                {
                    this.enableDisableToggle.Checked = !this.ActivePluginHolder.IsDisabled;
                }
            }
        }

        private void SetProfileControls(bool visible)
        {
            this.profileDependencyLabel.Visible = visible;
            this.profileDependencyToggleSwitch.Visible = visible;
        }

        /// <summary>
        /// Refreshes the caption after a holder's DisplayName changes; a holder without an item is
        /// skipped.
        /// </summary>
        internal void SetListViewItemText(PluginHolder pluginHolder)
        {
            var item = GetListViewItemForHolder(pluginHolder);
            if (item != null)
            {
                item.Text = pluginHolder.DisplayName;
            }
        }

        /// <summary>
        /// Chooses the list by ModuleType and keys the item by the holder's Key. A second call for
        /// the same key reuses the item, binds it to the given holder and leaves its text and image
        /// unchanged. A loaded holder gets a check, but an unloaded one is not unchecked.
        /// </summary>
        internal void AddListViewItem(PluginHolder pluginHolder)
        {
            ListViewItem item = null;
            var listView = (pluginHolder.ModuleType == ModuleType.Optional) ? this.plugInListView : this.mainModulesListView;
            if (!listView.Items.ContainsKey(pluginHolder.Key))
            {
                item = listView.Items.Add(pluginHolder.Key, pluginHolder.DisplayName, pluginHolder.ImageIndex);
            }
            else
            {
                item = listView.Items[pluginHolder.Key];
            }
            item.Tag = pluginHolder;

            if (listView.CheckBoxes && pluginHolder.Loaded)
            {
                item.Checked = true;
            }
        }

        /// <summary>
        /// Only the first call activates an item; every call ends the loading phase, so check and
        /// profile switch changes take effect from then on.
        /// </summary>
        internal void ActivateInitialItem(string key)
        {
            if (this.activateInitialItem)
            {
                ActivateItem(key, false);
                this.activateInitialItem = false;
            }

            this.isLoading = false;
        }

        /// <summary>
        /// Main modules are searched first, so a key present in both lists resolves to the main
        /// module; an unknown key does nothing.
        /// </summary>
        internal void ActivateItem(string key, bool selectControl = false)
        {
            ListViewItem item = null;
            if (this.mainModulesListView.Items.ContainsKey(key))
            {
                item = this.mainModulesListView.Items[key];
            }
            else if (this.plugInListView.Items.ContainsKey(key))
            {
                item = this.plugInListView.Items[key];
            }

            if(item != null)
            {
                item.Selected = true;
                ActivateItem(item);

                // selectControl also refreshes the profile controls and cancels any pending
                // initial activation.
                if (selectControl)
                {
                    activateInitialItem = false;
                    SetCurrentPageGlobalProperties();
                }
            }
        }

        /// <summary>
        /// Activates without forcing, so a page that is already shown is not run again.
        /// </summary>
        private bool ActivateItem(ListViewItem item)
        {
            return ActivateItem(item, false);
        }

        /// <summary>
        /// Hides the previous page and fills the detail area for the item's holder. For a loaded
        /// page, it shows the page, initialising it once and reloading stale language resources.
        /// Returns false when the item or its holder is missing.
        /// </summary>
        private bool ActivateItem(ListViewItem item, bool forceIt)
        {
            if (item == null)
            {
                return false;
            }

            var pluginHolder = item.Tag as PluginHolder;
            if (pluginHolder == null)
            {
                return false;
            }

            // The previous page is hidden only when another page is coming, or when forceIt asks
            // for the same page to be rebuilt.
            if (this.ActivePluginHolder != null && this.ActivePluginHolder.PropertyPage != null && (pluginHolder.PropertyPage != this.ActivePluginHolder.PropertyPage || forceIt))
            {
                ShowPropertyPagePage(this.ActivePluginHolder.PropertyPage, false);
            }

            // Configure module description
            if (pluginHolder.ModuleType == ModuleType.Main)
            {
                // A main module uses the holder's Description as its title, plus a localised text
                // keyed Module.<Key>.Description formatted with the product name. Other modules
                // use the list caption and the holder's Description.
                this.moduleMainLabel.Text = pluginHolder.Description;
                this.moduleDescriptionLabel.Text = this.scanToPDFCore.Localiser.ResourceString("Module." + pluginHolder.Key + ".Description", this.scanToPDFCore.VallatorProductName);
            }
            else
            {
                this.moduleMainLabel.Text = item.Text;
                this.moduleDescriptionLabel.Text = pluginHolder.Description;
            }

            this.moduleVersionLabel.SuspendLayout();
            this.moduleVersionLabel.Text = pluginHolder.Version;
            this.moduleVersionLabel.ResumeLayout();

            // An ImageIndex of -1 leaves the previous icon in the picture box.
            if (pluginHolder.ImageIndex > -1)
            {
                this.pluginIconPictureBox.Image = ImageList.Images[pluginHolder.ImageIndex];
            }

            bool isFree = pluginHolder.IsFree;
            this.freePictureBox.Visible = isFree;
            if(isFree)
            {
                // The free badge is read from the core's resources each time a free holder is
                // shown.
                this.freePictureBox.Image = this.scanToPDFCore.Resourcer.GetResource(ScanToPDF.Plugin.ResourceTypes.Image, "Free-48x48.png") as Bitmap;
            }
            
            bool isPropertyPageAssigned = pluginHolder.PropertyPage != null;

            //configure load status label
            this.moduleLoadLabel.Visible = !isPropertyPageAssigned || !pluginHolder.Loaded;

            //configure enable/disable controls
            this.cmdEnable.Visible = !isPropertyPageAssigned && pluginHolder.Removable;
            // Restart is offered only for a removable, loaded holder without a page.
            this.cmdRestart.Visible = !isPropertyPageAssigned && pluginHolder.Removable && pluginHolder.Loaded;

            // Callers that then run SetCurrentPageGlobalProperties replace this with its rule,
            // which shows the toggle only for profile-dependent pages.
            this.enableDisableToggle.Visible = pluginHolder.CanBeDisabled;

            // configure more link on description label
            this.moduleDescriptionMoreLinkLabel.Visible = !string.IsNullOrEmpty(this.scanToPDFCore.Localiser.ResourceString("Module." + pluginHolder.Key + ".Url"));

            // configure additional controls if plugin has page
            if (isPropertyPageAssigned && pluginHolder.Loaded)
            {
                // For the page already shown, nothing runs again unless forced, and
                // ActivePluginHolder stays as it was.
                if ((this.ActivePluginHolder == null || pluginHolder.PropertyPage != this.ActivePluginHolder.PropertyPage) || forceIt)
                {
                    this.ActivePluginHolder = pluginHolder;
                    this.ShowPropertyPagePage(this.ActivePluginHolder.PropertyPage, true);

                    // OnInit runs once per page. IsInit then also selects the page for OnApply in
                    // SavePluginParameters and for LoadData in ReloadCoreSettings.
                    if (!this.ActivePluginHolder.PropertyPage.IsInit)
                    {
                        this.ActivePluginHolder.PropertyPage.OnInit();
                        this.ActivePluginHolder.PropertyPage.IsInit = true;
                    }

                    // Pages are localised lazily: LoadLanguageDependentResources only marks them
                    // stale, and the update happens here on activation.
                    if (!this.ActivePluginHolder.PropertyPage.IsUpToDateOnLanguage)
                    {
                        if (this.scanToPDFCore.Localiser != null)
                        {
                            ((ILocalisable)this.ActivePluginHolder.PropertyPage).LoadLanguageDependentResources(this.scanToPDFCore.Localiser);
                        }
                        this.ActivePluginHolder.PropertyPage.IsUpToDateOnLanguage = true;
                    }

                    // Called on every activation that shows the page, after initialisation and
                    // localisation.
                    this.ActivePluginHolder.PropertyPage.OnSetActive();
                }
            }
            else
            {
                // Holders without a loaded page still become active, so the enable and restart
                // buttons act on them.
                this.ActivePluginHolder = pluginHolder;
                if (this.ActivePluginHolder.Removable)
                {
                    this.RefreshEnableCmdText(this.ActivePluginHolder);
                }
            }

            return true;
        }

        /// <summary>
        /// The selector frame's Enabled follows allowIt even when settings cannot be updated; both
        /// switches follow it only when the core allows updates. Example: allowIt true with
        /// SettingsUpdatable false enables the frame, disables both switches and skips the refresh.
        /// </summary>
        internal void LockProfileChange(bool allowIt)
        {
            if(this.DocTypeSettingsFrame != null)
            {
                this.DocTypeSettingsFrame.Enabled = allowIt;
            }

            if(!this.scanToPDFCore.SettingsUpdatable)
            {
                allowIt = false;
            }

            if (allowIt)
            {
                this.profileDependencyToggleSwitch.Enabled = true;
                this.enableDisableToggle.Enabled = true;
                this.SetCurrentPageGlobalProperties();
            }
            else
            {
                this.profileDependencyToggleSwitch.Enabled = false;
                this.enableDisableToggle.Enabled = false;
            }
        }

        #endregion

        #region ILocalisable Members

        /// <summary>
        /// Sets new text on the dialog's own controls and marks every page stale so ActivateItem
        /// reloads it when next shown. The active page, the selector frame and both switches are
        /// updated at once.
        /// </summary>
        public void LoadLanguageDependentResources(Vallator.Core.Localisation.ILocaliser localiser)
        {
            this.profileDependencyLabel.Text = localiser.ResourceString("Standard.ProfileText");
            this.cmdOK.Text = localiser.ResourceString("Standard.CmdOKText");
            this.cmdCancel.Text = localiser.ResourceString("Standard.CmdCancelText");
            // In save-only mode the Apply button shows the save text.
            this.cmdApply.Text = !this.ButtonsSaveOnly ? localiser.ResourceString("Dialog.CmdApplyText") : localiser.ResourceString("Standard.CmdSaveText");
            this.includeAllCheckBox.Text = localiser.ResourceString("Dialog.Preferences.Plugins.Tab");

            this.plugInListView.EmptyMessage = localiser.ResourceString("Plugins.EmptyList.Message");

            this.SetExpandToggle(this.IncludeAllPlugins);

            // flag all plugins for language update
            foreach (PluginHolder pluginHolder in this.PluginHolders)
            {
                if (pluginHolder != null && pluginHolder.PropertyPage != null)
                {
                    pluginHolder.PropertyPage.IsUpToDateOnLanguage = false;
                }
            }

            // if a plugin is currently active need to update language now
            if (this.ActivePluginHolder != null && this.ActivePluginHolder.PropertyPage != null)
            {
                ((ILocalisable)this.ActivePluginHolder.PropertyPage).LoadLanguageDependentResources(localiser);
                this.ActivePluginHolder.PropertyPage.IsUpToDateOnLanguage = true;
            }

            if (this._DocTypeSettingsFrame != null)
            {
                ((ILocalisable)this._DocTypeSettingsFrame).LoadLanguageDependentResources(localiser);
            }

            if (this.profileDependencyToggleSwitch != null)
            {
                this.profileDependencyToggleSwitch.LoadLanguageDependentResources(localiser);
            }
            this.containerToolTip.SetToolTip(profileDependencyToggleSwitch, localiser.ResourceString("Standard.ProfileToggle.ToolTip"));

            if (this.enableDisableToggle != null)
            {
                this.enableDisableToggle.LoadLanguageDependentResources(localiser);
            }

            this.miSelectAllPlugins.Text = localiser.ResourceString("Menu.Plugins.ContextMenu.CheckAllPlugins");
            this.miDeselectAllPlugins.Text = localiser.ResourceString("Menu.Plugins.ContextMenu.UncheckAllPlugins");
        }

        #endregion

        /// <summary>
        /// Only pages that were initialised, that is shown at least once, are asked to apply; pages
        /// never opened are skipped.
        /// </summary>
        internal void SavePluginParameters()
        {
            foreach (PluginHolder pluginHolder in this.PluginHolders)
            {
                if (pluginHolder != null && pluginHolder.PropertyPage != null && pluginHolder.PropertyPage.IsInit)
                {
                    pluginHolder.PropertyPage.OnApply();
                }
            }
        }

        /// <summary>
        /// Saves every initialised page, then raises SaveEventNotification with the OK flag. An
        /// exception from a handler is written to the trace when error tracing is on and is dropped
        /// otherwise, so the calling button handler continues.
        /// </summary>
        internal void Apply(bool cmdOKFlag)
        {
            //Save data for each plugin
            SavePluginParameters();

            //go and save other settings
            if (this.SaveEventNotification != null)
            {
                try
                {
                    this.SaveEventNotification(this, new OptionsDialogEventArgs(cmdOKFlag));
                }
                catch (Exception e)
                {
                    if (this.scanToPDFCore.TraceSwitch.TraceError)
                    {
                        this.scanToPDFCore.WriteLine(string.Format("Exception thrown in SaveEventNotification event\n{0}", e.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Sets the enable button, the load message and the restart button for one holder, makes
        /// that holder active and refreshes the profile controls.
        /// </summary>
        private void RefreshEnableCmdText(PluginHolder pluginHolder)
        {
            bool showLinkButton = false;
            bool noPropertyPage = pluginHolder.PropertyPage == null;

            // Enable or Disable is offered for removable holders that have no page or are not
            // loaded; the text names the action, Disable when loaded and Enable when not.
            if (pluginHolder.Removable && (noPropertyPage || !pluginHolder.Loaded))
            {
                this.cmdEnable.Visible = true;
                this.cmdEnable.Text = pluginHolder.Loaded ? this.scanToPDFCore.Localiser.ResourceString("Standard.CmdDisableText") : this.scanToPDFCore.Localiser.ResourceString("Standard.CmdEnableText");
            }
            else
            {
                this.cmdEnable.Visible = false;
            }

            // Loaded without a page gives EnabledNotLoadedMessage and restart; loaded with a page
            // changes no message and offers no restart. Unloaded without a page gives
            // DisabledNotLoadedMessage without restart; unloaded with a page gives
            // DisabledLoadedMessage and restart.
            string labelTextKey = null;
            if (pluginHolder.Loaded)
            {
                labelTextKey = noPropertyPage ? "Plugin.EnabledNotLoadedMessage" : null;
                showLinkButton = noPropertyPage;
            }
            else
            {
                labelTextKey = noPropertyPage ? "Plugin.DisabledNotLoadedMessage" : "Plugin.DisabledLoadedMessage";
                showLinkButton = !noPropertyPage;
            }

            if (!string.IsNullOrEmpty(labelTextKey))
            {
                // The message is formatted with the holder's name, its version and the product
                // name; when no key applies, the label keeps its previous text.
                this.moduleLoadLabel.Text = this.scanToPDFCore.Localiser.ResourceString(labelTextKey, pluginHolder.Name, pluginHolder.Version, this.scanToPDFCore.VallatorProductName);
            }

            // Without updatable settings, the restart button stays hidden in every state.
            if (!this.scanToPDFCore.SettingsUpdatable)
            {
                showLinkButton = false;
            }

            if (showLinkButton)
            {
                this.cmdRestart.Text = this.scanToPDFCore.Localiser.ResourceString("Standard.CmdRestartText");
            }

            this.cmdRestart.Visible = showLinkButton;
            this.ActivePluginHolder = pluginHolder;
            this.SetCurrentPageGlobalProperties();
        }

        /// <summary>
        /// Asks the initialised pages of main modules to reload their data; optional plugin pages
        /// are left as they are.
        /// </summary>
        internal void ReloadCoreSettings()
        {
            foreach (PluginHolder pluginHolder in this.PluginHolders)
            {
                if (pluginHolder != null)
                {
                    if (pluginHolder.ModuleType == ModuleType.Main && pluginHolder.PropertyPage != null && pluginHolder.PropertyPage.IsInit)
                    {
                        ((ScanToPDF.IScanToPDFPropertyPage)pluginHolder.PropertyPage).LoadData();
                    }
                }
            }
        }

        /// <summary>
        /// Expects an active holder and syncs the enable toggle's visibility and state from it; the
        /// state change writes the same value back through the toggle's handler.
        /// </summary>
        internal void RefreshGeneralSettings()
        {
            if(this.enableDisableToggle != null)
            {
                this.enableDisableToggle.Visible = this.ActivePluginHolder.CanBeDisabled;
                this.enableDisableToggle.Checked = !this.ActivePluginHolder.IsDisabled;
            }
        }

        /// <summary>
        /// Sets a holder's load state and checkbox from outside; setting the check also runs the
        /// ItemChecked handler once loading is over. The enable controls are refreshed only when
        /// the holder shares the active holder's Key, and an active holder must exist.
        /// </summary>
        internal void SelectPluginHolder(PluginHolder plugInHolder, bool flag)
        {
            if (plugInHolder != null)
            {
                plugInHolder.Loaded = flag;

                var item = GetListViewItemForHolder(plugInHolder);
                if (item != null)
                {
                    item.Checked = flag;
                }

                if (plugInHolder.Key == this.ActivePluginHolder.Key)
                {
                    this.RefreshEnableCmdText(this.ActivePluginHolder);
                }
            }
        }

        /// <summary>
        /// Shows the warning for ten seconds at a point 75 pixels right of the main list's right
        /// edge and 95 pixels below its top, in this control's coordinates.
        /// </summary>
        internal void DisplayWarning(string warningText)
        {
            // show warning 
            Point iconLocation = new Point(this.mainModulesListView.Left + this.mainModulesListView.Width + 75, this.mainModulesListView.Top + 95);
            // Turns the tooltip back on after HideWarning has turned it off.
            this.warningToolTip.Active = true;
            this.warningToolTip.Show(warningText, this, iconLocation.X, iconLocation.Y, 10000);
        }

        /// <summary>
        /// Turns the tooltip off; the null check covers calls made after Dispose.
        /// </summary>
        internal void HideWarning()
        {
            if (this.warningToolTip != null)
            {
                this.warningToolTip.Active = false;
            }
        }

        // This function is not an event handler.
        private void InitializeComponent()
        {
            this.cmdApply = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.pagePanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.disabledPluginPanel = new System.Windows.Forms.Panel();
            this.freePictureBox = new System.Windows.Forms.PictureBox();
            this.pluginIconPictureBox = new System.Windows.Forms.PictureBox();
            this.moduleVersionLabel = new System.Windows.Forms.Label();
            this.moduleMainLabel = new System.Windows.Forms.Label();
            this.moduleDescriptionPanel = new System.Windows.Forms.Panel();
            this.moduleDescriptionLabel = new System.Windows.Forms.Label();
            this.moduleLoadPanel = new System.Windows.Forms.Panel();
            this.moduleLoadLabel = new System.Windows.Forms.Label();
            this.pluginsPanel = new System.Windows.Forms.Panel();
            this.includeAllCheckBox = new System.Windows.Forms.Button();
            this.cmdRestart = new System.Windows.Forms.Button();
            this.cmdEnable = new System.Windows.Forms.Button();
            this.pluginDefTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.mainModulesListView = new ScanToPDFUI.WinForms.Controls.MyListView();
            this.plugInListView = new ScanToPDFUI.WinForms.Controls.MyListView();
            this.moduleDescriptionMoreLinkLabel = new System.Windows.Forms.TransparentLinkLabel();
            this.tableLayoutPanel.SuspendLayout();
            this.disabledPluginPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.freePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pluginIconPictureBox)).BeginInit();
            this.moduleDescriptionPanel.SuspendLayout();
            this.moduleLoadPanel.SuspendLayout();
            this.pluginsPanel.SuspendLayout();
            this.pluginDefTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdApply
            // 
            this.cmdApply.Location = new System.Drawing.Point(2424, 1029);
            this.cmdApply.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.cmdApply.Name = "cmdApply";
            this.cmdApply.Size = new System.Drawing.Size(148, 44);
            this.cmdApply.TabIndex = 4;
            this.cmdApply.Text = "Apply";
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(2264, 1029);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(148, 44);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Cancel";
            // 
            // cmdOK
            // 
            this.cmdOK.BackColor = System.Drawing.SystemColors.Control;
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(2104, 1029);
            this.cmdOK.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(148, 44);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            // 
            // pagePanel
            // 
            this.pagePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.tableLayoutPanel.SetColumnSpan(this.pagePanel, 7);
            this.pagePanel.Location = new System.Drawing.Point(704, 421);
            this.pagePanel.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.pagePanel.Name = "pagePanel";
            this.pagePanel.Size = new System.Drawing.Size(1872, 596);
            this.pagePanel.TabIndex = 7;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 8;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 700F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tableLayoutPanel.Controls.Add(this.disabledPluginPanel, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.mainModulesListView, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.plugInListView, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.pagePanel, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.moduleDescriptionPanel, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.moduleLoadPanel, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.pluginsPanel, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.cmdApply, 7, 6);
            this.tableLayoutPanel.Controls.Add(this.cmdCancel, 6, 6);
            this.tableLayoutPanel.Controls.Add(this.cmdOK, 5, 6);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 7;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 128F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 172F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 58F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 62F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(2580, 1085);
            this.tableLayoutPanel.TabIndex = 8;
            // 
            // disabledPluginPanel
            // 
            this.disabledPluginPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.tableLayoutPanel.SetColumnSpan(this.disabledPluginPanel, 7);
            this.disabledPluginPanel.Controls.Add(this.pluginDefTableLayoutPanel);
            this.disabledPluginPanel.Location = new System.Drawing.Point(704, 25);
            this.disabledPluginPanel.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.disabledPluginPanel.Name = "disabledPluginPanel";
            this.disabledPluginPanel.Size = new System.Drawing.Size(1872, 116);
            this.disabledPluginPanel.TabIndex = 1;
            // 
            // freePictureBox
            // 
            this.freePictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.freePictureBox.Location = new System.Drawing.Point(1764, 6);
            this.freePictureBox.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.freePictureBox.Name = "freePictureBox";
            this.pluginDefTableLayoutPanel.SetRowSpan(this.freePictureBox, 2);
            this.freePictureBox.Size = new System.Drawing.Size(104, 104);
            this.freePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.freePictureBox.TabIndex = 2;
            this.freePictureBox.TabStop = false;
            this.freePictureBox.Visible = false;
            // 
            // pluginIconPictureBox
            // 
            this.pluginIconPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pluginIconPictureBox.Location = new System.Drawing.Point(4, 6);
            this.pluginIconPictureBox.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.pluginIconPictureBox.Name = "pluginIconPictureBox";
            this.pluginDefTableLayoutPanel.SetRowSpan(this.pluginIconPictureBox, 2);
            this.pluginIconPictureBox.Size = new System.Drawing.Size(104, 104);
            this.pluginIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pluginIconPictureBox.TabIndex = 1;
            this.pluginIconPictureBox.TabStop = false;
            // 
            // moduleVersionLabel
            // 
            this.moduleVersionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.moduleVersionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.moduleVersionLabel.Location = new System.Drawing.Point(116, 58);
            this.moduleVersionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.moduleVersionLabel.Name = "moduleVersionLabel";
            this.moduleVersionLabel.Size = new System.Drawing.Size(1640, 58);
            this.moduleVersionLabel.TabIndex = 0;
            this.moduleVersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // moduleMainLabel
            // 
            this.moduleMainLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.moduleMainLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.moduleMainLabel.Location = new System.Drawing.Point(116, 0);
            this.moduleMainLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.moduleMainLabel.Name = "moduleMainLabel";
            this.moduleMainLabel.Size = new System.Drawing.Size(1640, 58);
            this.moduleMainLabel.TabIndex = 0;
            this.moduleMainLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // moduleDescriptionPanel
            // 
            this.moduleDescriptionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.tableLayoutPanel.SetColumnSpan(this.moduleDescriptionPanel, 7);
            this.moduleDescriptionPanel.Controls.Add(this.moduleDescriptionMoreLinkLabel);
            this.moduleDescriptionPanel.Controls.Add(this.moduleDescriptionLabel);
            this.moduleDescriptionPanel.Location = new System.Drawing.Point(704, 153);
            this.moduleDescriptionPanel.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.moduleDescriptionPanel.Name = "moduleDescriptionPanel";
            this.moduleDescriptionPanel.Size = new System.Drawing.Size(1872, 160);
            this.moduleDescriptionPanel.TabIndex = 9;
            // 
            // moduleDescriptionLabel
            // 
            this.moduleDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.moduleDescriptionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.moduleDescriptionLabel.Location = new System.Drawing.Point(0, 0);
            this.moduleDescriptionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.moduleDescriptionLabel.Name = "moduleDescriptionLabel";
            this.moduleDescriptionLabel.Size = new System.Drawing.Size(1848, 160);
            this.moduleDescriptionLabel.TabIndex = 0;
            // 
            // moduleLoadPanel
            // 
            this.moduleLoadPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.tableLayoutPanel.SetColumnSpan(this.moduleLoadPanel, 7);
            this.moduleLoadPanel.Controls.Add(this.moduleLoadLabel);
            this.moduleLoadPanel.Location = new System.Drawing.Point(704, 325);
            this.moduleLoadPanel.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.moduleLoadPanel.Name = "moduleLoadPanel";
            this.tableLayoutPanel.SetRowSpan(this.moduleLoadPanel, 2);
            this.moduleLoadPanel.Size = new System.Drawing.Size(1872, 84);
            this.moduleLoadPanel.TabIndex = 8;
            // 
            // moduleLoadLabel
            // 
            this.moduleLoadLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.moduleLoadLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.moduleLoadLabel.Location = new System.Drawing.Point(4, 0);
            this.moduleLoadLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.moduleLoadLabel.Name = "moduleLoadLabel";
            this.moduleLoadLabel.Size = new System.Drawing.Size(1692, 84);
            this.moduleLoadLabel.TabIndex = 0;
            this.moduleLoadLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // pluginsPanel
            // 
            this.pluginsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.pluginsPanel.Controls.Add(this.includeAllCheckBox);
            this.pluginsPanel.Controls.Add(this.cmdRestart);
            this.pluginsPanel.Controls.Add(this.cmdEnable);
            this.pluginsPanel.Location = new System.Drawing.Point(4, 363);
            this.pluginsPanel.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.pluginsPanel.Name = "pluginsPanel";
            this.pluginsPanel.Size = new System.Drawing.Size(692, 46);
            this.pluginsPanel.TabIndex = 0;
            // 
            // includeAllCheckBox
            // 
            this.includeAllCheckBox.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.includeAllCheckBox.Location = new System.Drawing.Point(4, 0);
            this.includeAllCheckBox.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.includeAllCheckBox.Name = "includeAllCheckBox";
            this.includeAllCheckBox.Size = new System.Drawing.Size(188, 46);
            this.includeAllCheckBox.TabIndex = 2;
            this.includeAllCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.includeAllCheckBox.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.includeAllCheckBox.UseVisualStyleBackColor = true;
            // 
            // cmdRestart
            // 
            this.cmdRestart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdRestart.Location = new System.Drawing.Point(356, 4);
            this.cmdRestart.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.cmdRestart.Name = "cmdRestart";
            this.cmdRestart.Size = new System.Drawing.Size(164, 42);
            this.cmdRestart.TabIndex = 9;
            this.cmdRestart.UseVisualStyleBackColor = true;
            this.cmdRestart.Visible = false;
            // 
            // cmdEnable
            // 
            this.cmdEnable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdEnable.Location = new System.Drawing.Point(526, 2);
            this.cmdEnable.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.cmdEnable.Name = "cmdEnable";
            this.cmdEnable.Size = new System.Drawing.Size(164, 42);
            this.cmdEnable.TabIndex = 2;
            this.cmdEnable.UseVisualStyleBackColor = true;
            // 
            // pluginDefTableLayoutPanel
            // 
            this.pluginDefTableLayoutPanel.ColumnCount = 3;
            this.pluginDefTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 112F));
            this.pluginDefTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pluginDefTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 112F));
            this.pluginDefTableLayoutPanel.Controls.Add(this.pluginIconPictureBox, 0, 0);
            this.pluginDefTableLayoutPanel.Controls.Add(this.moduleVersionLabel, 1, 1);
            this.pluginDefTableLayoutPanel.Controls.Add(this.freePictureBox, 2, 0);
            this.pluginDefTableLayoutPanel.Controls.Add(this.moduleMainLabel, 1, 0);
            this.pluginDefTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pluginDefTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.pluginDefTableLayoutPanel.Name = "pluginDefTableLayoutPanel";
            this.pluginDefTableLayoutPanel.RowCount = 2;
            this.pluginDefTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pluginDefTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pluginDefTableLayoutPanel.Size = new System.Drawing.Size(1872, 116);
            this.pluginDefTableLayoutPanel.TabIndex = 3;
            // 
            // mainModulesListView
            // 
            this.mainModulesListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.mainModulesListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mainModulesListView.EmptyMessage = "";
            this.mainModulesListView.Location = new System.Drawing.Point(4, 25);
            this.mainModulesListView.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.mainModulesListView.Name = "mainModulesListView";
            this.tableLayoutPanel.SetRowSpan(this.mainModulesListView, 3);
            this.mainModulesListView.Size = new System.Drawing.Size(692, 326);
            this.mainModulesListView.TabIndex = 2;
            this.mainModulesListView.UseCompatibleStateImageBehavior = false;
            // 
            // plugInListView
            // 
            this.plugInListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.plugInListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.plugInListView.EmptyMessage = "";
            this.plugInListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.plugInListView.Location = new System.Drawing.Point(4, 421);
            this.plugInListView.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.plugInListView.MultiSelect = false;
            this.plugInListView.Name = "plugInListView";
            this.tableLayoutPanel.SetRowSpan(this.plugInListView, 2);
            this.plugInListView.Size = new System.Drawing.Size(692, 658);
            this.plugInListView.TabIndex = 3;
            this.plugInListView.UseCompatibleStateImageBehavior = false;
            // 
            // moduleDescriptionMoreLinkLabel
            // 
            this.moduleDescriptionMoreLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moduleDescriptionMoreLinkLabel.Location = new System.Drawing.Point(1652, 133);
            this.moduleDescriptionMoreLinkLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.moduleDescriptionMoreLinkLabel.Name = "moduleDescriptionMoreLinkLabel";
            this.moduleDescriptionMoreLinkLabel.Size = new System.Drawing.Size(196, 44);
            this.moduleDescriptionMoreLinkLabel.TabIndex = 1;
            this.moduleDescriptionMoreLinkLabel.TabStop = true;
            this.moduleDescriptionMoreLinkLabel.Text = "More...";
            this.moduleDescriptionMoreLinkLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // OptionsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.Name = "OptionsDialog";
            this.Size = new System.Drawing.Size(2580, 1085);
            this.tableLayoutPanel.ResumeLayout(false);
            this.disabledPluginPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.freePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pluginIconPictureBox)).EndInit();
            this.moduleDescriptionPanel.ResumeLayout(false);
            this.moduleLoadPanel.ResumeLayout(false);
            this.pluginsPanel.ResumeLayout(false);
            this.pluginDefTableLayoutPanel.ResumeLayout(false);
            this.pluginDefTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
