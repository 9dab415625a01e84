/*
 * Shows a Win32 save-file dialog that asks for the output file name twice and accepts the choice
 * only when both names agree. ShowDialog fills the OPENFILENAME struct from the public properties,
 * installs HookProc and calls GetSaveFileName. HookProc adds a label and an edit box under the
 * dialog's buttons, copies the selected name into that box when the selection changes, and on OK
 * compares both names with NamesMatch, refusing OK on a mismatch and otherwise writing the chosen
 * path to FileName. When the native dialog cannot be loaded, a Windows Forms dialog is shown
 * instead.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.FileNamer {
  /// <summary>
  /// Displays a common dialog box that prompts the user for the name of a file to save..
  /// </summary>
  public class FilenameDoubleInputSaveFileDialog {
    /// <summary>
    /// Default extension used when the filter is empty, and the extension NamesMatch assumes for a
    /// name that has none.
    /// </summary>
    const string STR_PDF_extension = ".pdf";

    /// <summary/>
    public string FileName { get; set; }

    /// <summary/>
    public string Title { get; set; }

    /// <summary/>
    public string InitialDir { get; set; }

    /// <summary/>
    public string Filter { get; set; }

    /// <summary/>
    public string DefaultExt { get; set; }

    #region Private methods

    // it would only allow forward declaration of the delegate as an inner class
    private delegate int OFNHookProcDelegate(IntPtr hDialog, int msg, IntPtr wParam, IntPtr lParam);

    [DllImport("Comdlg32.dll", SetLastError = true, CharSet = CharSet.Auto)]
    private static extern bool GetSaveFileName(ref OPENFILENAME lpofn);

    [DllImport("Comdlg32.dll")]
    private static extern int CommDlgExtendedError();

    [DllImport("user32.dll")]
    private static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

    [DllImport("user32.dll")]
    private static extern bool GetWindowRect(IntPtr hWnd, ref RECT lpRect);

    [DllImport("user32.dll")]
    private static extern IntPtr GetParent(IntPtr hWnd);

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern bool SetWindowText(IntPtr hWnd, string lpString);

    [DllImport("user32.dll")]
    private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, string lParam);

    [DllImport("user32.dll")]
    private static extern int SendMessage(IntPtr hWnd, uint Msg, long wParam, [MarshalAs(UnmanagedType.LPStr)] StringBuilder lParam);

    [DllImport("user32.dll")]
    private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, [MarshalAs(UnmanagedType.LPStr)] string lParam);

    [DllImport("user32.dll")]
    private extern static bool DestroyWindow(IntPtr hwnd);

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern IntPtr GetDlgItem(IntPtr hDlg, int nIDDlgItem);

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern IntPtr CreateWindowEx(int dwExStyle
                            , string lpClassName
                            , string lpWindowName
                            , uint dwStyle
                            , int x
                            , int y
                            , int nWidth
                            , int nHeight
                            , IntPtr hWndParent
                            , int hMenu
                            , int hInstance
                            , int lpParam);

    [DllImport("user32.dll")]
    private static extern bool ScreenToClient(IntPtr hWnd, ref POINT lpPoint);

    [DllImport("user32.dll")]
    private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

    [DllImport("user32.dll")]
    private static extern IntPtr SetFocus(IntPtr hWnd);

    /// <summary>
    /// Win32 flag bits for OPENFILENAME.Flags; ShowDialog combines the ones it needs with bitwise
    /// OR.
    /// </summary>
    private const int OFN_ENABLEHOOK = 32;
    private const int OFN_EXPLORER = 524288;
    private const int OFN_FILEMUSTEXIST = 4096;
    private const int OFN_HIDEREADONLY = 4;
    private const int OFN_CREATEPROMPT = 8192;
    private const int OFN_NOTESTFILECREATE = 65536;
    private const int OFN_OVERWRITEPROMPT = 2;
    private const int OFN_PATHMUSTEXIST = 2048;

    private const int SWP_NOSIZE = 1;
    private const int SWP_NOMOVE = 2;
    private const int SWP_NOZORDER = 4;
    private const int WM_INITDIALOG = 0x110;
    private const int WM_DESTROY = 0x2;
    private const int WM_SETFONT = 48; // Set font
    private const int WM_GETFONT = 49; // Get font
    private const uint WS_VISIBLE = 0x10000000;
    private const uint WS_CHILD = 0x40000000;
    private const uint WS_TABSTOP = 0x10000;
    private const int WS_BORDER = 0x800000;
    private const int WM_NOTIFY = 78;
    private const int WM_GETTEXTLENGTH = 14;
    private const int WM_GETTEXT = 13;
    private const int WM_USER = 1024;
    /// <summary>
    /// The common-dialog messages are offsets from WM_USER + 100, so CDM_GETSPEC is 1124 and
    /// CDM_GETFILEPATH is 1125.
    /// </summary>
    private const int CDM_FIRST = (WM_USER + 100);
    private const int CDM_GETSPEC = (CDM_FIRST + 0);
    private const int CDM_GETFILEPATH = (CDM_FIRST + 1);
    /// <summary>
    /// Index given to SetWindowLong to store the hook's message result; a nonzero value there tells
    /// the dialog to refuse the OK notification.
    /// </summary>
    private const int DWL_MSGRESULT = 0;

    /// <summary>
    /// Source of the localiser and of the UI used for status bar text, the owner window and error
    /// message boxes.
    /// </summary>
    private PlugInMain plugInMain { get; set; }

    /// <summary>
    /// Sequential layout passed by reference to GetSaveFileName; lStructSize is filled from
    /// Marshal.SizeOf before the call, and lpfnHook is marshalled as a function pointer to
    /// HookProc.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    private struct OPENFILENAME {
      public int lStructSize;
      public IntPtr hwndOwner;
      public int hInstance;
      [MarshalAs(UnmanagedType.LPTStr)]
      public string lpstrFilter;
      [MarshalAs(UnmanagedType.LPTStr)]
      public string lpstrCustomFilter;
      public int nMaxCustFilter;
      public int nFilterIndex;
      [MarshalAs(UnmanagedType.LPTStr)]
      public string lpstrFile;
      public int nMaxFile;
      [MarshalAs(UnmanagedType.LPTStr)]
      public string lpstrFileTitle;
      public int nMaxFileTitle;
      [MarshalAs(UnmanagedType.LPTStr)]
      public string lpstrInitialDir;
      [MarshalAs(UnmanagedType.LPTStr)]
      public string lpstrTitle;
      public int Flags;
      public short nFileOffset;
      public short nFileExtension;
      [MarshalAs(UnmanagedType.LPTStr)]
      public string lpstrDefExt;
      public int lCustData;
      public OFNHookProcDelegate lpfnHook;
      [MarshalAs(UnmanagedType.LPTStr)]
      public string lpTemplateName;
      public int pvReserved;
      public int dwReserved;
      public int FlagsEx;
    }

    private struct POINT {
      public int X;
      public int Y;
    }

    private struct RECT {
      public int Left;
      public int Top;
      public int Right;
      public int Bottom;
    }

    /// <summary>
    /// Header read from lParam on WM_NOTIFY; HookProc reads only Code to tell notifications apart.
    /// </summary>
    private struct NMHDR {
      public int HwndFrom;
      public int IdFrom;
      public int Code;
    }

    /// <summary>
    /// Both handles are created in WM_INITDIALOG and destroyed in WM_DESTROY; the text box handle
    /// is also read when OK is checked and when the selection changes.
    /// </summary>
    private IntPtr secondFilenameLabelHandle = IntPtr.Zero;
    private IntPtr secondFilenameTextBoxHandle = IntPtr.Zero;

    /// <summary>
    /// Bare file name taken from FileName in ShowDialog; HookProc reads it to decide whether focus
    /// goes to the secondary box.
    /// </summary>
    private string fName = string.Empty;

    /// <summary>
    /// Screen the dialog is centred on, chosen in ShowDialog before the native call and read in
    /// WM_INITDIALOG.
    /// </summary>
    private Screen m_ActiveScreen;

    /// <summary>
    /// Kept in a field so the hook delegate it holds stays referenced by this object while the
    /// native dialog runs.
    /// </summary>
    private OPENFILENAME ofn;

    #endregion

    #region Public methods

    /// <summary>
    /// Initializes a new instance of the <see cref="FilenameDoubleInputSaveFileDialog"/> 
    /// class.
    /// </summary>
    /// <param name="plugInMain">Reference to the main plug-in class.</param>
    /// <param name="title">Title.</param>
    /// <param name="initialDir">Initial directory.</param>
    /// <param name="filter">File select filter.</param>
    /// <param name="filename">Basic name for the output file.</param>
    public FilenameDoubleInputSaveFileDialog(PlugInMain plugInMain, string title, string initialDir, string filter, string filename) {
      // A null file name becomes empty so the padding and Path calls in ShowDialog work on a
      // string; the other values are stored as given.
      this.plugInMain = plugInMain;
      FileName = filename ?? string.Empty;
      Filter = filter;
      InitialDir = initialDir;
      Title = title;
    }

    /// <summary>
    /// Shows the dialog.
    /// </summary>
    public DialogResult ShowDialog() {
      // The status bar asks for a file name while the dialog is open and is cleared after it
      // closes, whichever path was taken.
      DialogResult res = DialogResult.OK;
      plugInMain.ScanToPDFInstance.ScanToPDFUI.ExecuteCommand(UICommand.SetStatusBarZoneMessageText,
                                                              new object[] {
        plugInMain.ScanToPDFInstance.Localiser.ResourceString("StatusBar.EnterFileName")
      });

      ofn.lStructSize = Marshal.SizeOf(ofn);
      // With no filter given, the localised PDF filter is used and only then is ".pdf" set as the
      // default extension.
      if (string.IsNullOrEmpty(Filter)) {
        Filter = plugInMain.ScanToPDFInstance.Localiser.ResourceString("OutputFormat.Filter.PDF");
        DefaultExt = STR_PDF_extension;
      }
      // Windows expects filter pairs separated by null characters, so "PDF files|*.pdf" becomes
      // "PDF files\0*.pdf\0".
      ofn.lpstrFilter = Filter.Replace('|', '\0') + "\0";
      ofn.lpstrInitialDir = InitialDir + "\0";
      // The name is padded with 512 spaces to give the dialog room to write the chosen path; for
      // "scan.pdf" the buffer and nMaxFile are 520.
      ofn.lpstrFile = FileName + new string(' ', 512);
      ofn.nMaxFile = ofn.lpstrFile.Length;
      fName = Path.GetFileName(FileName);
      ofn.lpstrFileTitle = fName + new string(' ', 512);
      ofn.nMaxFileTitle = ofn.lpstrFileTitle.Length;
      if (!string.IsNullOrEmpty(Title))
        ofn.lpstrTitle = Title;
      ofn.lpstrDefExt = DefaultExt;
      // The owner is the main form when one exists, and its screen is used for centring; otherwise
      // the primary screen is used.
      if (plugInMain.ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.MainForm) is Form mainForm) {
        ofn.hwndOwner = mainForm.Handle;
        m_ActiveScreen = Screen.FromControl(mainForm);
      } else
        m_ActiveScreen = Screen.PrimaryScreen;
      ofn.Flags = OFN_ENABLEHOOK | OFN_EXPLORER | OFN_HIDEREADONLY | OFN_PATHMUSTEXIST | OFN_NOTESTFILECREATE;
      // Without the enable-hook flag set just above, Windows would not call HookProc, and the
      // secondary box would never appear.
      ofn.lpfnHook = new OFNHookProcDelegate(HookProc);
      // if OS is not NT, must exclude the trailing reserved fields
      if (Environment.OSVersion.Platform != PlatformID.Win32NT)
        ofn.lStructSize -= 12;

      try {
        // On the native path FileName changes only when HookProc accepts OK; cancelling leaves it
        // as it was.
        res = GetSaveFileName(ref ofn) ? DialogResult.OK : DialogResult.Cancel;
      } catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException) {
        // No Win32 common dialog (Mono on Linux): the same two names in a Windows Forms dialog.
        using (DoubleInputFileNameForm form = new DoubleInputFileNameForm(this, plugInMain.ScanToPDFInstance.Localiser)) {
          // A null owner is passed when no main form handle was found.
          res = form.ShowDialog(ofn.hwndOwner == IntPtr.Zero ? null : Control.FromHandle(ofn.hwndOwner));
          if (res == DialogResult.OK)
            FileName = form.FilePath;
        }
      }

      plugInMain.ScanToPDFInstance.ScanToPDFUI.ExecuteCommand(UICommand.SetStatusBarZoneMessageText,
                                                              new object[] { string.Empty });

      return res;
    }

    /// <summary>
    /// Procedure to intercept and modify default behaviour of file chooser dialog.
    /// </summary>
    /// <param name="hDialog">Handle to the modified dialog.</param>
    /// <param name="msg">Windows message.</param>
    /// <param name="wParam">Windows message specific value.</param>
    /// <param name="lParam">Windows message specific value.</param>
    private int HookProc(IntPtr hDialog, int msg, IntPtr wParam, IntPtr lParam) {
      IntPtr hParent = IntPtr.Zero;
      RECT aRect, childRect;
      NMHDR nmh;
      string s, e;
      POINT p;

      switch (msg) {
      // Destroys the label and text box this hook created, skipping any that were never created.
      case WM_DESTROY:
        if (secondFilenameTextBoxHandle != IntPtr.Zero) {
          DestroyWindow(secondFilenameTextBoxHandle);
        }
        if (secondFilenameLabelHandle != IntPtr.Zero) {
          DestroyWindow(secondFilenameLabelHandle);
        }
        break;
      case WM_INITDIALOG:
        Rectangle screenRect = m_ActiveScreen.Bounds;
        aRect = new RECT();
        hParent = GetParent(hDialog);
        GetWindowRect(hParent, ref aRect);
        // Centres the dialog on m_ActiveScreen, which also works on a screen with an offset: with
        // Left 1920, Right 3840 and width 800, X = (5760 - 800) / 2 = 2480, that is 560 inside the
        // screen.
        int X = ((screenRect.Right + screenRect.Left) - (aRect.Right - aRect.Left)) / 2;
        int Y = ((screenRect.Bottom + screenRect.Top) - (aRect.Bottom - aRect.Top)) / 2;
        // Keeps the width and makes the dialog 32 pixels taller, the value of OFN_ENABLEHOOK,
        // which leaves room below the buttons for the added controls.
        SetWindowPos(hParent, 0, X, Y, aRect.Right - aRect.Left, aRect.Bottom - aRect.Top + OFN_ENABLEHOOK, (SWP_NOZORDER));

        // Positions are read in screen coordinates and converted to the parent's client
        // coordinates, because child windows are placed relative to the parent.
        IntPtr savebut = GetDlgItem(hParent, 0x441);
        childRect = new RECT();
        GetWindowRect(savebut, ref childRect);
        p = new POINT();
        p.X = childRect.Left;
        p.Y = childRect.Bottom;
        ScreenToClient(hParent, ref p);
        // The label starts at the left edge of the control held in savebut, 16 pixels below its
        // bottom, and is 200 by 100.
        secondFilenameLabelHandle = CreateWindowEx(0
               , "STATIC"
               , "secondFilenameLabel"
               , WS_VISIBLE | WS_CHILD | WS_TABSTOP
               , p.X
               , p.Y + 16
               , 200
               , 100
               , hParent
               , 0
               , 0
               , 0);

        SetWindowText(secondFilenameLabelHandle, plugInMain.ScanToPDFInstance.Localiser.ResourceString("FileNamer.SaveFileDialogWithFilenameDoubleInput.SecondaryFilename.Text"));

        // Reuses the font of the control held in savebut so the added controls match the dialog's
        // text.
        IntPtr font = (IntPtr)SendMessage(savebut, WM_GETFONT, 0, 0);
        SendMessage(secondFilenameLabelHandle, WM_SETFONT, ((IntPtr)font).ToInt32(), 0);

        IntPtr cancelbut = GetDlgItem(hParent, 0x470);
        childRect = new RECT();
        GetWindowRect(cancelbut, ref childRect);
        p = new POINT();
        p.X = childRect.Left;
        p.Y = childRect.Bottom;
        ScreenToClient(hParent, ref p);
        // The second point supplies the right edge, so the edit box is exactly as wide as the
        // control held in cancelbut.
        POINT p2 = new POINT();
        p2.X = childRect.Right;
        p2.Y = childRect.Top;
        ScreenToClient(hParent, ref p2);

        // The edit box sits 8 pixels below that control and is 20 pixels high.
        secondFilenameTextBoxHandle = CreateWindowEx(0
               , "EDIT"
               , string.Empty
               , WS_VISIBLE | WS_CHILD | WS_BORDER | WS_TABSTOP
               , p.X
               , p.Y + 8
               , p2.X - p.X
               , 20
               , hParent
               , 0
               , 0
               , 0);

        SendMessage(secondFilenameTextBoxHandle, WM_SETFONT, ((IntPtr)font).ToInt32(), 0);

        // The secondary box gets focus only when a starting file name was supplied; otherwise the
        // hook returns -1 without moving focus.
        if (!string.IsNullOrEmpty(fName)) {
          SetFocus(secondFilenameTextBoxHandle);
          // focus has been given our way, so don't tell parent window about it
        } else
          return -1;

        break;
      case WM_NOTIFY:
        nmh = (NMHDR)Marshal.PtrToStructure(lParam, typeof(NMHDR));
        // Notification -606 is the OK press; returning without setting a nonzero result would let
        // the dialog close.
        if (nmh.Code == -606) {
          // OK button was hit.
          // check if two file names match - if not reject.
          s = GetMainFileName(hDialog);
          e = GetSecondaryFileName(secondFilenameTextBoxHandle);
          // On a mismatch NamesMatch has already shown the error, and the nonzero message result
          // keeps the dialog open for correction.
          if (!NamesMatch(s, e)) {
            SetWindowLong(hDialog, DWL_MSGRESULT, -1); // Reject the OK button event
            return -1;
          }
          // The full path is read only after both names match, so FileName never holds a rejected
          // choice.
          FileName = GetMainFilePath(hDialog);
          break;
        }
        // Notification -602 is a selection change; an empty selection leaves the secondary box
        // untouched.
        if (nmh.Code == -602) {
          // Selection changed; put the main file name into the secondary box
          s = GetMainFileName(hDialog);
          if (!string.IsNullOrEmpty(s))
            SendMessage(secondFilenameTextBoxHandle, 12, s.Length, s);
          break;
        }
        break;
      }
      return 0; // Default dialog procedure handles all other messages
    }

    /// <summary>
    /// True when the two names given are the same file name (the extension .pdf when none is given); else says so.
    /// </summary>
    internal bool NamesMatch(string s, string e) {
      string extMainFileName = null;
      try {
        extMainFileName = Path.GetExtension(s);
      } catch {}
      if (string.IsNullOrEmpty(extMainFileName))
        extMainFileName = STR_PDF_extension;

      string extSecondaryFileName = null;
      try {
        extSecondaryFileName = Path.GetExtension(e);
      } catch {}
      if (string.IsNullOrEmpty(extSecondaryFileName))
        extSecondaryFileName = STR_PDF_extension;

      string fileNameMainFileName = Path.GetFileNameWithoutExtension(s);
      string fileNameSecondaryFileName = null;
      try {
        fileNameSecondaryFileName = Path.GetFileNameWithoutExtension(e);
      } catch {}

      // Case-insensitive comparisons of the bare names and of the extensions; a secondary name
      // that Path rejected stays null and then differs from any non-null main name.
      if (string.Compare(fileNameMainFileName, fileNameSecondaryFileName, true) != 0 ||
          string.Compare(extMainFileName, extSecondaryFileName, true) != 0) {
        string errText = plugInMain.ScanToPDFInstance.Localiser.ResourceString("FileNamer.SaveFileDialogWithFilenameDoubleInput.Error.NonMatchingFilenames");
        errText = string.Format(errText, fileNameMainFileName, extMainFileName, fileNameSecondaryFileName, extSecondaryFileName);
        plugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.YesNo,
                                     errText,
                                     null);
        return false;
    }
    return true;
    }

    /// <summary>
    /// Reads the selected full path from the dialog, a parent of the hook window; the returned
    /// count includes the terminating null, so a result above 1 means a non-empty path and one
    /// character is dropped.
    /// </summary>
    private string GetMainFilePath(IntPtr hWindow) {
      string s = new string(' ', 256);
      IntPtr parentWindow = GetParent(hWindow);
      int bytesRecieved = SendMessage(parentWindow, CDM_GETFILEPATH, 256, s);
      if (bytesRecieved > 1) {
        return s.Substring(0, bytesRecieved - 1);
      }
      return string.Empty;
    }

    /// <summary>
    /// Same as GetMainFilePath but asks for the file name typed or selected in the dialog, without
    /// its folder; 256 characters is the buffer size offered.
    /// </summary>
    private string GetMainFileName(IntPtr hWindow) {
      string s = new string(' ', 256);
      IntPtr parentWindow = GetParent(hWindow);
      int bytesRecieved = SendMessage(parentWindow, CDM_GETSPEC, 256, s);
      if (bytesRecieved > 1) {
        return s.Substring(0, bytesRecieved - 1);
      }
      return string.Empty;
    }

    /// <summary>
    /// Asks the edit box for its text length first, then reads the text into a buffer two
    /// characters longer; WM_GETTEXT returns the count without the null, so it is used as is. An
    /// empty box or a failed read gives an empty string.
    /// </summary>
    private string GetSecondaryFileName(IntPtr hWindow) {
      int i = SendMessage(hWindow, WM_GETTEXTLENGTH, 0, 0);
      if (i > 0) {
        string s = new string(' ', i + 2);
        int r = SendMessage(secondFilenameTextBoxHandle, WM_GETTEXT, i + 2, s);
        if (r > 0) {
          return s.Substring(0, r);
        }

        return string.Empty;
      } else
        return string.Empty;
    }
    #endregion
  }
}
