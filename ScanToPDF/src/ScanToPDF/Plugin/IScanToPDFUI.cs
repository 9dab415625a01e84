using System;
using System.IO;
using System.Windows.Forms;
using Vallator.Core.CommandLine;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The user interface attached to the core: the main window, or a user interface without a window.
    /// </summary>
    public interface IScanToPDFUI
    {
        bool HasUI { get; }
        UIType UIType { get; }
        bool IsTerminalServerSession { get; }
        IScanToPDFBatchView MainView { get; }
        IScanToPDFBatchView SecondaryView { get; }
        ScanToPDFUIState UIState { get; }
        bool UseRefreshEcoMode { get; }
        bool DeviceUI { get; set; }
        object GetUIElement(UIElement uiElement);
        EventHandler<PDFProgressEventArgs> GetProgressEventHandler(UIEvent uiEvent);
        bool ExecuteCommand(UICommand uiCommand);
        bool ExecuteCommand(UICommand uiCommand, params object[] parameters);
        bool ExecuteCommand(UICommand uiCommand, out object result, params object[] parameters);
        void MessageBox(MessageBoxType messageBoxType, string message);
        void MessageBox(MessageBoxType messageBoxType, string message, string caption);
        int MessageBoxQuestion(MessageBoxType messageBoxType, string question, string caption);
        int MessageBoxQuestion(MessageBoxType messageBoxType, string question, string caption, MessageBoxButtonType messageBoxButtons, bool defaultToYes);
        void InitialiseHelpTopics(Control control);
        void InitialiseHelpTopics(Control control, Control helpControl);
        void InitialiseHelpTopics(Control control, Control helpControl, Stream helpTableStream);
        string BrowseForFolder(string caption, string folder);
        string OpenFileDialogBrowseForFile(string caption, string filter, string initialDirectory);
        string[] OpenFileDialogBrowseForFiles(string caption, string filter, string initialDirectory);
        void ExecuteUIAction(Action action);
        T ExecuteUIFunction<T>(Func<T> function);
        void AttachFloatingObject(object floatingObject, UIClientArea uiClientArea);
        void DetachFloatingObject(object floatingObject);
        bool SupportsTabbedUI { get; }
        bool ContainsTab(string name);
        void SelectTab(string name);
        void AddTab(string name, Form form, bool select);
        void WriteLogMessage(string msg);
        void ProcessCommandLineArguments(CommandLineArguments commandLineArguments);
        bool ProcessCommandLineArgument(string switchStr, string switchValue);
    }
}
