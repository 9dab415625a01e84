using System;
using System.IO;
using System.Windows.Forms;
using ScanToPDF.Plugin;
using Vallator.Core.CommandLine;

namespace ScanToPDF.Core
{
    /// <summary>
    /// Base of the user interfaces that have no main window (licence prompts, the service): messages go to the log,
    /// questions take their default answer, and there is nothing to show.
    /// </summary>
    public abstract class ScanToPDFUIBase : IScanToPDFUI
    {
        protected ScanToPDFCore scanToPDFCore;

        protected ScanToPDFUIBase(ScanToPDFCore scanToPDFCore)
        {
            this.scanToPDFCore = scanToPDFCore;
        }

        public virtual string Name { get { return GetType().Name; } }

        public virtual bool UseRefreshEcoMode { get; set; }

        public virtual bool ExecuteCommand(UICommand uiCommand) { return false; }

        public virtual void MessageBox(MessageBoxType messageBoxType, string message, string caption)
        {
            WriteLogMessage(message);
        }

        public virtual bool MessageBoxQuestion(MessageBoxType messageBoxType, string question, string caption, bool useYesNo, bool defaultToYes)
        {
            return defaultToYes;
        }

        public virtual void ExecuteUIAction(Action action) { action(); }

        public bool InvokeRequired { get { return false; } }

        public object Invoke(Delegate method, params object[] args)
        {
            return method.DynamicInvoke(args);
        }

        public bool HasUI { get { return false; } }

        public UIType UIType { get { return UIType.None; } }

        public bool IsTerminalServerSession { get { return false; } }

        public IScanToPDFBatchView MainView { get { return null; } }

        public IScanToPDFBatchView SecondaryView { get { return null; } }

        public ScanToPDFUIState UIState { get; } = new ScanToPDFUIState();

        public bool DeviceUI { get; set; }

        public bool SupportsTabbedUI { get { return false; } }

        public bool ContainsTab(string name) { return false; }

        public void SelectTab(string name) { }

        public object GetUIElement(UIElement uiElement) { return null; }

        public EventHandler<PDFProgressEventArgs> GetProgressEventHandler(UIEvent uiEvent) { return null; }

        public bool ExecuteCommand(UICommand uiCommand, params object[] parameters)
        {
            return ExecuteCommand(uiCommand);
        }

        public bool ExecuteCommand(UICommand uiCommand, out object result, params object[] parameters)
        {
            result = null;
            return ExecuteCommand(uiCommand);
        }

        public void MessageBox(MessageBoxType messageBoxType, string message)
        {
            MessageBox(messageBoxType, message, null);
        }

        /// <returns>The default answer: 1 (yes) or 0 (no).</returns>
        public int MessageBoxQuestion(MessageBoxType messageBoxType, string question, string caption)
        {
            return MessageBoxQuestion(messageBoxType, question, caption, MessageBoxButtonType.YesNo, true);
        }

        public int MessageBoxQuestion(MessageBoxType messageBoxType, string question, string caption, MessageBoxButtonType messageBoxButtons, bool defaultToYes)
        {
            WriteLogMessage(question);
            return defaultToYes ? 1 : 0;
        }

        public void InitialiseHelpTopics(Control control) { }

        public void InitialiseHelpTopics(Control control, Control helpControl) { }

        public void InitialiseHelpTopics(Control control, Control helpControl, Stream helpTableStream) { }

        /// <summary>Nothing can be chosen without a window: null.</summary>
        public string BrowseForFolder(string caption, string folder) { return null; }

        public string OpenFileDialogBrowseForFile(string caption, string filter, string initialDirectory) { return null; }

        public string[] OpenFileDialogBrowseForFiles(string caption, string filter, string initialDirectory) { return null; }

        public T ExecuteUIFunction<T>(Func<T> function) { return function(); }

        public void AttachFloatingObject(object floatingObject, UIClientArea uiClientArea) { }

        public void DetachFloatingObject(object floatingObject) { }

        public void AddTab(string name, Form form, bool select) { }

        public void ProcessCommandLineArguments(CommandLineArguments commandLineArguments) { }

        public bool ProcessCommandLineArgument(string switchStr, string switchValue) { return false; }

        public virtual void WriteLogMessage(string msg)
        {
            scanToPDFCore.WriteLine(msg);
        }
    }
}
