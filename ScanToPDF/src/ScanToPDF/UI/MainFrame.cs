using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Microsoft.Win32;
using Vallator.Core.Localisation;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using Vallator.Gui;
using Vallator.Gui.PictureViewer;

using Vallator.Gui.ThumbnailListBox;
using ScanToPDFUI.WinForms.Controls;
using WinformsHelper = ScanToPDF.UI.WinformsHelper;
using ScanToPDFUI.WinForms.Forms;
using Stratman.Windows.Forms.TitleBarTabs;
using ScanToPDF.Core.Common;

namespace ScanToPDF.UI
{
	/// <summary>
	/// Summary description for MainFrame.
	/// </summary>
	public sealed partial class MainFrame : Form, IScanToPDFUI, ILocalisable, IScanToPDFBatchView, IScanToPDFPlugIn, IResourceSupplier
	{
		const string Namespace = "ScanToPDFUI.WinForms";

		#region Resource identifiers
		internal const string STR_Main = "_Main";
		const string STR_Options = "_Options";
		internal const string STR_SelectCaptureSource = "_Source";
		const string STR_DocumentView = "_DocView";
		const string STR_DocumentViewPage = "_DocumentViewPage";

		/// <summary>
		/// Public string keys named after toolbar items; because they are const, their values are
		/// compiled into any assembly that uses them, so changing a value means rebuilding those
		/// callers too.
		/// </summary>
		public const string STR_tbScanButton = "tbScanButton";
		public const string STR_tbScanFromSelectedDevice = "tbScanFromSelectedDevice";
		public const string STR_tbScanAndSend = "tbScanAndSend";
		public const string STR_tbScanFromFolder = "tbScanFromFolder";
		public const string STR_tbImportSingleFile = "tbImportSingleFile";
		public const string STR_tbSaveButton = "tbSaveButton";
		public const string STR_tbClearButton = "tbClearButton";
		public const string STR_tbExit = "tbExit";
		public const string STR_tbEnd = "tbEnd";
		public const string STR_tbViewLastSavedFile = "tbViewLastSavedFile";
		public const string STR_tbSelectTwainSource = "tbSelectTwainSource";
		public const string STR_tbSelectWiaSource = "tbSelectWiaSource";
		public const string STR_tbSendOnlyButton = "tbSendOnlyButton";
		public const string STR_tbPrintOnlyButton = "tbPrintOnlyButton";
		public const string STR_tbToggleDeviceUI = "tbToggleDeviceUI";
		public const string STR_tbToggleMailUI = "tbToggleMailUI";
		public const string STR_tbAutomaticSaveUI = "tbAutomaticSaveUI";
		public const string STR_tbSaveSelectedImages = "tbSaveSelectedImages";
		public const string STR_tbSaveSelectedImagesAndRetain = "tbSaveSelectedImagesAndRetain";
		public const string STR_tbOptions = "tbOptions";
		#endregion

		// User interface settings.
		internal UISettings UISettings;

		private OptionsForm optionsForm;
		/// <summary>
		/// OnResize minimizes and restores this dialog along with the main window, but only while
		/// it is not used as a tab form.
		/// </summary>
		private CaptureSourceSelectionDialog captureSourceSelectionDialog;

		// Splash & form
		private LogoForm splashForm;
		private ScanToPDFUIState backupUIState;
		private bool started;
 		/// <summary>
 		/// Disposed and set to null in Dispose, together with removing the Application.Idle
 		/// handler.
 		/// </summary>
 		private System.Windows.Forms.Timer msgLoopNudgeTimer;
		private AutoUpdater scanToPDFAutoUpdater;

		#region UI preferences fields
		/// <summary>
		/// A bare file name, joined with the per-user or the all-users data folder by the two
		/// lazily built path properties below.
		/// </summary>
		private const string UIConfigXMLFile = "UIConfig.xml";
		private string allUsersUIPreferencesFilePath = null; // Will be instantiated with UIPreferencesFilePath
		private string uiPreferencesFilePath = null; // Will be instantiated with UIPreferencesFilePath
		/// <summary>
		/// The window state seen by the previous OnResize call; it starts as Normal, and comparing
		/// it with the current state is how OnResize detects maximize, minimize and restore
		/// transitions.
		/// </summary>
		private FormWindowState backupWindowState = FormWindowState.Normal;
		/// <summary>
		/// The last bounds taken while the window was not maximized or minimized;
		/// FlushDisplayPreferences saves this instead of the live bounds when the window is
		/// maximized or minimized, so a later start restores a normal-sized window.
		/// </summary>
		private Rectangle backupWindowPosition = Rectangle.Empty; // Rectangle backup to restore
		#endregion

		#region Customisation constants
		/// <summary>
		/// The start of the 'user message' range. These messages can safely be sent
		/// by the ScanToPDFExperimentalPlugin plug-in to the application
		/// </summary>
		private const int WM_USER = 0x400; // 1024
		/// <summary>
		/// The Windows message sent to the application by hooked keyboard combinations configured in the ScanToPDFExperimentalPlugin plug-in
		/// </summary>
		public const int SCANTOPDF_USER_MSG = WM_USER + 17;
		#endregion

		/// <summary>
		/// A stack, so the most recently pushed status message is the first one popped.
		/// </summary>
		private Stack<string> statusBarMessages = new Stack<string>();

		// Page context menu items
		private System.Windows.Forms.ToolStripMenuItem miReplacePage;			//contextMenu_DisplayedImages
		private System.Windows.Forms.ToolStripMenuItem miCaptureReplacePageScan;	//contextMenu_DisplayedImages
		private System.Windows.Forms.ToolStripMenuItem miCaptureReplacePageImportSingleFile;	//contextMenu_DisplayedImages
		private System.Windows.Forms.ToolStripMenuItem miCaptureReplacePageFromFolder;	//contextMenu_DisplayedImages
		private System.Windows.Forms.ToolStripMenuItem miCaptureInsertImages;				//contextMenu_DisplayedImages
		private System.Windows.Forms.ToolStripMenuItem miCaptureInsertImagesScan;			//contextMenu_DisplayedImages
		private System.Windows.Forms.ToolStripMenuItem miCaptureInsertImagesImportSingleFile;		//contextMenu_DisplayedImages
		private System.Windows.Forms.ToolStripMenuItem miCaptureInsertImagesImportFromFolder;		//contextMenu_DisplayedImages
		private System.Windows.Forms.ToolStripMenuItem miMoveSelectedImages;				//contextMenu_DisplayedImages
		private System.Windows.Forms.ToolStripMenuItem miCopySelectedImages;				//contextMenu_DisplayedImages
		private System.Windows.Forms.ToolStripMenuItem miDeleteImages;					//contextMenu_DisplayedImages
		private System.Windows.Forms.ToolStripMenuItem miDeleteUnselectedImages;			//contextMenu_DisplayedImages
		private System.Windows.Forms.ToolStripMenuItem miSaveImages;						//contextMenu_DisplayedImages
		private System.Windows.Forms.ToolStripMenuItem miSaveImagesRetain;				//contextMenu_DisplayedImages
		private System.Windows.Forms.ToolStripMenuItem miSelectAllPages;					//contextMenu_DisplayedImages
		private System.Windows.Forms.ToolStripMenuItem miSelectCurrentDocument;			//contextMenu_DisplayedImages
		private System.Windows.Forms.ToolStripMenuItem miClearSelection;					//contextMenu_DisplayedImages
		private System.Windows.Forms.ToolStripMenuItem miRotateAntiClockwise;				//contextMenu_DisplayedImages
		private System.Windows.Forms.ToolStripMenuItem miRotateClockwise;					//contextMenu_DisplayedImages
		private System.Windows.Forms.ToolStripMenuItem miBlankPage;
		private const string STR_SelectAllPages = "Menu.SelectAllPages";
		private const string STR_SelectCurrentDocument = "Menu.SelectCurrentDocument";
		private const string STR_SaveAsTemplate = "Menu.SaveAsTemplate";
		private const string STR_ImageCrop = "Menu.ImageCrop";

		private Point contextClickPoint = Point.Empty;

		#region Help topic parameters
		/// <summary>
		/// Static, so a single help control and URL are shared by every MainFrame instance,
		/// including frames hosted in separate tabs.
		/// </summary>
		private static Control helpContextCtrl;
		private static string helpContextUrl;
		#endregion

		private Vallator.Gui.ThumbnailListBox.ThumbnailListBox.HoverPosition hoverPositionWhereToDropCopyMove = Vallator.Gui.ThumbnailListBox.ThumbnailListBox.HoverPosition.Empty;

		#region Form controls
		/// <summary>
		/// Created in the constructor before InitializeComponent runs, and disposed in Dispose when
		/// disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set once in the constructor and read by nearly every member; Text and Icon are derived
		/// from it straight away.
		/// </summary>
		private ScanToPDF.Core.ScanToPDFCore scanToPDFCore { get; set; }
		internal System.Collections.Generic.List<System.Drawing.Image> ToolBarImages { get; private set; }
		private System.Collections.Generic.List<System.Drawing.Image> MenuImages { get; set; }
		private Dictionary<object, Control> FloatingObjects { get; set; }
		private System.Windows.Forms.MenuStrip mainFrameMenuStrip;
		private System.Windows.Forms.ToolStripButton tbClearButton = null;
		private System.Windows.Forms.ToolStripSplitButton tbSaveButton;
		private System.Windows.Forms.ToolStripMenuItem tbSaveOpButton;//contextMenu_SaveButton
		private System.Windows.Forms.ToolStripMenuItem tbSendOnlyButton;//contextMenu_SaveButton
		private System.Windows.Forms.ToolStripButton tbShowDeviceUI;
		private System.Windows.Forms.ToolStripButton tbShowMailUI;
		private System.Windows.Forms.ToolStripButton tbAutomaticSaveUI;
		private System.Windows.Forms.ToolStripButton tbOptions;
		private System.Windows.Forms.SplitContainer mainSplitContainer;
		private ScanToPDFSyntaxParser SyntaxParser { get; set; } 
		internal Vallator.Gui.ThumbnailListBox.ThumbnailListBox capturedPagesThumbnailList;

		private DocumentViewPage documentViewPage { get; set; }
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel statusStripMessage;
		private System.Windows.Forms.ToolStripProgressBar statusStripProgressBar;
		private ClientAreaPanel clientAreaPanel { get; set; }

		private System.Windows.Forms.ToolStripSplitButton tbCaptureButton;
		private System.Windows.Forms.ToolStripMenuItem tbScanFromSelectedDevice;//contextMenu_CaptureButton
		private System.Windows.Forms.ToolStripMenuItem tbCaptureFromFolder;//contextMenu_CaptureButton
		private System.Windows.Forms.ToolStripMenuItem tbImportSingleFile;//contextMenu_CaptureButton
		private System.Windows.Forms.ToolStripMenuItem tbScanAndSend;//contextMenu_CaptureButton

		internal Vallator.Gui.PictureViewer.PictureViewer pictureViewer;
		private System.Windows.Forms.ToolStrip toolBar;
		private System.Windows.Forms.ToolStripMenuItem menuFile;
		private System.Windows.Forms.ToolStripMenuItem menuSelectDevice;
		private System.Windows.Forms.ToolStripMenuItem menuSelTwainDevice;
		private System.Windows.Forms.ToolStripMenuItem menuSelWIADevice;
		private System.Windows.Forms.ToolStripMenuItem menuScan;
		private System.Windows.Forms.ToolStripMenuItem menuImport;
		private System.Windows.Forms.ToolStripMenuItem menuImportSingleFile;
		private System.Windows.Forms.ToolStripMenuItem menuImportFromFolder;
		private System.Windows.Forms.ToolStripMenuItem menuSave;
		private System.Windows.Forms.ToolStripMenuItem menuSend;
		private System.Windows.Forms.ToolStripMenuItem menuAbandonBatch;
		private System.Windows.Forms.ToolStripMenuItem menuExit;

		private System.Windows.Forms.ToolStripMenuItem menuEdit;

		private System.Windows.Forms.ToolStripMenuItem menuView;
		private System.Windows.Forms.ToolStripMenuItem menuShowDeviceUI;
		private System.Windows.Forms.ToolStripMenuItem menuAutomaticSaveUI;
		private System.Windows.Forms.ToolStripMenuItem menuShowMailUI;
		private System.Windows.Forms.ToolStripMenuItem menuOptions;
		private System.Windows.Forms.ToolStripMenuItem menuHelp;
		private System.Windows.Forms.ToolStripMenuItem menuShowHelp;
		private System.Windows.Forms.ToolStripMenuItem menuShowDocumentView;
		private System.Windows.Forms.ToolStripMenuItem menuExportSettings;
		private System.Windows.Forms.ToolStripMenuItem menuCheckForUpdate;
		private System.Windows.Forms.ToolStripMenuItem menuAbout;
		private System.Windows.Forms.ToolStripMenuItem menuOpenSaveFolder;
		private System.Windows.Forms.ToolStripMenuItem menuViewLastSavedFile;
		private System.Windows.Forms.ToolStripButton tbCancelImport;
		private System.Windows.Forms.PictureBox throbber;

		/// <summary>
		/// Starts at -1, which no real width can be, marking that no width has been recorded yet.
		/// </summary>
		private int prevScannedFilesListBoxWidth = -1;

		/// <summary>
		/// Starts at -1, which no real height can be.
		/// </summary>
		private int oldH = -1;
		#endregion

		#region Constructor and finalize

		public MainFrame(ScanToPDF.Core.ScanToPDFCore scanToPDFCore)
		{
			this.scanToPDFCore = scanToPDFCore;

			Text = this.scanToPDFCore.VallatorProductName;

			this.Icon = this.scanToPDFCore.Resourcer.GetResource(ResourceTypes.Icon, this.scanToPDFCore.ProductIconResourceId) as System.Drawing.Icon;

			// The form stays hidden while it is being built.
			this.Visible = false;
			//
			// Required for Windows Form Designer support
			//
			UIState = new ScanToPDFUIState();
			// The container has to exist before InitializeComponent, because designer-created
			// components are added to it.
			components = new System.ComponentModel.Container();

			// An exception from InitializeComponent is swallowed; it is logged only when the trace
			// switch enables errors, and construction carries on with the steps below.
			try
			{
				InitializeComponent();
			}
			catch (Exception ex)
			{
				if (this.scanToPDFCore.TraceSwitch.TraceError)
				{
					WriteLogMessage(string.Format("An unhandled exception has been thrown by InitializeComponent()\n{0}", ex.Message));
				}
			}

			SyntaxParser = new ScanToPDFSyntaxParser(this.scanToPDFCore, true);

			// Runs after InitializeComponent, once the menu items it hooks up exist.
			RegisterMenuEventHandlers();

			FloatingObjects = new Dictionary<object, Control>();

			// Owner-drawn rows with a fixed height and row reordering by drag; the vertical
			// scrollbar is always shown, which gives the list a stable client width.
			capturedPagesThumbnailList.AllowDrop = true;
			capturedPagesThumbnailList.AllowRowReorder = true;
			capturedPagesThumbnailList.DisplayToolTips = true;
			capturedPagesThumbnailList.DrawMode = DrawMode.OwnerDrawFixed;
			capturedPagesThumbnailList.IntegralHeight = false;
			capturedPagesThumbnailList.ScrollAlwaysVisible = true;

			capturedPagesThumbnailList.ItemClick += scannedPagesListBox_ItemClicked;
			capturedPagesThumbnailList.ItemCheckChanged += scannedPagesListBox_ItemCheckChanged;
			capturedPagesThumbnailList.FileDrop += scannedPagesListBox_FileDrop;
			capturedPagesThumbnailList.KeyDown += scannedPagesListBox_KeyDown;
			capturedPagesThumbnailList.Resize += scannedPagesListBox_Resize;
			capturedPagesThumbnailList.FocusIndexChanged += scannedPagesListBox_FocusIndexChanged;
			capturedPagesThumbnailList.ShowToolTip += new EventHandler<ThumnailListBoxItemToolTipEventArgs>(scannedPagesListBox_ShowToolTip);
			capturedPagesThumbnailList.ImageDragDrop += new DragEventHandler(scannedPagesListBox_ImageDragDrop);

			// With DoRotateBeforeEvent false, the handler below rotates the page itself through
			// RotatePage. Rotate90FlipNone calls RotatePage(p, false), Rotate270FlipNone calls
			// RotatePage(p, true), and any other RotateFlipType is ignored. When the flag is true,
			// the handler passes the event to RespondToImageRotateFromViewer instead.
			pictureViewer.DoRotateBeforeEvent = false;
			pictureViewer.ImageRotate += (sender, e) =>
			{
				if (this.pictureViewer.DoRotateBeforeEvent)
					this.RespondToImageRotateFromViewer(sender, e);
				else
				{
					ScanToPDFPage p = this.GetCurrentPage();
					if (e.RotateFlipType == RotateFlipType.Rotate90FlipNone)
						this.RotatePage(p, false);
					else if (e.RotateFlipType == RotateFlipType.Rotate270FlipNone)
						this.RotatePage(p, true);
				}
			};

			pictureViewer.ImageDelete += (sender, e) => { DeleteImageWithUIQuestion(); };
			// Saves the image at the list's focus index, so the viewer's save button acts on
			// whichever page has focus in the list.
			pictureViewer.ImageSave += (sender, e) => { this.scanToPDFCore.SaveImageAt(this.capturedPagesThumbnailList.FocusIndex); };
			// A click on the viewer packs the focus index, current page, selected page count,
			// mouse event and rubber-band pixels into ListClickEventArgs. A menu is shown, at the
			// point CustomiseContextMenu returns and relative to this form, only when a page is
			// current and CustomiseContextMenu returns true.
			pictureViewer.ImageClick += (sender, rubberBandSelectEventArgs) =>
			{
				var contextMenuClickArgs = new ListClickEventArgs(capturedPagesThumbnailList.FocusIndex, false, GetCurrentPage(), SelectedPagesCount, rubberBandSelectEventArgs.mouseEvent, rubberBandSelectEventArgs.selectedImagePixels);
				if (contextMenuClickArgs.Page != null )
				{
					var ctxMenu = CustomiseContextMenu(EventTriggerId.mouseClickOverImage, contextMenuClickArgs, out System.Windows.Forms.ContextMenuStrip ctxMenuStrip, out System.Drawing.Point pt) ? ctxMenuStrip : null;
					ctxMenu?.Show(this, pt);
				}
			};

			// Lets the form receive key events before the focused control does.
			this.KeyPreview = true;

			this.pictureViewer.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			this.pictureViewer.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
			this.pictureViewer.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;

			SetPictureDisplaySettings();

			// UISettings is created only here, so any code that runs before this point sees it as
			// null; that is why the handlers and preference methods check it.
			this.UISettings = new UISettings(this.scanToPDFCore);

			if (this.scanToPDFCore.TraceSwitch.TraceVerbose) WriteLogMessage("set up GUI objects");

			PositionMainPanel();

			SetStatusBarMessage(string.Empty);

			// The viewer's toolstrip starts disabled.
			pictureViewer.ToolStrip.Enabled = false;

			this.capturedPagesThumbnailList.scanToPDFCore = this.scanToPDFCore;

			CreateContextMenuItems();

			// Subscribed after InitializeComponent, once the split container exists.
			mainSplitContainer.Panel1.Resize += new EventHandler(mainSplitContainer_Panel1_Resize);

			// Load resources
			SetupToolBar();

			// The single-argument constructor always leaves the frame untabbed; the two-argument
			// overload sets the parent afterwards, so SupportsTabbedUI stays false until that
			// overload's body runs.
			this.TabbedMainFrameParent = null;

			// After each save batch, thisEndOfSaveBatch updates the list of recent output folders.
			scanToPDFCore.plugInEndOfSaveBatch += thisEndOfSaveBatch;
		}

		/// <summary>
		/// Moves the output folder of each saved document to the front of the most-recently-used
		/// list, skipping null documents, temporary outputs, empty output paths and documents with
		/// no included pages. Matches are found case-insensitively and removed first, so a folder
		/// appears only once. Example: with the list ["C:\A", "C:\B"], saving to "c:\b" removes
		/// index 1 and inserts "c:\b" at 0, giving ["c:\b", "C:\A"]. Because documents are handled
		/// in collection order, the folder of the last qualifying document ends up first.
		/// </summary>
		void thisEndOfSaveBatch(object sender, EndOfSaveBatchEventArgs e)
		{
			if (scanToPDFCore != null &&
				scanToPDFCore.DocumentSavedCollection != null &&
				this.UISettings != null)
			{
				foreach (ScanToPDFDocument doc in scanToPDFCore.DocumentSavedCollection)
				{
					if (doc != null && !doc.OutputFilePathIsTemporary && !string.IsNullOrEmpty(doc.OutputFilePath) && doc.IncludedPageCount>0)
					{
						var newMRUItem = doc.OutputFolder;
						var replicaIdx = this.UISettings.MRUList.FindIndex(x => x.Equals(newMRUItem, StringComparison.OrdinalIgnoreCase));
						if (replicaIdx != -1)
							this.UISettings.MRUList.RemoveAt(replicaIdx);
						// Both branches put the new folder at index 0.
						if (this.UISettings.MRUList.Count==0)
							this.UISettings.MRUList.Add(newMRUItem);
						else
							this.UISettings.MRUList.Insert(0, newMRUItem);
					}
				}
			}
		}

		/// <summary>
		/// Class constructor for TabbedMainFrameParent
		/// </summary>
		/// <param name="scanToPDFCore">core logic instance</param>
		/// <param name="tabbedMainFrameParent">tabbed parent</param>
		public MainFrame(ScanToPDF.Core.ScanToPDFCore scanToPDFCore, TitleBarTabs tabbedMainFrameParent) :
			this(scanToPDFCore)
		{
			// A tabbed frame reacts to tab selection, while a standalone frame handles its own
			// closing; in tabbed mode this constructor does not attach FormClosing or FormClosed.
			if (tabbedMainFrameParent != null)
			{
				TabbedMainFrameParent = tabbedMainFrameParent;
				TabbedMainFrameParent.TabSelected += new Stratman.Windows.Forms.TitleBarTabs.TitleBarTabs.TitleBarTabEventHandler(TabbedMainFrameParent_TabSelected);
			}
			else
			{
				FormClosing += new System.Windows.Forms.FormClosingEventHandler(FormClosingEvent);
				FormClosed += new System.Windows.Forms.FormClosedEventHandler(FormClosedEvent);
			}
		}

		/// <summary>
		/// Besides the designer components, this releases both image lists and the nudge timer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				ImageListHelper.Dispose(ToolBarImages);
				ImageListHelper.Dispose(this.MenuImages);

				// Application.Idle is a static event, so a handler left attached would keep the
				// disposed form reachable. Removing a delegate that was never added does nothing.
				Application.Idle -= new EventHandler(Application_Idle);

				if (msgLoopNudgeTimer != null)
				{
					msgLoopNudgeTimer.Dispose();
					msgLoopNudgeTimer = null;
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// The steps run in a fixed order: save display preferences into UISettings, with any
		/// failure only logged, then notify plug-ins, then broadcast Destroy, and last of all leave
		/// the message loop unless a restart is in progress.
		/// </summary>
		public void FormClosedEvent(object sender, FormClosedEventArgs e)
		{
			try
			{
				FlushDisplayPreferences();
			}
			catch (Exception ex)
			{
				if (scanToPDFCore.TraceSwitch.TraceError) WriteLogMessage("Exception: FlushDisplayPreferences()\n" + ex.Message);
			}

			RaiseUIEvent("plugInUpdateUIState", EventTriggerId.CloseMainWindow, UICommand.EXIT_PROGRAM);
			scanToPDFCore.BroadcastUICommand(UICommand.Destroy);

			if (!IsRestarting)
			{
				// Send message to main thread to drop out of main message loop
				scanToPDFCore.ExitApplication(TerminationMode.NowAsNormal);
			}
		}

		/// <summary>
		/// A close already cancelled by another handler stays cancelled; otherwise
		/// AbandonBatchCommand decides, and a true result keeps the window open.
		/// </summary>
		public void FormClosingEvent(object sender, FormClosingEventArgs e)
		{
			if (!e.Cancel)
				e.Cancel = scanToPDFCore.AbandonBatchCommand();
		}

		/// <summary>
		/// Selecting the first tab refreshes the client UI; help topics are set up for any tab that
		/// has content.
		/// </summary>
		private void TabbedMainFrameParent_TabSelected(object sender, TitleBarTabEventArgs e)
		{
			if (e.Tab == this.TabbedMainFrameParent.Tabs[0])
				RefreshClientUI();

			if (scanToPDFCore != null && scanToPDFCore.ScanToPDFUI != null && e.Tab.Content != null)
				scanToPDFCore.ScanToPDFUI.InitialiseHelpTopics(e.Tab.Content);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
		}
		#endregion

		#region properties
		public bool SupportsTabbedUI
		{
			get
			{
				// Only the two-argument constructor with a non-null parent sets this.
				return this.TabbedMainFrameParent != null;
			}
		}

		public Stratman.Windows.Forms.TitleBarTabs.TitleBarTabs TabbedMainFrameParent { get; private set; }

		/// <summary>
		///  implement IScanToPDFUI members
		/// </summary>
		public bool HasUI
		{
			get
			{
				// UIType always returns GUIFormsUI, so this is always true.
				return (UIType != UIType.None);
			}
		}

		public bool IsTerminalServerSession { get { return SystemInformation.TerminalServerSession; } }
		public UIType UIType
		{
			get
			{
				return UIType.GUIFormsUI;
			}
		}
		public IScanToPDFBatchView MainView
		{
			get
			{
				return this;
			}
		}
		public IScanToPDFBatchView SecondaryView
		{
			get
			{
				// Returns the document view page only while it exists and has not been disposed;
				// otherwise it returns null.
				if (this.documentViewPage != null &&
					!this.documentViewPage.IsDisposed)
					return this.documentViewPage;
				return null;
			}
		}

		public ScanToPDFUIState UIState { get; private set; }

		public bool UseRefreshEcoMode { get; private set; }

		private bool IsInRefreshEcoMode { get; set; }

		public bool IsRestarting { get; set; }

		#region Double buffered Client area panel management
		ClientAreaPanel statusAreaPanel
		{
			get
			{
				// Non-null only while the document view is displayed and its page exists.
				return (UIState.IsDisplayingDocumentView && documentViewPage != null) ?
					documentViewPage.statusAreaPanel :
					null;
			}
		}
		#endregion
		#region IScanToPDFUI implementation
		/// <summary>
		/// Gives the core and plug-ins access to form objects by enum value. Form and MainFrame
		/// both return this form, and any value not listed returns null.
		/// </summary>
		public object GetUIElement(UIElement uiElement)
		{
			switch (uiElement)
			{
			case UIElement.MainMenuBar:
				return mainFrameMenuStrip;
			case UIElement.ViewMenu:
				return menuView;
			case UIElement.FileMenu:
				return menuFile;
			case UIElement.ToolBar:
				return toolBar;
			case UIElement.Form:
			case UIElement.MainFrame:
				return this;
			case UIElement.WindowManagerHandle:
				// Reading Handle on a disposed control throws, so a disposed frame reports
				// IntPtr.Zero.
				return this.IsDisposed ? IntPtr.Zero : this.Handle;
			case UIElement.OptionsPreferenceFormType:
				return typeof(OptionsForm);
			case UIElement.Icon:
				return this.Icon;
			case UIElement.CapturedPagesPanelSize:
				// Size is a struct, so the caller receives a boxed copy, not a live view of the
				// list's size.
				return capturedPagesThumbnailList.Size; 
			case UIElement.SyntaxHighlighterParser:
				return SyntaxParser;
			case UIElement.DocumentViewPage:
				return documentViewPage;
			case UIElement.StatusAreaPanel:
				return statusAreaPanel;
			case UIElement.ToolBarImages:
				return ToolBarImages;
			default:
				return null;
			}
		}

		public string Comment
		{
			get { return string.Empty; }
		}

		private bool ShowDocumentView
		{
			get
			{
				// True when a "status" command-line argument is present, or when the document view
				// toggle is visible in the UI settings.
				return this.scanToPDFCore.CommandLineArguments["status"] != null || this.UISettings.IsVisibleOnUI(UIObjects.DocumentViewToggle);
			}
		}
		#endregion

		#region Global UI Preferences
		private string AllUsersUIPreferencesFilePath
		{
			get
			{
				// The path is built on first access and cached, so the data folder value is read
				// only once.
				if (this.allUsersUIPreferencesFilePath == null)
					this.allUsersUIPreferencesFilePath = Path.Combine(this.scanToPDFCore.ScanToPDFCommonApplicationDataFolder, UIConfigXMLFile);
				return this.allUsersUIPreferencesFilePath;
			}
		}

		private string UIPreferencesFilePath
		{
			get
			{
				if (uiPreferencesFilePath == null)
					uiPreferencesFilePath = Path.Combine(scanToPDFCore.ScanToPDFUserApplicationDataFolder, UIConfigXMLFile);
				return uiPreferencesFilePath;
			}
		}

		/// <summary>
		/// With a true "reset" command-line argument, only the language is set to the current
		/// language, and the saved position, splitter and rendering are not applied. Otherwise
		/// these are restored from UISettings, but only when CoreSettings exists. The thumbnail
		/// item height is set in both cases.
		/// </summary>
		private void SetUIPreferences()
		{
			if (this.scanToPDFCore.TraceSwitch.TraceVerbose) WriteLogMessage("SetDisplayPreferences();");

			if (Convert.ToBoolean(scanToPDFCore.CommandLineArguments["reset"]))
			{
				if (scanToPDFCore.CoreSettings != null)
					 scanToPDFCore.CoreSettings.UserSettings.language = Language.CurrentLanguage;
			}
			else
			{
				if (scanToPDFCore.CoreSettings != null)
				{
					SetMainFramePosition(false);
					mainSplitContainer.SplitterDistance = UISettings.splitterPosition;
					pictureViewer.ImageRendering = UISettings.imageRendering;
				}
			}
			SetCapturedPagesThumbnailListItemHeight();
		}

		/// <summary>
		/// Saved bounds are applied only when they are not empty and their top-left corner lies on
		/// a connected screen, which keeps the window from opening off-screen after a monitor is
		/// removed. An early call stops after the bounds and leaves the window state unchanged.
		/// </summary>
		private void SetMainFramePosition(bool earlyCall)
		{
			if (this.UISettings != null)
			{
				Rectangle wp = UISettings.windowPosition;
				if (wp != Rectangle.Empty && WinformsHelper.PointIsOnOneOfTheConnectedScreens(wp.Location))
				{
					if (this.SupportsTabbedUI)
						TabbedMainFrameParent.SetDesktopBounds(wp.Left, wp.Top, wp.Width, wp.Height);
					else
						SetDesktopBounds(wp.Left, wp.Top, wp.Width, wp.Height);
				}

				// The window state must not be set before the window claims its space - some POS systems have a 640 x 480 resizing limitation
				if (earlyCall)
					return;
			}
			// Only a saved Maximized state is restored; a saved Normal or Minimized state leaves
			// the current window state as it is. In tabbed mode, bounds and state are applied to
			// the tab parent.
			if (this.UISettings != null)
			{
				if (UISettings.wndState == FormWindowState.Maximized)
				{
					if (this.SupportsTabbedUI)
						this.TabbedMainFrameParent.WindowState = UISettings.wndState;
					else
						this.WindowState = UISettings.wndState;
				}
			}
		}

		public void FlushDisplayPreferences()
		{
			if (this.UISettings != null)
			{
				// In tabbed mode the tab parent's state and bounds are the ones that matter, not
				// this form's.
				this.UISettings.wndState = this.SupportsTabbedUI ? TabbedMainFrameParent.WindowState : WindowState;
				// A maximized or minimized window reports bounds that are not its normal ones, so
				// the rectangle OnResize recorded is saved instead. Example: a 1000x700 window
				// later maximized on a 1920x1080 screen saves 1000x700, not the full screen.
				Rectangle r = (this.UISettings.wndState == FormWindowState.Maximized || this.UISettings.wndState == FormWindowState.Minimized) ?
						this.backupWindowPosition :
						this.SupportsTabbedUI ?
							new Rectangle(TabbedMainFrameParent.Location, TabbedMainFrameParent.Size) :
							new Rectangle(this.Location, this.Size);
				this.UISettings.windowPosition = r;
				this.UISettings.splitterPosition = this.mainSplitContainer.SplitterDistance;
				this.UISettings.imageRendering = this.pictureViewer.ImageRendering;
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// First decides whether the viewer's toolstrip floats on the form or stays attached to the
		/// viewer, then tracks window-state changes for the saved bounds and the capture source
		/// dialog.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			try
			{
				// Example: ten toolbar items 40 pixels wide give a ToolBarClientWidth of 10 x (40
				// + 20) = 600, so with a 293-pixel viewer strip it floats once the form is wider
				// than 893.
				if (this.Width > ToolBarClientWidth + this.pictureViewer.ToolStrip.Width)
				{
					pictureViewer.ToolBarAttached = false;
					pictureViewer.ToolStrip.Dock = DockStyle.None;
					pictureViewer.ToolStrip.Anchor =  AnchorStyles.Top | AnchorStyles.Right ;
					pictureViewer.ToolStrip.AutoSize = false;
					// Floated at a fixed 293 by 25 size, anchored top-right at y = 38, and brought
					// to the front so the other controls do not cover it.
					pictureViewer.ToolStrip.Size = new Size(293, 25);
					pictureViewer.ToolStrip.Location = new Point(ClientSize.Width - pictureViewer.ToolStrip.Width, 38);
					this.Controls.Add(pictureViewer.ToolStrip);
					pictureViewer.ToolStrip.BringToFront();
				}
				else
				{
					pictureViewer.ToolBarAttached = true;
					this.Controls.Remove(pictureViewer.ToolStrip);
				}
			}
			catch
			{
			}

			// Changes into Maximized or Minimized from Normal leave backupWindowPosition as it is,
			// so it keeps the last normal bounds; every other case records the current bounds.
			FormWindowState currentFormWindowState = this.SupportsTabbedUI ? TabbedMainFrameParent.WindowState : WindowState;
			if (backupWindowState == FormWindowState.Normal &&
				(currentFormWindowState == FormWindowState.Maximized || currentFormWindowState == FormWindowState.Minimized))
			{
				// Minimize CaptureSourceSelectionDialog along with the main window
				if (currentFormWindowState == FormWindowState.Minimized &&
					captureSourceSelectionDialog != null && !captureSourceSelectionDialog.UsedAsTabForm)
					captureSourceSelectionDialog.WindowState = FormWindowState.Minimized;
			}
			else
			{
				backupWindowPosition = this.SupportsTabbedUI ?
					new Rectangle(TabbedMainFrameParent.Location, TabbedMainFrameParent.Size) :
					new Rectangle(this.Location, this.Size);

				// Restore CaptureSourceSelectionDialog when the main window leaves a minimized or maximized state
				if (backupWindowState != FormWindowState.Normal &&
					(currentFormWindowState == FormWindowState.Normal || currentFormWindowState == FormWindowState.Maximized))
				{
					if (captureSourceSelectionDialog != null && !captureSourceSelectionDialog.UsedAsTabForm)
						captureSourceSelectionDialog.WindowState = FormWindowState.Normal;
				}

				// Minimize CaptureSourceSelectionDialog when the main window goes from Maximized to Minimized
				if (backupWindowState == FormWindowState.Maximized && currentFormWindowState == FormWindowState.Minimized &&
					captureSourceSelectionDialog != null && !captureSourceSelectionDialog.UsedAsTabForm)
					captureSourceSelectionDialog.WindowState = FormWindowState.Minimized;
			}

			// Recorded last, so the next resize compares against this call's state.
			backupWindowState = currentFormWindowState;
		}

		/// <summary>
		/// Returns a new delegate for each call, or null for events with no progress display.
		/// Delegates with the same target and method compare equal, so a handler obtained in a
		/// later call can still unsubscribe an earlier one.
		/// </summary>
		public System.EventHandler<PDFProgressEventArgs> GetProgressEventHandler(UIEvent uiEvent)
		{
			switch (uiEvent)
			{
				case UIEvent.BuildPDF:
					return new EventHandler<PDFProgressEventArgs>(this.PDFBuildProgress);
				case UIEvent.PlugInWaitUntilIdle:
					return new EventHandler<PDFProgressEventArgs>(this.PlugInWaitUntilIdleProgress);
				case UIEvent.OCRStart:
					return new EventHandler<PDFProgressEventArgs>(this.OCRProgress);
				default:
					return null;
			}
		}

		#region Abstract methods : user interaction
		/// <summary>
		/// Execute a URL in a new browser window
		/// </summary>
		/// <param name="url"></param>
		public static void VisitWebLink(string url)
		{
			try
			{
				// Any failure to start the URL is ignored, so the caller gets no sign that it
				// failed.
				System.Diagnostics.Process.Start(url);
			}
			catch { }
		}
		#endregion

		private int ToolBarClientWidth
		{
			get
			{
				// Adds 20 pixels of allowance to each item's width; OnResize compares the total
				// with the form width.
				int width = 0;
				if (toolBar.Items != null)
					foreach (ToolStripItem item in toolBar.Items)
						width += item.Width + 20;
				return width;
			}
		}

		#region Implementation of ILocalisable
		public void LoadLanguageDependentResources(ILocaliser localiser)
		{
			// Wraps the localiser in LanguageEventArgs, so the interface call and the event path
			// share a single method.
			this.LanguageDependentResources(this, new LanguageEventArgs(this.scanToPDFCore, localiser));
		}

		public void LanguageDependentResources(object sender, LanguageEventArgs languageEventArgs)
		{
			// Reloads the menu text, then the toolbar text, then the viewer's own strings.
			LoadUIElementText(languageEventArgs.Localiser, UIElement.MainMenuBar);
			LoadUIElementText(languageEventArgs.Localiser, UIElement.ToolBar);
			this.pictureViewer.LoadLanguageDependentResources(languageEventArgs.Localiser);
		}
		#endregion
	}
}
