using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Vallator.Core.Localisation;
using Vallator.Gui;
using Vallator.Gui.ThumbnailListBox;

using ScanToPDF.Core;
using ScanToPDF.Plugin;

namespace ScanToPDF.UI
{
	/// <summary>
	/// The main window's menus, commands, tabs, message boxes and batch view.
	/// </summary>
	public sealed partial class MainFrame
	{
		const bool SHOW_TABBED_UI = true;
		private const int WM_COPYDATA = 0x004A;

		#region Menus
		void RegisterMenuEventHandlers()
		{
			menuSelectDevice.DropDownItems.AddRange(new ToolStripItem[] { menuSelTwainDevice, menuSelWIADevice });
			menuImport.DropDownItems.AddRange(new ToolStripItem[] { menuImportSingleFile, menuImportFromFolder });
			menuFile.DropDownItems.AddRange(new ToolStripItem[] { menuSelectDevice, menuScan, menuImport, new ToolStripSeparator(),
				menuSave, menuSend, menuAbandonBatch, new ToolStripSeparator(), menuOpenSaveFolder, menuViewLastSavedFile,
				menuExportSettings, new ToolStripSeparator(), menuExit });
			menuView.DropDownItems.AddRange(new ToolStripItem[] { menuShowDeviceUI, menuAutomaticSaveUI, menuShowMailUI,
				menuShowDocumentView, new ToolStripSeparator(), menuOptions });
			menuHelp.DropDownItems.AddRange(new ToolStripItem[] { menuShowHelp, menuCheckForUpdate, menuAbout });
			mainFrameMenuStrip.Items.AddRange(new ToolStripItem[] { menuFile, menuEdit, menuView, menuHelp });

			menuSelTwainDevice.Click += ShowSelectCaptureSource;
			menuSelWIADevice.Click += ShowSelectCaptureSource;
			menuScan.Click += (sender, e) => scanToPDFCore.QueueCommand(ScanToPDFCommand.ScanFromSelectedDevice);
			menuImportSingleFile.Click += (sender, e) => scanToPDFCore.QueueCommand(ScanToPDFCommand.ImportSingleFile);
			menuImportFromFolder.Click += (sender, e) => scanToPDFCore.QueueCommand(ScanToPDFCommand.ImportNextFolderFile);
			menuSave.Click += (sender, e) => scanToPDFCore.QueueCommand(ScanToPDFCommand.Save);
			menuSend.Click += (sender, e) => scanToPDFCore.QueueCommand(ScanToPDFCommand.Send);
			menuAbandonBatch.Click += (sender, e) => scanToPDFCore.AbandonBatchCommand();
			menuOpenSaveFolder.Click += (sender, e) => OpenWithShell(scanToPDFCore.CoreSettings.CapturePreferences.SaveOptionsDefinition.DefaultFolder);
			menuViewLastSavedFile.Click += (sender, e) => OpenWithShell(scanToPDFCore.LastOutputFilePath);
			menuExportSettings.Click += MenuExportSettings_Click;
			menuExit.Click += (sender, e) => (TabbedMainFrameParent ?? (Form)this).Close();
			menuShowDeviceUI.Click += ToggleDeviceUIHandler;
			menuAutomaticSaveUI.Click += ToggleAutomaticSaveUIHandler;
			menuShowMailUI.Click += ToggleMailUIHandler;
			menuShowDocumentView.Click += (sender, e) => ShowDocumentViewPage();
			menuOptions.Click += ShowOptions;
			menuShowHelp.Click += (sender, e) => ShowHelp();
			menuCheckForUpdate.Click += (sender, e) => VisitWebLink(scanToPDFCore.Localiser.ResourceString("Product.Url"));
			menuAbout.Click += (sender, e) => ShowLogoForm(true);
			menuFile.DropDownOpening += (sender, e) =>
			{
				menuSave.Enabled = menuSend.Enabled = menuAbandonBatch.Enabled = scanToPDFCore.CapturedPageCollection.Count > 0;
				menuViewLastSavedFile.Enabled = File.Exists(scanToPDFCore.LastOutputFilePath);
				UIState.AllowViewLastSavedFile = menuViewLastSavedFile.Enabled;
				RaiseUIEvent("plugInUpdateUIState", EventTriggerId.RequestDocumentObjectState);
			};
			menuView.DropDownOpening += (sender, e) => RefreshDeviceUIIcon();

			tbSaveButton.Tag = ScanToPDFCommand.Save;
			tbSaveButton.DropDownItems.AddRange(new ToolStripItem[] { tbSaveOpButton, tbSendOnlyButton });
			tbCancelImport.Click += (sender, e) => scanToPDFCore.CancelCapture();
		}

		void MenuExportSettings_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "Zip (*.zip)|*.zip";
				dialog.FileName = scanToPDFCore.InternalName + "Settings.zip";
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					scanToPDFCore.SaveSettings();
					new ZippedSettingsHelper(scanToPDFCore, null).ZipSettings(scanToPDFCore.ScanToPDFCommonApplicationDataFolder, dialog.FileName);
				}
			}
		}

		static void OpenWithShell(string path)
		{
			if (string.IsNullOrEmpty(path) || !(File.Exists(path) || Directory.Exists(path)))
				return;
			try
			{
				if (Environment.OSVersion.Platform == PlatformID.Unix)
					Process.Start("xdg-open", "\"" + path + "\"");
				else
					Process.Start(path);
			}
			catch (Exception) { }
		}

		void LoadUIElementText(ILocaliser localiser, UIElement uiElement)
		{
			if (localiser == null)
				return;
			switch (uiElement)
			{
				case UIElement.MainMenuBar:
					foreach (ToolStripMenuItem item in new ToolStripMenuItem[] { menuFile, menuSelectDevice, menuSelTwainDevice, menuSelWIADevice,
						menuScan, menuImport, menuImportSingleFile, menuImportFromFolder, menuSave, menuSend, menuAbandonBatch,
						menuOpenSaveFolder, menuViewLastSavedFile, menuExportSettings, menuExit, menuEdit, menuView, menuShowDeviceUI,
						menuAutomaticSaveUI, menuShowMailUI, menuShowDocumentView, menuOptions, menuHelp, menuShowHelp, menuCheckForUpdate, menuAbout })
					{
						item.Text = localiser.ResourceString("Menu." + item.Name + ".Text");
					}
					break;
				case UIElement.ToolBar:
					foreach (ToolStripItem item in toolBar.Items)
						LoadToolStripItemText(localiser, item);
					foreach (ToolStripItem item in tbCaptureButton.DropDownItems)
						LoadToolStripItemText(localiser, item);
					foreach (ToolStripItem item in tbSaveButton.DropDownItems)
						LoadToolStripItemText(localiser, item);
					break;
			}
		}

		static void LoadToolStripItemText(ILocaliser localiser, ToolStripItem item)
		{
			if (string.IsNullOrEmpty(item.Name))
				return;
			item.Text = localiser.ResourceString("ToolBar." + item.Name + ".Text");
			item.ToolTipText = item.Text;
		}

		void ShowLogoForm(bool aboutForm)
		{
			Bitmap splash = scanToPDFCore.Resourcer.GetResource(ResourceTypes.Sprite, "Splash.png") as Bitmap ?? new Bitmap(551, 282);
			string url = scanToPDFCore.Localiser.ResourceString("Product.Url");
			splashForm = new LogoForm(this, scanToPDFCore.Localiser, splash, aboutForm, scanToPDFCore.ActivationEventArgs.SerialNo, url,
				(sender, e) => VisitWebLink(url));
			if (aboutForm)
				splashForm.ShowDialog(this);
			else
				splashForm.Show();
		}

		void ShowDocumentViewPage()
		{
			if (documentViewPage == null || documentViewPage.IsDisposed)
				documentViewPage = new ScanToPDFUI.WinForms.Forms.DocumentViewPage(scanToPDFCore, this);
			UIState.IsDisplayingDocumentView = true;
			documentViewPage.FormClosed += (sender, e) => UIState.IsDisplayingDocumentView = false;
			documentViewPage.BuildDocumentList(UICommand.Refresh);
			AddTab(STR_DocumentViewPage, documentViewPage, true);
		}
		#endregion

		#region Options and help
		internal void ShowOptions(object sender, EventArgs e)
		{
			if (ContainsTab(STR_Options))
			{
				SelectTab(STR_Options);
				return;
			}
			bool asTabForm = SHOW_TABBED_UI && SupportsTabbedUI;
			optionsForm = new OptionsForm(scanToPDFCore, asTabForm);
			if (e is CaptureImportSourceEventArgs)
				optionsForm.SelectAutoFileFolder();
			if (asTabForm)
			{
				AddTab(STR_Options, optionsForm, true);
			}
			else
			{
				FitOnScreen(optionsForm);
				using (optionsForm)
					optionsForm.ShowDialog(this);
				optionsForm = null;
				RefreshClientUI();
			}
		}

		/// <summary>
		/// Gives a dialog at least three quarters of the screen's working area and keeps it on the screen, centred on the main window.
		/// </summary>
		void FitOnScreen(Form form)
		{
			Rectangle area = Screen.FromControl(this).WorkingArea;
			Size size = new Size(Math.Min(area.Width, Math.Max(form.Width, area.Width * 3 / 4)), Math.Min(area.Height, Math.Max(form.Height, area.Height * 3 / 4)));
			Point location = new Point(Left + (Width - size.Width) / 2, Top + (Height - size.Height) / 2);
			location.X = Math.Max(area.Left, Math.Min(location.X, area.Right - size.Width));
			location.Y = Math.Max(area.Top, Math.Min(location.Y, area.Bottom - size.Height));
			form.StartPosition = FormStartPosition.Manual;
			form.Bounds = new Rectangle(location, size);
		}

		internal static void ShowHelp()
		{
			VisitWebLink(helpContextUrl);
		}

		public void InitialiseHelpTopics(Control control)
		{
			InitialiseHelpTopics(control, null, null);
		}

		public void InitialiseHelpTopics(Control control, Control helpControl)
		{
			InitialiseHelpTopics(control, helpControl, null);
		}

		/// <summary>
		/// Remembers the control the help refers to; a help table, where a page gives one, names its address on the first line.
		/// </summary>
		public void InitialiseHelpTopics(Control control, Control helpControl, Stream helpTableStream)
		{
			helpContextCtrl = helpControl ?? control;
			helpContextUrl = scanToPDFCore.Localiser.ResourceString("Product.HelpUrl");
			if (helpTableStream != null)
			{
				using (StreamReader reader = new StreamReader(helpTableStream))
				{
					string line = reader.ReadLine();
					if (!string.IsNullOrEmpty(line))
						helpContextUrl = line.Trim();
				}
			}
		}
		#endregion

		#region Tabs
		public bool ContainsTab(string name)
		{
			return SupportsTabbedUI && TabbedMainFrameParent.Tabs.Exists(t => t.Content != null && t.Content.Name == name);
		}

		public void SelectTab(string name)
		{
			int index = TabbedMainFrameParent.Tabs.FindIndex(t => t.Content != null && t.Content.Name == name);
			if (index >= 0)
				TabbedMainFrameParent.SelectedTabIndex = index;
		}

		/// <summary>
		/// Shows the form in a tab of the tabbed window, or on its own where there is none.
		/// </summary>
		public void AddTab(string name, Form form, bool select)
		{
			form.Name = name;
			if (SupportsTabbedUI)
			{
				TabbedMainFrameParent.Tabs.Add(new Stratman.Windows.Forms.TitleBarTabs.TitleBarTab(TabbedMainFrameParent) { Content = form });
				if (select)
					TabbedMainFrameParent.SelectedTabIndex = TabbedMainFrameParent.Tabs.Count - 1;
			}
			else
			{
				form.Show(this);
				if (select)
					form.Activate();
			}
		}
		#endregion

		#region Commands
		public bool ExecuteCommand(UICommand uiCommand)
		{
			object result;
			return ExecuteCommand(uiCommand, out result);
		}

		public bool ExecuteCommand(UICommand uiCommand, params object[] parameters)
		{
			object result;
			return ExecuteCommand(uiCommand, out result, parameters);
		}

		public bool ExecuteCommand(UICommand uiCommand, out object result, params object[] parameters)
		{
			result = null;
			switch (uiCommand)
			{
				case UICommand.ShowAboutBox:
					ShowLogoForm(false);
					return true;
				case UICommand.SetLangString:
				case UICommand.SetError:
					return splashForm != null && splashForm.ExecuteCommand(UICommand.SetLangString, out result, parameters);
				case UICommand.WindowStateShow:
					FormWindowState state;
					if (parameters.Length > 0 && Enum.TryParse(Convert.ToString(parameters[0]), true, out state))
						(TabbedMainFrameParent ?? (Form)this).WindowState = state;
					return true;
				case UICommand.Destroy:
					UISettings.SaveToXMLFile(UIPreferencesFilePath);
					return true;
				case UICommand.Refresh:
					DisplayPage(parameters.Length > 0 ? parameters[0] as ScanToPDFPage : GetCurrentPage());
					return true;
				case UICommand.RefreshAllPages:
					ScanToPDFPage refreshed = parameters.Length > 0 ? parameters[0] as ScanToPDFPage : null;
					if (refreshed != null)
					{
						RefreshThumbnail(refreshed);
						if (refreshed == GetCurrentPage())
							DisplayPage(refreshed);
					}
					else
						capturedPagesThumbnailList.Invalidate();
					return true;
				case UICommand.RefreshCoreSettings:
				case UICommand.RefreshUI:
				case UICommand.RefreshUIState:
				case UICommand.RefreshSubscribers:
					RefreshClientUI();
					if (uiCommand == UICommand.RefreshUIState && started)
						RaiseUIEvent("plugInUpdateUIState", EventTriggerId.UpdateUIState);
					return true;
				case UICommand.SetStatusBarText:
					SetStatusBarMessage(parameters.Length > 0 ? Convert.ToString(parameters[0]) : string.Empty);
					return true;
				case UICommand.SetScanSideButtonWarningMessage:
					SetStatusBarMessage(parameters.Length > 0 ? Convert.ToString(parameters[0]) : string.Empty);
					return true;
				case UICommand.NavigateTo:
				case UICommand.OpenUrl:
				case UICommand.OpenWebPageBrowser:
					if (parameters.Length > 0)
						VisitWebLink(Convert.ToString(parameters[0]));
					return true;
				case UICommand.ActivationPageSelected:
					if (optionsForm != null)
						optionsForm.ReloadActivations();
					else
						ShowOptions(this, EventArgs.Empty);
					return true;
				case UICommand.GetSelectedPages:
					result = GetSelectedPages(false);
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Called by the core once it has attached this window: restores the user interface settings, localises and shows the window.
		/// </summary>
		internal void Start()
		{
			UISettings.LoadFromXMLFile(AllUsersUIPreferencesFilePath);
			UISettings.LoadFromXMLFile(UIPreferencesFilePath);
			LoadLanguageDependentResources(scanToPDFCore.Localiser);
			SetUIPreferences();
			SetUIItemsVisibility();
			toolBar.Visible = true;
			RefreshClientUI();
			ProcessCommandLineArguments(scanToPDFCore.CommandLineArguments);
			CreateClientAreaPanel();
			RaiseUIEvent("plugInBuildUI", EventTriggerId.CreateMainWindow);
			// a profile selector frame now on the window makes the plug-ins' settings depend on the document profile
			if (scanToPDFCore.DocumentProfiles.IsSelectorAvailable)
				scanToPDFCore.RequestParameterActionFromPlugins(EventTriggerId.ParameratersLoad, scanToPDFCore.DocumentProfile);
			RaiseUIEvent("plugInBuildUI", EventTriggerId.RequestDocumentObjectState);
			BuildSaveButtonMenu();
			scanToPDFCore.TriggerSpecificPlugInEvent("plugInLoadLanguageDependentResources", new LanguageEventArgs(scanToPDFCore, scanToPDFCore.Localiser), EventTriggerId.Default);
			RaiseUIEvent("plugInUpdateUIState", EventTriggerId.UpdateUIState);
			RaiseUIEvent("plugInUpdateUIState", EventTriggerId.AtStartOfAcquisition);
			Application.Idle += new EventHandler(Application_Idle);
			Shown += (sender, e) =>
			{
				// A plug-in that can't license the program (floating licence refused) ends it, as File > Exit does.
				if (!scanToPDFCore.GetActivationKeyFromPlugIns(EventTriggerId.LoadDocument))
				{
					(TabbedMainFrameParent ?? (Form)this).Close();
					return;
				}
				if (!scanToPDFCore.Silent)
				{
					// A modal dialog disables the splash, and Mono ignores Close on a disabled form: close it first.
					if (splashForm != null && !splashForm.IsDisposed)
						splashForm.CloseIt();
					DisplayActivationWarningUsingMessageBox();
				}
			};
			started = true;
		}

		/// <summary>
		/// Lets the plug-ins add to the Save button's menu (RequestToolbarState) and make another release command the
		/// button's own (RequestMainWindowState).
		/// </summary>
		void BuildSaveButtonMenu()
		{
			scanToPDFCore.TriggerSpecificPlugInEvent("plugInBuildMenu", new BuildMenuEventArgs(scanToPDFCore, tbSaveButton.DropDownItems), EventTriggerId.RequestToolbarState);
			RaiseUIEvent("plugInUpdateUIState", EventTriggerId.RequestMainWindowState);
			if (UIState.DefaultRelease != ScanToPDFCommand.None)
				tbSaveButton.Tag = UIState.DefaultRelease;
		}

		void Application_Idle(object sender, EventArgs e)
		{
			if (started && splashForm != null && !splashForm.Visible)
				splashForm = null;
			if (started && scanToPDFCore.CurrentApplicationState != uiStateApplicationState)
				RaiseUIEvent("plugInUpdateUIState", EventTriggerId.UpdateUIState);
		}

		/// <summary>
		/// The application state the plug-ins were last told of with plugInUpdateUIState.
		/// </summary>
		ApplicationState uiStateApplicationState;

		/// <summary>
		/// Raises plugInBuildUI or plugInUpdateUIState with the client area panel, the UI state and the command carried out, if any.
		/// </summary>
		void RaiseUIEvent(string eventName, EventTriggerId eventTriggerId, UICommand? uiCommand = null)
		{
			if (eventTriggerId == EventTriggerId.UpdateUIState)
				uiStateApplicationState = scanToPDFCore.CurrentApplicationState;
			scanToPDFCore.TriggerSpecificPlugInEvent(eventName, new UIEventArgs(scanToPDFCore, clientAreaPanel, UIState) { UICommand = uiCommand }, eventTriggerId);
		}

		/// <summary>
		/// The panel above the thumbnail list that plug-ins put their controls on; the list takes the rest of the column.
		/// </summary>
		void CreateClientAreaPanel()
		{
			clientAreaPanel = new ClientAreaPanel();
			clientAreaPanel.Name = "clientAreaPanel";
			clientAreaPanel.SetBounds(0, 0, mainSplitContainer.Panel1.ClientSize.Width, 0);
			clientAreaPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			mainSplitContainer.Panel1.Controls.Add(clientAreaPanel);
			clientAreaPanel.Resize += (sender, e) => PositionThumbnailList();
			mainSplitContainer.Panel1.Resize += (sender, e) => PositionThumbnailList();
			PositionThumbnailList();
		}

		void PositionThumbnailList()
		{
			Size area = mainSplitContainer.Panel1.ClientSize;
			capturedPagesThumbnailList.SetBounds(0, clientAreaPanel.Bottom, area.Width, Math.Max(0, area.Height - clientAreaPanel.Bottom));
		}

		/// <summary>
		/// Shows the page in the viewer (none: an empty viewer) and the number of pages in the status bar.
		/// </summary>
		void DisplayPage(ScanToPDFPage page)
		{
			pictureViewer.Image = page != null ? page.ReadBitmapFromFile() : null;
			pictureViewer.ToolStrip.Enabled = page != null;
			SetStatusBarToNumberOfPages();
		}

		void RefreshClientUI()
		{
			UseRefreshEcoMode = scanToPDFCore.CoreSettings.CapturePreferences.UseRefreshEcoMode;
			capturedPagesThumbnailList.AllowDropFile = scanToPDFCore.CoreSettings.CapturePreferences.AllowImageFileDrop;
			if (SecondaryView != null)
				documentViewPage.BuildDocumentList(UICommand.RefreshSubscribers);
			SetUIItemsVisibility();
			RefreshDeviceUIIcon();
			SetCapturedPagesThumbnailListItemHeight();
			tbCaptureButton.Tag = scanToPDFCore.CoreSettings.UserSettings.captureActionDefault;
			capturedPagesThumbnailList.Invalidate();
		}

		void ToggleEcoMode(bool on, bool force)
		{
			IsInRefreshEcoMode = on && UseRefreshEcoMode;
		}

		public bool DeviceUI
		{
			get { return scanToPDFCore.CoreSettings.CaptureDeviceSettings.ShowDeviceUI; }
			set
			{
				scanToPDFCore.CoreSettings.CaptureDeviceSettings.ShowDeviceUI = value;
				RefreshDeviceUIIcon();
			}
		}

		bool MailUI
		{
			get { return scanToPDFCore.CoreSettings.CapturePreferences.LaunchMailClient; }
			set
			{
				scanToPDFCore.CoreSettings.CapturePreferences.LaunchMailClient = value;
				RefreshDeviceUIIcon();
			}
		}

		bool AutomaticSaveUI
		{
			get { return scanToPDFCore.CoreSettings.CapturePreferences.FixedSavedOptions.AutomaticSave; }
			set
			{
				scanToPDFCore.CoreSettings.CapturePreferences.FixedSavedOptions.AutomaticSave = value;
				RefreshDeviceUIIcon();
			}
		}

		void RefreshDeviceUIIcon()
		{
			tbShowDeviceUI.Checked = menuShowDeviceUI.Checked = DeviceUI;
			tbShowMailUI.Checked = menuShowMailUI.Checked = MailUI;
			tbAutomaticSaveUI.Checked = menuAutomaticSaveUI.Checked = AutomaticSaveUI;
		}

		internal void SharedWindProc(ref Message m)
		{
			if (m.Msg == WM_COPYDATA && m.LParam != IntPtr.Zero)
			{
				Win32Interop.User32.COPYDATASTRUCT data = (Win32Interop.User32.COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(Win32Interop.User32.COPYDATASTRUCT));
				string commandLine = Marshal.PtrToStringUni(data.lpData, data.cbData / 2);
				scanToPDFCore.ProcessCommandLine(Vallator.Core.CommandLine.CommandLineArguments.Split(commandLine));
			}
			else if (m.Msg == SCANTOPDF_USER_MSG)
			{
				scanToPDFCore.QueueCommand((ScanToPDFCommand)m.WParam.ToInt32());
			}
		}

		protected override void WndProc(ref Message m)
		{
			SharedWindProc(ref m);
			base.WndProc(ref m);
		}

		internal bool SendEmailUsingMailto(string to, string subject, string body, string[] attachments)
		{
			string mailto = string.Format("mailto:{0}?subject={1}&body={2}", Uri.EscapeDataString(to ?? string.Empty),
				Uri.EscapeDataString(subject ?? string.Empty), Uri.EscapeDataString(body ?? string.Empty));
			if (attachments != null)
				foreach (string attachment in attachments)
					mailto += "&attach=" + Uri.EscapeDataString(attachment);
			try
			{
				if (Environment.OSVersion.Platform == PlatformID.Unix)
					Process.Start("xdg-open", mailto);
				else
					Process.Start(mailto);
				return true;
			}
			catch (Exception ex)
			{
				MessageBox(MessageBoxType.Warning, ex.Message);
				return false;
			}
		}

		internal string GetPDFPassword(PDFProgressEventArgs e)
		{
			if (scanToPDFCore.Silent)
				return null;
			using (PasswordDialog dialog = new PasswordDialog(e))
			{
				return dialog.ShowDialog(this) == DialogResult.OK ? dialog.Password : null;
			}
		}
		#endregion

		#region Message boxes and UI thread
		public void MessageBox(MessageBoxType messageBoxType, string message)
		{
			MessageBox(messageBoxType, message, null);
		}

		public void MessageBox(MessageBoxType messageBoxType, string message, string caption)
		{
			MessageBoxQuestion(this, messageBoxType, message, caption, MessageBoxButtonType.OK, true);
		}

		public int MessageBoxQuestion(MessageBoxType messageBoxType, string question, string caption)
		{
			return MessageBoxQuestion(this, messageBoxType, question, caption, MessageBoxButtonType.YesNo, true);
		}

		public int MessageBoxQuestion(MessageBoxType messageBoxType, string question, string caption, MessageBoxButtonType messageBoxButtons, bool defaultToYes)
		{
			return MessageBoxQuestion(this, messageBoxType, question, caption, messageBoxButtons, defaultToYes);
		}

		public void ExecuteUIAction(Action action)
		{
			if (InvokeRequired)
				Invoke(action);
			else
				action();
		}

		public T ExecuteUIFunction<T>(Func<T> function)
		{
			return InvokeRequired ? (T)Invoke(function) : function();
		}
		#endregion

		#region Batch view
		void SetPictureDisplaySettings()
		{
			pictureViewer.LoadResources(scanToPDFCore.Resourcer);
		}

		void SetCapturedPagesThumbnailListItemHeight()
		{
			int height = UISettings.ThumbnailSize == ThumbnailSize.ExtraLarge ? 240 : UISettings.ThumbnailSize == ThumbnailSize.Large ? 180 : 120;
			capturedPagesThumbnailList.ItemHeight = height;
		}

		void RespondToImageRotateFromViewer(object sender, Vallator.Gui.PictureViewer.ImageRotateEventArgs e)
		{
			ScanToPDFPage page = GetCurrentPage();
			if (page != null)
				RotatePage(page, e.RotateFlipType == RotateFlipType.Rotate270FlipNone);
		}

		void mainSplitContainer_Panel1_Resize(object sender, EventArgs e)
		{
			if (prevScannedFilesListBoxWidth != mainSplitContainer.Panel1.Width)
			{
				prevScannedFilesListBoxWidth = mainSplitContainer.Panel1.Width;
				capturedPagesThumbnailList.Invalidate();
			}
		}

		int SelectedPagesCount
		{
			get { return capturedPagesThumbnailList.CheckedItems.Count; }
		}

		/// <summary>
		/// The checked pages, or the pages that aren't checked.
		/// </summary>
		List<ScanToPDFPage> GetSelectedPages(bool unselected)
		{
			List<ScanToPDFPage> pages = new List<ScanToPDFPage>();
			for (int index = 0; index < capturedPagesThumbnailList.Items.Count; index++)
				if (capturedPagesThumbnailList.GetItemChecked(index) != unselected)
					pages.Add(GetPageFromThumbnailsListItem(index));
			return pages;
		}

		ScanToPDFPage GetPageFromThumbnailsListItem(int index)
		{
			return index >= 0 && index < capturedPagesThumbnailList.Items.Count ? capturedPagesThumbnailList[index].Page : null;
		}

		public void SetCurrentThumbnail(int index)
		{
			capturedPagesThumbnailList.FocusIndex = index;
		}

		public void SetCurrentThumbnail(ScanToPDFPage page)
		{
			SetCurrentThumbnail(capturedPagesThumbnailList.FindThumbnailListBoxItemIndexFromPage(page));
		}

		public ScanToPDFPage GetCurrentPage()
		{
			return GetPageFromThumbnailsListItem(capturedPagesThumbnailList.FocusIndex);
		}

		/// <summary>
		/// The page under the last right click, else the page in focus.
		/// </summary>
		public ScanToPDFPage GetHitPage()
		{
			ListClickEventArgs args = scanToPDFCore.CaptureProperties.ListClickEventArgs;
			return args != null && args.Page != null ? args.Page : GetCurrentPage();
		}

		public bool AddNewThumbnail(int position, ScanToPDFPage scanToPDFPage)
		{
			ThumbnailListBoxItem item = capturedPagesThumbnailList.CreateItem(scanToPDFPage);
			if (position < 0 || position >= capturedPagesThumbnailList.Items.Count)
				capturedPagesThumbnailList.Items.Add(item);
			else
				capturedPagesThumbnailList.Items.Insert(position, item);
			return true;
		}

		public void RemoveThumbnailsCorrespondingToPage(ScanToPDFPage pageToRemove)
		{
			int index = capturedPagesThumbnailList.FindThumbnailListBoxItemIndexFromPage(pageToRemove);
			if (index >= 0)
				capturedPagesThumbnailList.Items.RemoveAt(index);
			if (SecondaryView != null)
				SecondaryView.RemoveThumbnailsCorrespondingToPage(pageToRemove);
		}

		public void RemoveThumbnailsCorrespondingToPages(IEnumerable<ScanToPDFPage> pagesToRemove)
		{
			foreach (ScanToPDFPage page in new List<ScanToPDFPage>(pagesToRemove))
				RemoveThumbnailsCorrespondingToPage(page);
		}

		public bool RefreshThumbnail(int index)
		{
			if (index < 0 || index >= capturedPagesThumbnailList.Items.Count)
				return false;
			capturedPagesThumbnailList.RefreshItem(index);
			return true;
		}

		public bool RefreshThumbnail(ScanToPDFPage page)
		{
			return capturedPagesThumbnailList.RefreshItem(page);
		}

		/// <summary>
		/// Repaints the thumbnails; with ShowMainState they leave on their left the margin where the documents are drawn.
		/// </summary>
		public void RefreshThumbnailList(ScanToPDFPaintDataFlags paintDataFlags)
		{
			capturedPagesThumbnailList.DrawBatchVisualisationMargin = (paintDataFlags & ScanToPDFPaintDataFlags.ShowMainState) != 0 ? 20 : 0;
			capturedPagesThumbnailList.Invalidate();
		}

		public List<ScanToPDFPage> EmptyThumbnailList(DocumentJobEventArgs evArgs)
		{
			List<ScanToPDFPage> pages = new List<ScanToPDFPage>();
			for (int i = 0; i < capturedPagesThumbnailList.Items.Count; i++)
				pages.Add(GetPageFromThumbnailsListItem(i));
			capturedPagesThumbnailList.Items.Clear();
			pictureViewer.Image = null;
			return pages;
		}

		public bool IsPageSelected(ScanToPDFPage page)
		{
			int index = capturedPagesThumbnailList.FindThumbnailListBoxItemIndexFromPage(page);
			return index >= 0 && capturedPagesThumbnailList.GetItemChecked(index);
		}

		/// <summary>
		/// The texts of the page context menu: "Menu." and the item's name without its "mi" prefix.
		/// </summary>
		void LoadContextualMenuLanguageDependentResources(ILocaliser localiser, ListClickEventArgs listClickEventArgs)
		{
			var items = new Dictionary<string, ToolStripMenuItem>
			{
				{ "ReplacePage", miReplacePage }, { "CaptureReplacePageScan", miCaptureReplacePageScan },
				{ "CaptureReplacePageImportSingleFile", miCaptureReplacePageImportSingleFile }, { "CaptureReplacePageFromFolder", miCaptureReplacePageFromFolder },
				{ "CaptureInsertImages", miCaptureInsertImages }, { "CaptureInsertImagesScan", miCaptureInsertImagesScan },
				{ "CaptureInsertImagesImportSingleFile", miCaptureInsertImagesImportSingleFile }, { "CaptureInsertImagesImportFromFolder", miCaptureInsertImagesImportFromFolder },
				{ "MoveSelectedImages", miMoveSelectedImages }, { "CopySelectedImages", miCopySelectedImages }, { "DeleteImages", miDeleteImages },
				{ "DeleteUnselectedImages", miDeleteUnselectedImages }, { "SaveImages", miSaveImages }, { "SaveImagesRetain", miSaveImagesRetain },
				{ "SelectAllPages", miSelectAllPages }, { "SelectCurrentDocument", miSelectCurrentDocument }, { "ClearSelection", miClearSelection },
				{ "RotateAntiClockwise", miRotateAntiClockwise }, { "RotateClockwise", miRotateClockwise }, { "BlankPage", miBlankPage },
			};
			foreach (KeyValuePair<string, ToolStripMenuItem> item in items)
			{
				if (item.Value != null)
					item.Value.Text = localiser.ResourceString("Menu." + item.Key);
			}
		}
		#endregion
	}
}
