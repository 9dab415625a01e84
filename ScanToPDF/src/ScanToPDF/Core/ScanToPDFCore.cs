using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Vallator.Core.CommandLine;
using Vallator.Core.Localisation;
using ScanToPDF.Plugin;

namespace ScanToPDF.Core
{
    /// <summary>
    /// The program's core: identity and folders, localiser and resources, settings, plug-in events,
    /// the batch of captured pages and the commands on it.
    /// </summary>
    public partial class ScanToPDFCore : IScanToPDF, Vallator.ITracer, IDisposable
    {
        public const string ProductName = "ScanToPDF";

        private static readonly TraceSwitch staticTraceSwitch = new TraceSwitch("ScanToPDF", "ScanToPDF trace level", "Error");

        public ScanToPDFCore(ScanToPDFMode mode, string[] args)
        {
            Mode = mode;
            Arguments = args ?? new string[0];
            // the default command line of the application settings, then the real one, whose switches take precedence
            CommandLineArguments = new CommandLineArguments(CommandLineArguments.Split(AppSettings.CommandLine).Concat(Arguments).ToArray());
            ResourceSuppliers = new List<IResourceSupplier>();
            Resourcer = new Resourcer(ResourceSuppliers);
            CapturedPageCollection = new ScanToPDFDocument(this);
            DocumentSavedCollection = new ScanToPDFDocumentCollection();
            CaptureProperties = new CaptureProperties();
            Directory.CreateDirectory(ScanToPDFUserApplicationDataFolder);
            Directory.CreateDirectory(ScanToPDFCommonApplicationDataFolder);
            LoadCoreSettingsFromFile();
            Localiser = new Localiser(CoreSettings.UserSettings.language);
            CurrentApplicationState = ApplicationState.StandbyNoProcessing;
            plugInGetSyntax += SupplyExpressionSyntax;
            AddFunction("QueueCommand", 1, 1, EvaluateQueueCommand);
            LoadPlugIns();
        }

        #region Identity, folders and tracing
        public ScanToPDFMode Mode { get; private set; }

        public string[] Arguments { get; private set; }

        public CommandLineArguments CommandLineArguments { get; private set; }

        public static Version ProductVersion { get { return typeof(ScanToPDFCore).Assembly.GetName().Version; } }

        public static string CPUX86OrX64String { get { return Environment.Is64BitProcess ? "x64" : "x86"; } }

        public static TraceSwitch StaticTraceSwitch { get { return staticTraceSwitch; } }

        public static void StaticWriteLine(string message)
        {
            Trace.WriteLine(string.Format("{0:HH:mm:ss.fff} {1}", DateTime.Now, message), ProductName);
        }

        public static string GetPathFromAssembly(Assembly assembly)
        {
            return new Uri(assembly.CodeBase).LocalPath;
        }

        /// <summary>
        /// The command line the program was started with, without the program's own path.
        /// </summary>
        public static bool GetCommandLineArguments(out string commandLine)
        {
            string[] args = Environment.GetCommandLineArgs();
            commandLine = args.Length > 1 ? string.Join(" ", args, 1, args.Length - 1) : string.Empty;
            return args.Length > 1;
        }

        public static string ApplicationFolderStatic { get { return Path.GetDirectoryName(GetPathFromAssembly(typeof(ScanToPDFCore).Assembly)); } }

        public static string StaticPluginsFolder { get { return Path.Combine(ApplicationFolderStatic, "PlugIns"); } }

        public string ApplicationFolder { get { return ApplicationFolderStatic; } }

        public string VallatorProductName { get { return ProductName; } }

        public string InternalName { get { return ProductName; } }

        public string ProductIconResourceId { get { return ProductName + ".ico"; } }

        public bool IsScanToEmail { get { return false; } }

        public bool IsAPI { get { return Mode == ScanToPDFMode.API; } }

        public bool IsService { get { return Mode == ScanToPDFMode.Service; } }

        public bool Unattended { get { return IsService; } }

        public bool Silent { get; set; }

        public string ScanToPDFCommonApplicationDataFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ProductName); }
        }

        public string ScanToPDFUserApplicationDataFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ProductName); }
        }

        public string TemplatesFolder { get { return Path.Combine(ScanToPDFCommonApplicationDataFolder, "Templates"); } }

        public string PluginsDataFolder { get { return Path.Combine(ScanToPDFCommonApplicationDataFolder, "PlugIns"); } }

        public string SettingsVaultFolder { get { return Path.Combine(ScanToPDFCommonApplicationDataFolder, "SettingsVault"); } }

        public string TmpSettingsFolder { get { return Path.Combine(Path.GetTempPath(), ProductName + "Settings"); } }

        public string AppInfoTextFilePath { get { return Path.Combine(ScanToPDFCommonApplicationDataFolder, "ApplicationInfo.txt"); } }

        public TraceSwitch TraceSwitch { get { return staticTraceSwitch; } }

        public void WriteLine(string message)
        {
            StaticWriteLine(message);
        }

        public void WriteLine(string category, string message)
        {
            StaticWriteLine(category + ": " + message);
        }
        #endregion

        #region Localisation, resources and user interface
        public ILocaliser Localiser { get; private set; }

        public List<IResourceSupplier> ResourceSuppliers { get; private set; }

        public IResourcer Resourcer { get; private set; }

        public IScanToPDFUI ScanToPDFUI { get; private set; }

        public Task TelemetryUploadTask { get { return null; } }

        /// <summary>
        /// Attaches the user interface: it is told the command line and, for the main window, shown.
        /// </summary>
        public bool AttachUI(IScanToPDFUI scanToPDFUI, bool start)
        {
            ScanToPDFUI = scanToPDFUI;
            // a user interface that is also a plug-in (the service's, which logs the program's events) is loaded as one
            if (scanToPDFUI is IScanToPDFPlugIn)
                ((IScanToPDFPlugIn)scanToPDFUI).Load(this, new PlugInLoadEventArgs(this));
            // the plug-ins, their settings read, and such a user interface take the texts of the language
            TriggerSpecificPlugInEvent("plugInLoadLanguageResourceManagers", new LoadLanguageResourceManagersEventArgs(this), EventTriggerId.LoadLanguageResourceManagers);
            if (start && scanToPDFUI is UI.MainFrame)
                ((UI.MainFrame)scanToPDFUI).Start();
            else if (scanToPDFUI != null)
                scanToPDFUI.ProcessCommandLineArguments(CommandLineArguments);
            if (start && scanToPDFUI != null)
                RaiseApplicationStartup();
            return scanToPDFUI != null;
        }

        public void LanguageChangeNotification(object sender, LanguageChangeEventArgs e)
        {
            CoreSettings.UserSettings.language = e.NewLanguage;
            Localiser.Language = e.NewLanguage;
            TriggerSpecificPlugInEvent("plugInLoadLanguageResourceManagers", new LoadLanguageResourceManagersEventArgs(this), EventTriggerId.LoadLanguageResourceManagers);
            TriggerSpecificPlugInEvent("plugInLoadLanguageDependentResources", new LanguageEventArgs(this, Localiser), EventTriggerId.Default);
            if (ScanToPDFUI is ILocalisable)
                ((ILocalisable)ScanToPDFUI).LoadLanguageDependentResources(Localiser);
        }

        public bool BroadcastUICommand(UICommand uiCommand)
        {
            return ScanToPDFUI != null && ScanToPDFUI.ExecuteCommand(uiCommand);
        }

        public bool BroadcastUICommand(UICommand uiCommand, object parameter)
        {
            return ScanToPDFUI != null && ScanToPDFUI.ExecuteCommand(uiCommand, new object[] { parameter });
        }

        public bool BroadcastUICommand(UICommand uiCommand, out object result, params object[] parameters)
        {
            result = null;
            return ScanToPDFUI != null && ScanToPDFUI.ExecuteCommand(uiCommand, out result, parameters);
        }

        /// <summary>
        /// Ends the program: a restart starts it anew after the message loop has stopped.
        /// </summary>
        public void ExitApplication(TerminationMode terminationMode)
        {
            bool restart = terminationMode == TerminationMode.Restart || terminationMode == TerminationMode.RestartImmediately;
            if (ScanToPDFUI is UI.MainFrame)
                ((UI.MainFrame)ScanToPDFUI).IsRestarting = restart;
            try
            {
                // settings being applied from a store are not overwritten by the running ones
                if (!IsApplyingSettings)
                    SaveSettings();
            }
            catch (Exception ex)
            {
                if (TraceSwitch.TraceError) WriteLine("SaveSettings: " + ex.Message);
            }
            if (restart && ScanToPDFUI is Form)
                WhenNoDialogIsOpen(((Form)ScanToPDFUI).Close, true);
            else
                Application.Exit();
        }

        /// <summary>
        /// Runs the action now, or once no modal dialog is open (closing them when asked): Mono ignores
        /// Close() on a form that a modal dialog disables, and a main window closed from a dialog's message
        /// loop leaves the program running without windows.
        /// </summary>
        private void WhenNoDialogIsOpen(Action action, bool closeDialogs)
        {
            Func<List<Form>> dialogs = () => new List<Form>(System.Linq.Enumerable.Where(System.Linq.Enumerable.OfType<Form>(Application.OpenForms), form => form.Modal));
            if (dialogs().Count == 0)
            {
                action();
                return;
            }
            var timer = new Timer { Interval = 100 };
            if (ScanToPDFUI is Form)
                ((Form)ScanToPDFUI).Disposed += (sender, e) => timer.Dispose();
            timer.Tick += (sender, e) =>
            {
                if (dialogs().Count > 0)
                    return;
                timer.Dispose();
                action();
            };
            timer.Start();
            if (closeDialogs)
                foreach (Form dialog in dialogs())
                    dialog.Close();
        }

        /// <summary>
        /// A command line handed on by a second start of the program.
        /// </summary>
        public void ProcessCommandLine(string[] args)
        {
            CommandLineArguments = new CommandLineArguments(args);
            if (ScanToPDFUI != null)
                ScanToPDFUI.ProcessCommandLineArguments(CommandLineArguments);
        }
        #endregion

        #region Plug-in events
        public event EventHandler<LanguageEventArgs> plugInLoadLanguageDependentResources;
        public event EventHandler<EndOfSaveBatchEventArgs> plugInEndOfSaveBatch;
        public event EventHandler<CaptureDeviceEventArgs> plugInCaptureDevice;
        public event EventHandler<ButtonClickEventArgs> plugInButtonClick;
        public event EventHandler<BuildMenuEventArgs> plugInBuildMenu;
        public event EventHandler<DocumentBatchEventArgs> plugInDocumentVisualisation;
        public event EventHandler<DragDropEventArgs> plugInDragDropImages;
        public event EventHandler<ThumbnailListItemPaintEventArgs> plugInThumbnailListItemPaint;
        public event EventHandler<Vallator.Gui.ThumbnailListBox.ThumnailListBoxItemToolTipEventArgs> plugInThumbnailListItemToolTip;
        public event EventHandler<CaptureImportSourceEventArgs> plugInGetImportSource;
        public event EventHandler<MessageEventArgs> plugInMessage;
        public event EventHandler<SyntaxEventArgs> plugInGetSyntax;
        public event EventHandler<ImageEventArgs> plugInScannedDib;
        public event EventHandler<ImageEventArgs> plugInPageAnalysis;
        public event EventHandler<ImageEventArgs> plugInDocumentPagesAnalysis;
        public event EventHandler<DocumentJobEventArgs> plugInTemplateDocumentSaved;
        public event EventHandler<ScanToPDFCancelBaseEventArgs> plugInApplicationTermination;
        public event EventHandler<DocumentJobEventArgs> plugInDocumentSupervision;
        public event EventHandler<DecideOnDocumentProfileEventArgs> plugInDecideOnDocumentProfile;
        public event EventHandler<LoadLanguageResourceManagersEventArgs> plugInLoadLanguageResourceManagers;
        public event EventHandler<RunScriptEventArgs> plugInRunDynamicCode;

        /// <summary>
        /// Raises the core event of that name with the arguments given, marked with the trigger.
        /// </summary>
        public void TriggerSpecificPlugInEvent(string eventName, EventArgs args, EventTriggerId eventTriggerId)
        {
            TriggerSpecificPlugInEvent(eventName, this, args, eventTriggerId);
        }

        /// <summary>
        /// Raises the core event of that name; true when a plug-in handles it.
        /// </summary>
        public bool TriggerSpecificPlugInEvent<T>(string eventName, object sender, T args, EventTriggerId eventTriggerId) where T : EventArgs
        {
            if (args is ScanToPDFBaseEventArgs)
                ((ScanToPDFBaseEventArgs)(object)args).EventTriggerId = eventTriggerId;
            FieldInfo field = typeof(ScanToPDFCore).GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic);
            Delegate handlers = field != null ? field.GetValue(this) as Delegate : null;
            if (handlers == null)
                return false;
            foreach (Delegate handler in handlers.GetInvocationList())
            {
                try
                {
                    handler.DynamicInvoke(sender ?? this, args);
                }
                catch (TargetInvocationException ex)
                {
                    // the handler's own exception goes on, not the wrapper of the dynamic call
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                }
            }
            return true;
        }

        /// <summary>
        /// Sends a named message to the plug-ins (plugInMessage).
        /// </summary>
        public void TriggerPlugInMessage(string message, object data = null)
        {
            TriggerSpecificPlugInEvent("plugInMessage", new MessageEventArgs(this, message, data), EventTriggerId.PlugIn);
        }
        #endregion

        #region Batch
        public ScanToPDFDocument CapturedPageCollection { get; private set; }

        private PlugInCollection plugInCollection;

        public PlugInCollection PlugInCollection { get { return plugInCollection ?? (plugInCollection = new PlugInCollection(this)); } }

        /// <summary>
        /// The plug-in files in the plug-ins folder that are not optional modules (*.dll).
        /// </summary>
        public System.IO.FileInfo[] GetInvisiblePluginsFileInfos()
        {
            System.IO.DirectoryInfo folder = new System.IO.DirectoryInfo(StaticPluginsFolder);
            return folder.Exists ? folder.GetFiles("*.dll") : new System.IO.FileInfo[0];
        }

        public void RequestParameterActionFromPlugins(EventTriggerId eventTriggerId, string profile)
        {
            TriggerSpecificPlugInEvent("plugInParametersManagement", new ParametersManagementEventArgs(this, eventTriggerId, profile), eventTriggerId);
        }

        public event EventHandler<ParametersManagementEventArgs> plugInParametersManagement;

        public ScanToPDFDocumentCollection DocumentSavedCollection { get; private set; }

        public CaptureProperties CaptureProperties { get; private set; }

        public OutputProperties OutputProperties { get; private set; } = new OutputProperties();

        public ApplicationState CurrentApplicationState { get; set; }

        public string LastOutputFilePath { get; set; }

        public IDictionary<string, List<string>> DynamicVariablesDictionary { get; } = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Nothing runs and no page waits.</summary>
        public bool IsIdle
        {
            get { return CurrentApplicationState == ApplicationState.StandbyNoProcessing; }
        }

        public bool IsIdleOrWaitingForSave
        {
            get { return CurrentApplicationState == ApplicationState.StandbyNoProcessing || CurrentApplicationState == ApplicationState.FinishedReady; }
        }

        public void ResetStateToIdleOrWaitingForSave()
        {
            CurrentApplicationState = CapturedPageCollection.Count > 0 ? ApplicationState.FinishedReady : ApplicationState.StandbyNoProcessing;
        }

        public bool RemoveBlankPages { get { return CoreSettings.CapturePreferences.FixedSavedOptions.RemoveBlankPages; } }

        /// <summary>
        /// Whether pages can be saved as templates: when the templates folder exists, or once a plug-in that works
        /// from templates asks for it.
        /// </summary>
        public bool UseDocumentTemplates
        {
            get { return useDocumentTemplates || Directory.Exists(TemplatesFolder); }
            set { useDocumentTemplates = value; }
        }

        private bool useDocumentTemplates;

        #endregion

        /// <summary>
        /// At exit and restart: the plug-ins are unloaded (a floating licence is given back) and this run's page files go.
        /// </summary>
        public void Dispose()
        {
            TriggerSpecificPlugInEvent("plugInApplicationTermination", new ScanToPDFCancelBaseEventArgs(this), EventTriggerId.ApplicationTermination);
            UnloadPlugins();
            if (ScanToPDFUI is IScanToPDFPlugIn)
                ((IScanToPDFPlugIn)ScanToPDFUI).Unload(this, new PlugInUnloadEventArgs(this));
            try
            {
                if (Directory.Exists(BatchFolder))
                    Directory.Delete(BatchFolder, true);
            }
            catch (Exception ex)
            {
                if (TraceSwitch.TraceError) WriteLine("Batch folder " + BatchFolder + ": " + ex.Message);
            }
        }
    }
}
