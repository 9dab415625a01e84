/*
 * Builds an options page that lists the plugin files (*.xtm) found in the static plugins folder
 * and lets the user mark each one enabled or disabled. On apply it saves the enabled relative
 * paths to AppSettings.PlugInPaths and loads or unloads plugins to match. _AllPlugins holds one
 * PluginHolder per scanned file, and its Enabled flags are the working state; the list view only
 * shows them and is rebuilt whenever TileIcons is set. Tile view shows every plugin and a click
 * toggles it, while details view shows only enabled plugins and edits the set through the add and
 * remove buttons. LoadData must run, through OnInit, before any rebuild can fill the list, and the
 * page must be hosted in an OptionsForm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Vallator.Core.Localisation;
using Vallator.Gui.OptionsDialog;

using ScanToPDF.Core;

namespace ScanToPDF.UI
{
	internal class PagePlugins : PropertyPage, IScanToPDFPropertyPage, ILocalisable
	{
		private ScanToPDFCore scanToPDFCore { get; set; }
		/// <summary>
		/// Receives one icon for each item added with an icon, and that item's ImageIndex points at
		/// its image.
		/// </summary>
		private System.Windows.Forms.ImageList imageList;

		private bool _TileIcons = true;
		/// <summary>
		/// Stays false until LoadData fills _AllPlugins, so when the constructor sets TileIcons,
		/// the setter changes only the layout.
		/// </summary>
		private bool _dataLoaded;
		/// <summary>
		/// The Enabled flags on these holders are what FlushData saves; toggling, adding and
		/// removing change them before apply.
		/// </summary>
		private List<PluginHolder> _AllPlugins;

		internal PagePlugins(ScanToPDFCore scanToPDFCore)
		{
			this.scanToPDFCore = scanToPDFCore;
			InitializeComponent();

			// set arrow images
			List<Image> arrowImages = this.scanToPDFCore.Resourcer.GetImageList("Arrows", typeof(ArrowsUpDowEnum), new Size(16, 16));
			cmdUp.Image = arrowImages[(int)ArrowsUpDowEnum.Up];
			cmdDown.Image = arrowImages[(int)ArrowsUpDowEnum.Down];

			// set icon images
			List<Image> viewImages = this.scanToPDFCore.Resourcer.GetImageList("Views", typeof(ViewsEnum), new Size(24, 24));
			cmdIconView.Image = viewImages[(int)ViewsEnum.Icon];
			cmdRowView.Image = viewImages[(int)ViewsEnum.Row];

			SetupPlugInListViewFixed();

			// _dataLoaded is still false here, so the setter sets the tile layout without building
			// items; any exception it throws is ignored.
			try
			{
				TileIcons = true;
			}
			catch
			{
			}

			// A switch fires both radio handlers and they compute the same value: choosing row
			// view sets TileIcons to false once from each, so the list is rebuilt twice.
			cmdIconView.CheckedChanged += delegate (object sender, EventArgs e)
			{
				TileIcons = cmdIconView.Checked;
			};

			cmdRowView.CheckedChanged += delegate (object sender, EventArgs e)
			{
				TileIcons = !cmdRowView.Checked;
			};
		}

		private OptionsForm optionsForm
		{
			// Null unless the page sits in an OptionsForm; callers use the result without checking
			// it.
			get { return (this.ParentForm as OptionsForm); }
		}

		private bool TileIcons
		{
			get
			{
				return _TileIcons;
			}
			set
			{
				_TileIcons = value;
				// The layout is applied before the items are rebuilt, so AddPlugInToListview sees
				// the new mode when it decides on the path column and colours.
				SetupPlugInListViewVariable();
				if (_dataLoaded)
				{
					plugInListView.Items.Clear();
					foreach (PluginHolder ph in _AllPlugins)
					{
						// With three scanned plugins of which one is enabled, tile view lists all
						// three and details view lists one.
						if (TileIcons || ph.Enabled)
						{
							AddPlugInToListview(ph, -1);
						}
					}
					EnableButtons();
				}
			}
		}

		private Size IconSize
		{
			get
			{
				// presently fixed
				return new Size(48, 48);
			}
		}

		private Size TileSize
		{
			get
			{
				// presently fixed
				return new Size(150, 80);
			}
		}

		/// <summary>
		/// When added settings the property will be a full path, absolue or rleative to application settings path, 
		/// indentifying the settings folder which this class must use
		/// </summary>
		public string SettingsFolder
		{
			get
			{
				return string.Empty;
			}
		}

		public bool CanBeDisabled { get { return false; } }
		public bool IsDisabled { get { return false; } set { } }
		/// <summary>
		/// Asccertains if a particular implemnetation can performed with a global application or document profile scope
		/// </summary>
		public bool CanBeDocumentProfileDependent
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Ascertains whether the current instance is performing with a With global application or document profile scope
		/// </summary>
		public bool IsDocumentProfileDependent
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Ascertains whether the result of this page should cause the scanning process to restart
		/// </summary>
		public bool ShouldFlush
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Ascertains whether the responsibility for responding to check changes to the globa profile rests with this page or with someone else
		/// </summary>
		public EventHandler RepondToGlobalOptionCheckChange
		{
			get
			{
				// returning null means this page does not react to globl control checkboxes
				return null;
			}
		}

		#region PropertyPage Overrides
		/// <summary>
		/// Called once after the pages are created but before any dialog controls are created
		/// </summary>
		public override void OnInit()
		{
			SuspendLayout();

			LoadData();

			ResumeLayout();
		}

		/// <summary>
		/// Method used to internationalise the resources as necessary for language dependent resources
		/// </summary>
		/// <param name="localiser">Localisation provider</param>
		public override void LoadLanguageDependentResources(ILocaliser localiser)
		{
			base.LoadLanguageDependentResources(localiser);
			if (localiser != null)
			{
				cmdPlugInAdd.Text = localiser.ResourceString("Standard.CmdAddText");
				cmdPlugInRemove.Text = localiser.ResourceString("Standard.CmdRemoveText");
				cmdRemoveAll.Text = localiser.ResourceString("Standard.CmdRemoveAllText");
				morePluginLinkLabel.Text = localiser.ResourceString(scanToPDFCore.IsScanToEmail ? "Product.UrlText.ScanToEmailFindPlugins" : "Product.UrlText.ScanToPDFFindPlugins");

				if (plugInListView.Columns != null && plugInListView.Columns.Count > (int)PluginColumnsEnum.Path)
				{
					plugInListView.Columns[(int)PluginColumnsEnum.Name].Text = localiser.ResourceString("Dialog.PluginList.Name");
					plugInListView.Columns[(int)PluginColumnsEnum.Version].Text = localiser.ResourceString("Dialog.PluginList.Version");
					plugInListView.Columns[(int)PluginColumnsEnum.Path].Text = localiser.ResourceString("Dialog.PluginList.Path");
				}
			}
		}

		/// <summary>
		/// Called whenever a page is selected (often before the dialog box is created for the first page)
		/// </summary>
		public override void OnSetActive()
		{
			optionsForm.scanToPDFCore.ScanToPDFUI.InitialiseHelpTopics(this);
		}

		/// <summary>
		/// Called when the user clicks the OK or Apply buttons
		/// Also whenever the user selects a different page, after the current page passed validation
		/// </summary>
		public override void OnApply()
		{
			FlushData();
		}
		#endregion

		#region IOptionPropertyPage Implementation
		public void LoadData()
		{
			// Set first so that the TileIcons reassignment at the end rebuilds the list.
			_dataLoaded = true;
			// sets path relative to for all subsequently instantiated PluginHolder objects
			PluginHolder.PathRelativeTo = optionsForm.scanToPDFCore.ApplicationFolder;
			_AllPlugins = new List<PluginHolder>();
			// Only files directly in this folder become holders; GetFiles throws if the folder
			// does not exist.
			foreach (string f in Directory.GetFiles(ScanToPDFCore.StaticPluginsFolder, "*.xtm"))
			{
				PluginHolder ph = new PluginHolder(f, IconSize);
				// A plugin is enabled when its relative path matches a saved path without regard
				// to case (see IsPluginEnabled).
				ph.Enabled = IsPluginEnabled(ph.RelativePath);

				_AllPlugins.Add(ph);
			}
			// Assigning the property to itself runs the setter, which now fills the list.
			TileIcons = TileIcons;
		}

		/// <summary>
		/// Compares each holder with the saved paths. Example: saved {a, b} and enabled {b, c} give
		/// new paths {b, c}, with c to load and a to unload; invalid holders count as disabled.
		/// </summary>
		public void FlushData()
		{
			List<string> paths = new List<string>();
			List<string> pathsToLoad = new List<string>();
			List<string> pathsToUnload = new List<string>();
			foreach (PluginHolder ph in _AllPlugins)
			{
				if (ph.Valid && ph.Enabled)
				{
					paths.Add(ph.RelativePath);
					if (!optionsForm.scanToPDFCore.AppSettings.PlugInPaths.Contains(ph.RelativePath))
					{
						pathsToLoad.Add(ph.Path);
					}
				}
				else if (optionsForm.scanToPDFCore.AppSettings.PlugInPaths.Contains(ph.RelativePath))
				{
					pathsToUnload.Add(ph.Path);
				}
			}

			// The settings are replaced before any plugin is unloaded or loaded, so they keep the
			// user's choice even when a load or unload throws and is only traced.
			optionsForm.scanToPDFCore.AppSettings.PlugInPaths = paths;

			foreach (string path in pathsToUnload)
			{
				try
				{
					// Set before the unload call, so a restart is flagged even if unloading
					// throws; for loads it is set only after AddPlugIn returns.
					optionsForm.RestartRequired = true;
					scanToPDFCore.PlugInCollection.UnloadPlugInByPath(path);
				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.TraceError(ex.ToString());
				}
			}

			foreach (string path in pathsToLoad)
			{
				try
				{
					ScanToPDFPlugIn plugIn = new ScanToPDFPlugIn(scanToPDFCore, path);
					if (plugIn != null)
					{
						scanToPDFCore.PlugInCollection.AddPlugIn(plugIn);
						optionsForm.RestartRequired = true;
					}
				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.TraceError(ex.ToString());
				}
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// The indexes follow the order in which SetupPlugInListViewFixed adds the columns: name
		/// 150, version 60 and path 260 pixels wide.
		/// </summary>
		private enum PluginColumnsEnum
		{
			Name,
			Version,
			Path
		}

		private void cmdPlugInAdd_Click(object sender, EventArgs e)
		{
			AddPlugin();
		}

		private void cmdPlugInRemove_Click(object sender, EventArgs e)
		{
			RemoveSelectedPlugins();
		}

		private void cmdUp_Click(object sender, EventArgs e)
		{
			MoveUp();
		}

		private void cmdDown_Click(object sender, EventArgs e)
		{
			MoveDown();
		}

		private void cmdRemoveAll_Click(object sender, EventArgs e)
		{
			RemoveAllPlugins();
		}

		private void morePluginLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string urlKey = scanToPDFCore.IsScanToEmail ? "Product.Url.ScanToEmailFindPlugins" : "Product.Url.ScanToPDFFindPlugins";
			string url = scanToPDFCore.Localiser.ResourceString(urlKey);
			// An empty or missing localised URL makes the link do nothing.
			if (!string.IsNullOrEmpty(url))
			{
				object os;
				scanToPDFCore.ScanToPDFUI.ExecuteCommand(ScanToPDF.Plugin.UICommand.OpenWebPageBrowser, out os, url);
			}
		}

		private void plugInListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			EnableButtons();
		}
		#endregion

		#region Private Functions
		/// <summary>
		/// Each saved path goes through AbsoluteToRelativePath against the application folder, then
		/// is compared with the holder's relative path without regard to case.
		/// </summary>
		private bool IsPluginEnabled(string plugInPath)
		{
			foreach (string path in optionsForm.scanToPDFCore.AppSettings.PlugInPaths)
			{
				if (string.Compare(Vallator.Core.GlobalHelper.AbsoluteToRelativePath(optionsForm.scanToPDFCore.ApplicationFolder, path), plugInPath, true) == 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only holders built by LoadData can be found; a file outside the scanned folder returns
		/// null, and AddPlugin skips it.
		/// </summary>
		private PluginHolder FindPluginHolder(string plugInPath)
		{
			string relativePath = Vallator.Core.GlobalHelper.AbsoluteToRelativePath(optionsForm.scanToPDFCore.ApplicationFolder, plugInPath);

			foreach (PluginHolder ph in _AllPlugins)
			{
				if (string.Compare(ph.RelativePath, relativePath, true) == 0)
				{
					return ph;
				}
			}
			return null;
		}

		private void AddPlugInToListview(PluginHolder pluginHolder, int insertPos)
		{
			// Invalid holders are not listed, though they stay in _AllPlugins.
			if (pluginHolder.Valid)
			{
				int imageIndex = -1;

				if (imageList != null && pluginHolder.Icon != null)
				{
					imageList.Images.Add(pluginHolder.Icon);
					imageIndex = imageList.Images.Count - 1;
				}

				ListViewItem lvi = null;
				lvi = new ListViewItem(pluginHolder.Name);
				SetColorFromPluginHolder(lvi, pluginHolder);

				lvi.SubItems.Add(pluginHolder.Version);

				// The path column is filled only in details view; tiles show the name and version.
				if (!TileIcons)
				{
					lvi.SubItems.Add(pluginHolder.RelativePath);
				}

				lvi.ToolTipText = pluginHolder.Path;

				if (imageIndex > -1)
				{
					lvi.ImageIndex = imageIndex;
				}

				lvi.Tag = pluginHolder;
				// The relative path also serves as the item key, which AddPlugin checks with
				// ContainsKey to skip duplicates.
				lvi.Name = pluginHolder.RelativePath;

				if (insertPos >= 0)
				{
					plugInListView.Items.Insert(insertPos, lvi);
				}
				else
				{
					plugInListView.Items.Add(lvi);
				}
			}
		}

		/// <summary>
		/// Only tile view is coloured: enabled items are light green with black text and disabled
		/// ones white with gray text; every item listed in details view is enabled.
		/// </summary>
		private void SetColorFromPluginHolder(ListViewItem lvi, PluginHolder pluginHolder)
		{
			if (TileIcons)
			{
				lvi.ForeColor = pluginHolder.Enabled ? Color.Black : Color.Gray;
				lvi.BackColor = pluginHolder.Enabled ? Color.LightGreen : Color.White;
			}
		}

		/// <summary>
		/// In tile view a click flips the clicked plugin's Enabled flag and recolours it; nothing
		/// is loaded until FlushData runs.
		/// </summary>
		private void TogglePlugin(object sender, MouseEventArgs e)
		{
			if (TileIcons)
			{
				ListViewHitTestInfo hitTest = plugInListView.HitTest(e.X, e.Y);
				if (hitTest.Item != null)
				{
					ListViewItem lvi = hitTest.Item;
					PluginHolder pluginHolder = (PluginHolder)lvi.Tag;
					pluginHolder.Enabled = !pluginHolder.Enabled;
					SetColorFromPluginHolder(lvi, pluginHolder);
					plugInListView.Invalidate();
				}
			}
		}

		private void AddPlugin()
		{
			string caption = optionsForm.scanToPDFCore.Localiser.ResourceString("Dialog.AddPlugIn.Caption");
			string filter = optionsForm.scanToPDFCore.Localiser.ResourceString("Dialog.AddPlugIn.Filter", scanToPDFCore.VallatorProductName, "xtm");

			// Lowercased so that the StartsWith test below ignores case.
			string defaultFolder = optionsForm.scanToPDFCore.PluginsFolder.ToLower();

			string[] paths = scanToPDFCore.ScanToPDFUI.OpenFileDialogBrowseForFiles(caption, filter, defaultFolder);
			if (paths == null)
				return;

			foreach (string absPath in paths)
			{
				if (!string.IsNullOrEmpty(absPath))
				{
					string path = absPath.ToLower();
					// A file picked inside the plugins folder becomes a path relative to the
					// application folder, which matches the item keys. Any other file keeps its
					// lowercased absolute path, and FindPluginHolder converts it again.
					if (path.StartsWith(defaultFolder.ToLower()))
					{
						path = Vallator.Core.GlobalHelper.AbsoluteToRelativePath(optionsForm.scanToPDFCore.ApplicationFolder, absPath);
					}
					// exclude duplicates
					if (!plugInListView.Items.ContainsKey(path))
					{
						PluginHolder ph = FindPluginHolder(path);
						if (ph != null && ph.Valid)
						{
							ph.Enabled = true;
							// Enabling the holder marks it for saving; the item goes before the
							// selected one, or at the end when nothing is selected.
							AddPlugInToListview(ph, SelectedPluginIndex);
						}
					}
				}
			}
		}

		private void RemoveSelectedPlugins()
		{
			if (plugInListView.SelectedItems != null && plugInListView.SelectedItems.Count > 0)
			{
				(plugInListView.SelectedItems[0].Tag as PluginHolder).Enabled = false;
				plugInListView.Items.Remove(plugInListView.SelectedItems[0]);
			}
		}

		private void RemoveAllPlugins()
		{
			if (plugInListView.Items != null && plugInListView.Items.Count > 0)
			{
				// colour transform needed if depreciated attemptin tile style
				if (TileIcons)
				{
					// Tile view keeps every item and greys it out, since disabled plugins stay
					// visible there.
					foreach (ListViewItem lvi in plugInListView.Items)
					{
						PluginHolder pluginHolder = (PluginHolder)lvi.Tag;
						pluginHolder.Enabled = false;
						SetColorFromPluginHolder(lvi, pluginHolder);
					}
					plugInListView.Invalidate();
				}
				else
				{
					// Details view lists only enabled plugins, so once they are all disabled the
					// list is emptied.
					foreach (ListViewItem lvi in plugInListView.Items)
					{
						((PluginHolder)lvi.Tag).Enabled = false;
					}
					plugInListView.Items.Clear();
				}
			}
		}

		private int SelectedPluginIndex
		{
			get
			{
				int pos = -1;
				// Returns -1 when nothing is selected; tile view undoes selections at once, so the
				// result there is normally -1.
				if (plugInListView.SelectedIndices.Count > 0)
				{
					pos = plugInListView.SelectedIndices[0];
				}
				return pos;
			}
		}

		private void EnableButtons()
		{
			int i = SelectedPluginIndex;

			cmdRemoveAll.Enabled = true;
			cmdPlugInRemove.Enabled = (i > -1);
			cmdUp.Enabled = (i > 0);
			// With three items and the third selected (index 2), Up is enabled and Down is not.
			cmdDown.Enabled = (i >= 0 && i < plugInListView.Items.Count - 1);
		}

		/// <summary>
		/// Only the list view order changes; _AllPlugins, which FlushData walks, keeps the order in
		/// which the files were scanned.
		/// </summary>
		private void MoveUp()
		{
			int i = SelectedPluginIndex;
			if (i > 0)
			{
				ListViewItem lvi = plugInListView.Items[i];
				plugInListView.Items.Remove(lvi);
				plugInListView.Items.Insert(i - 1, lvi);
			}
		}

		private void MoveDown()
		{
			int i = SelectedPluginIndex;
			if (i > -1 && i < plugInListView.Items.Count)
			{
				ListViewItem lvi = plugInListView.Items[i];
				plugInListView.Items.Remove(lvi);
				plugInListView.Items.Insert(i + 1, lvi);
			}
		}

		/// <summary>
		/// Runs once from the constructor to add the three columns, the 32-bit image list sized by
		/// IconSize, and the click and selection handlers. Attaching the handlers again would
		/// toggle a plugin twice per click.
		/// </summary>
		private void SetupPlugInListViewFixed()
		{
			plugInListView.Items.Clear();

			plugInListView.Columns.Add("", 150, System.Windows.Forms.HorizontalAlignment.Left);
			plugInListView.Columns.Add("", 60, System.Windows.Forms.HorizontalAlignment.Center);
			plugInListView.Columns.Add("", 260, System.Windows.Forms.HorizontalAlignment.Left);

			imageList = new System.Windows.Forms.ImageList();
			imageList.ImageSize = IconSize;
			imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			plugInListView.LargeImageList = imageList;
			plugInListView.MultiSelect = false;
			plugInListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			plugInListView.AllowColumnReorder = false;
			plugInListView.ShowItemToolTips = true;
			plugInListView.AllowDrop = false;
			plugInListView.OwnerDraw = false;

			plugInListView.MouseClick += new MouseEventHandler(TogglePlugin);
			plugInListView.ItemSelectionChanged += delegate (object sender, ListViewItemSelectionChangedEventArgs e)
			{
				// Tile view undoes the selection so that a click only toggles the plugin, and the
				// remove and move buttons stay disabled there.
				if (TileIcons && e.IsSelected)
				{
					e.Item.Selected = false;
				}
			};

			// switch controls
			cmdIconView.Visible = true;
			cmdRowView.Visible = true;
			cmdUp.Visible = false;
			cmdDown.Visible = false;
		}

		/// <summary>
		/// Called on every TileIcons change: tile view hides the selection and the add and remove
		/// buttons, and details view shows full-row selection along with those buttons.
		/// </summary>
		private void SetupPlugInListViewVariable()
		{
			plugInListView.HideSelection = TileIcons;
			plugInListView.FullRowSelect = !TileIcons;
			plugInListView.View = TileIcons ? View.Tile : View.Details;
			plugInListView.TileSize = TileSize;

			// switch controls
			cmdPlugInAdd.Visible = !TileIcons;
			cmdPlugInRemove.Visible = !TileIcons;
		}
		#endregion

		#region Private Vars
		bool IScanToPDFPropertyPage.IsDisposed
		{
			get
			{
				return IsDisposed;
			}
		}

		#endregion

		#region Component Designer generated code /// <summary> /// Required method for Designer support - do not modify /// the contents of this method with the code editor. /// </summary>
		private System.ComponentModel.IContainer components;
		private Button cmdPlugInRemove;
		private Button cmdPlugInAdd;
		private LinkLabel morePluginLinkLabel;
		private RadioButton cmdIconView;
		private RadioButton cmdRowView;
		private ListView plugInListView;
		private Button cmdRemoveAll;
		private Button cmdUp;
		private Button cmdDown;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.morePluginLinkLabel = new System.Windows.Forms.LinkLabel();
			this.cmdPlugInRemove = new System.Windows.Forms.Button();
			this.cmdPlugInAdd = new System.Windows.Forms.Button();
			this.cmdRemoveAll = new System.Windows.Forms.Button();
			this.cmdUp = new System.Windows.Forms.Button();
			this.cmdDown = new System.Windows.Forms.Button();
			this.plugInListView = new System.Windows.Forms.ListView();
			this.cmdIconView = new System.Windows.Forms.RadioButton();
			this.cmdRowView = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// morePluginLinkLabel
			// 
			this.morePluginLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.morePluginLinkLabel.Location = new System.Drawing.Point(3, 222);
			this.morePluginLinkLabel.Name = "morePluginLinkLabel";
			this.morePluginLinkLabel.Size = new System.Drawing.Size(416, 48);
			this.morePluginLinkLabel.TabIndex = 14;
			this.morePluginLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.morePluginLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.morePluginLinkLabel_LinkClicked);
			// 
			// cmdPlugInRemove
			// 
			this.cmdPlugInRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdPlugInRemove.Location = new System.Drawing.Point(496, 81);
			this.cmdPlugInRemove.Name = "cmdPlugInRemove";
			this.cmdPlugInRemove.Size = new System.Drawing.Size(91, 24);
			this.cmdPlugInRemove.TabIndex = 3;
			this.cmdPlugInRemove.Click += new System.EventHandler(this.cmdPlugInRemove_Click);
			// 
			// cmdPlugInAdd
			// 
			this.cmdPlugInAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdPlugInAdd.Location = new System.Drawing.Point(496, 49);
			this.cmdPlugInAdd.Name = "cmdPlugInAdd";
			this.cmdPlugInAdd.Size = new System.Drawing.Size(91, 24);
			this.cmdPlugInAdd.TabIndex = 2;
			this.cmdPlugInAdd.Click += new System.EventHandler(this.cmdPlugInAdd_Click);
			// 
			// cmdRemoveAll
			// 
			this.cmdRemoveAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdRemoveAll.Location = new System.Drawing.Point(496, 195);
			this.cmdRemoveAll.Name = "cmdRemoveAll";
			this.cmdRemoveAll.Size = new System.Drawing.Size(91, 24);
			this.cmdRemoveAll.TabIndex = 6;
			this.cmdRemoveAll.Click += new System.EventHandler(this.cmdRemoveAll_Click);
			// 
			// cmdUp
			// 
			this.cmdUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdUp.Location = new System.Drawing.Point(525, 129);
			this.cmdUp.Name = "cmdUp";
			this.cmdUp.Size = new System.Drawing.Size(28, 28);
			this.cmdUp.TabIndex = 4;
			this.cmdUp.Click += new System.EventHandler(this.cmdUp_Click);
			// 
			// cmdDown
			// 
			this.cmdDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdDown.Location = new System.Drawing.Point(525, 161);
			this.cmdDown.Name = "cmdDown";
			this.cmdDown.Size = new System.Drawing.Size(28, 28);
			this.cmdDown.TabIndex = 5;
			this.cmdDown.Click += new System.EventHandler(this.cmdDown_Click);
			// 
			// plugInListView
			// 
			this.plugInListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.plugInListView.Location = new System.Drawing.Point(5, 10);
			this.plugInListView.Name = "plugInListView";
			this.plugInListView.Size = new System.Drawing.Size(485, 209);
			this.plugInListView.TabIndex = 1;
			this.plugInListView.UseCompatibleStateImageBehavior = false;
			this.plugInListView.SelectedIndexChanged += new System.EventHandler(this.plugInListView_SelectedIndexChanged);
			// 
			// cmdIconView
			// 
			this.cmdIconView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdIconView.Appearance = System.Windows.Forms.Appearance.Button;
			this.cmdIconView.Checked = true;
			this.cmdIconView.Location = new System.Drawing.Point(510, 10);
			this.cmdIconView.Name = "cmdIconView";
			this.cmdIconView.Size = new System.Drawing.Size(26, 26);
			this.cmdIconView.TabIndex = 15;
			this.cmdIconView.TabStop = true;
			this.cmdIconView.UseVisualStyleBackColor = true;
			// 
			// cmdRowView
			// 
			this.cmdRowView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdRowView.Appearance = System.Windows.Forms.Appearance.Button;
			this.cmdRowView.Location = new System.Drawing.Point(541, 10);
			this.cmdRowView.Name = "cmdRowView";
			this.cmdRowView.Size = new System.Drawing.Size(26, 26);
			this.cmdRowView.TabIndex = 15;
			this.cmdRowView.UseVisualStyleBackColor = true;
			// 
			// PagePlugins
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cmdRowView);
			this.Controls.Add(this.cmdIconView);
			this.Controls.Add(this.plugInListView);
			this.Controls.Add(this.morePluginLinkLabel);
			this.Controls.Add(this.cmdDown);
			this.Controls.Add(this.cmdUp);
			this.Controls.Add(this.cmdRemoveAll);
			this.Controls.Add(this.cmdPlugInRemove);
			this.Controls.Add(this.cmdPlugInAdd);
			this.Name = "PagePlugins";
			this.Size = new System.Drawing.Size(593, 270);
			this.ResumeLayout(false);
		}

		#endregion

	}
}
