/*
 * Runs the ScanToPDF core's display side for a Windows service that has no screen. It attaches to
 * the core as its UI and as a plug-in, turns core events and UI commands into lines in a log4net
 * log, and asks the owning service to stop when a command or a licence problem calls for it. The
 * constructor sets the log path property before it loads the log4net configuration embedded in the
 * assembly, so the appenders defined there can use that path. Load subscribes the event handlers
 * on the core instance, and Unload shuts log4net down. Every handler ends in WriteLogMessage,
 * which drops empty messages.
 */
using System;
using System.Reflection;
using System.IO;
using Vallator;
using Vallator.Win32;
using Vallator.Core.Localisation;
using ScanToPDF;
using ScanToPDF.Plugin;
using log4net;
using log4net.Config;
using ScanToPDF.Core;
using Vallator.Parsers;

namespace ScanToPDFService
{
    /// <summary>
    /// ScantoPDFService.ServiceInitialise creates this and hands it to the core through AttachUI.
    /// The explicit IScanToPDFPlugIn members connect it to the core's plug-in events.
    /// </summary>
    internal class ScanToPDFServiceUI : ScanToPDFUIBase, IScanToPDFPlugIn
    {
        /// <summary>
        /// EventFunction compares a script function name against this without regard to case. A
        /// match writes the call's first argument to the display log.
        /// </summary>
        private const String STR_WriteDisplayLogMessage = "WriteDisplayLogMessage";

        /// <summary>
        /// The owning service. ExecuteCommand calls Stop on it, and SaveCancelled calls
        /// SignalToStop on it.
        /// </summary>
        private ScantoPDFService scanToPDFService;
	    private ILog log;
        /// <summary>
        /// Captured with GetCallingAssembly, so it is the assembly of the code that built this
        /// object. The embedded log4net configuration and this plug-in's string table are read from
        /// it.
        /// </summary>
        private Assembly thisAssembly;

        public override string Name
        {
            get { return "ScanToPDFService"; }
        }

        internal ScanToPDFServiceUI(ScanToPDFCore scanToPDFCore, ScantoPDFService scanToPDFService)
            : base(scanToPDFCore)
        {
            this.scanToPDFService = scanToPDFService;
            this.thisAssembly = System.Reflection.Assembly.GetCallingAssembly();

            //inject text file into logger path (cannot do same from config file as it will not parse environment variables)
            string logPath = Path.Combine(scanToPDFCore.ScanToPDFCommonApplicationDataFolder, "Logs", "ScanToPDFDispLog.txt");
            // This is set before the configuration below is loaded, so the appenders created from
            // it can resolve the path.
            log4net.GlobalContext.Properties["LogPath"] = logPath;

            //setup logging
            using (Stream stream = thisAssembly.GetManifestResourceStream(GetType().Namespace + ".log4net.config")) {
                if(stream!=null){
                    XmlConfigurator.Configure(stream);
                    stream.Close();
                }
            }
            // Looks up the logger by this exact name. Only a logger set up in the loaded
            // configuration writes anywhere.
            log = LogManager.GetLogger("RollingFileAppender");
            string msg= scanToPDFCore.Localiser.ResourceString("ScanToPDFService.Start", "ScanToPDF Service");
            // If the localised string is missing or empty, the message falls back to fixed English
            // text.
            if(String.IsNullOrEmpty(msg))
                msg= "ScanToPDF Service started";
            WriteLogMessage(msg);
        }

        public override bool UseRefreshEcoMode
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Always returns false, so it never asks for the command to be added. The switch only
        /// decides whether the service must stop. Any nonzero terminateService leads to one path:
        /// log the end message, then stop the service.
        /// </summary>
        public override bool ExecuteCommand(UICommand uiCommand)
        {
            bool addCommand = false;

            // Any nonzero value triggers the shutdown block below. The exact value is not read
            // anywhere else.
            int terminateService = 0;
            String msg= null;
            switch (uiCommand)
            {
                case UICommand.cmdActivated:
                    msg= scanToPDFCore.Localiser.ResourceString("ScanToPDFService.Start", "ScanToPDF Service");
                    if(String.IsNullOrEmpty(msg))
                        msg= "ScanToPDF Service started";
                    WriteLogMessage(msg);
                    break;

                case UICommand.cmdExit:
                    terminateService = 999;
                    break;

                // This command is handled like an exit: the service is stopped.
                case UICommand.cmdIncreaseProcessingPriority: terminateService= -1; break;
                case UICommand.cmdRunning:
                case UICommand.cmdRefreshActivations:
                    // A refresh reloads the module activations before the licence check. The plain
                    // running command only rechecks the activations already loaded.
                    if (uiCommand != UICommand.cmdRunning)
                        scanToPDFCore.LoadModuleActivations();
                    if (scanToPDFCore.HasLicenceIssue)
                    {
                        var uiLicencingError = scanToPDFCore.Localiser.ResourceString("ScanToPDFService.Error.Unlicensed");
                        if (scanToPDFCore.TraceSwitch.TraceInfo) scanToPDFCore.WriteLine(uiLicencingError);
                        WriteLogMessage(uiLicencingError);
                        // A licence issue stops the service instead of letting it carry on.
                        terminateService= -1;
                    }
                    break;
                default:
                    break;
            }
            if (terminateService != 0)
            {
                msg= scanToPDFCore.Localiser.ResourceString("ScanToPDFService.End", "ScanToPDF Service");
                if(String.IsNullOrEmpty(msg))
                    msg= "ScanToPDF Service terminated";
                WriteLogMessage(msg);

                if (scanToPDFCore.TraceSwitch.TraceVerbose)
                    scanToPDFCore.WriteLine("scanToPDFService.Stop()");
                // ServiceBase.Stop calls OnStop, which sets the shutdown event that ends
                // ServiceMain's loop.
                scanToPDFService.Stop();
            }

            return addCommand;
        }

        /// <summary>
        /// Connects each core plug-in event to its handler below. All of these handlers log through
        /// WriteLogMessage.
        /// </summary>
        void IScanToPDFPlugIn.Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            plugInLoadEventArgs.ScanToPDFInstance.plugInLoadLanguageResourceManagers += LoadLanguageResourceManagers;
            plugInLoadEventArgs.ScanToPDFInstance.plugInCaptureComplete += CaptureComplete;
            plugInLoadEventArgs.ScanToPDFInstance.plugInStartOfSaveBatch += StartOfSaveBatch;
            plugInLoadEventArgs.ScanToPDFInstance.plugInFileImport += FileImport;
            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentSaved += DocumentSaved;
            plugInLoadEventArgs.ScanToPDFInstance.plugInSaveCancelled += SaveCancelled;
            plugInLoadEventArgs.ScanToPDFInstance.plugInEvaluateFunction += EvaluateFunction;
        }
        void IScanToPDFPlugIn.Unload(object sender, PlugInUnloadEventArgs plugInLoadEventArgs)
        {
            // Flushes and closes the log4net appenders.
            LogManager.Shutdown();
        }

        #region Pilug-in related methods

        string IScanToPDFPlugIn.Comment
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// First adds this assembly's string table. Then, when the language is not embedded in the
        /// core, adds the matching table from the "stplp" language assembly. A failure building the
        /// first manager is ignored, so the language table can still be added.
        /// </summary>
        public virtual void LoadLanguageResourceManagers(object sender, LoadLanguageResourceManagersEventArgs e)
        {
            ScanToPDFResourceManager rMan = null;
            Vallator.Core.Localisation.ILanguage language = e.ScanToPDFInstance.Localiser.Language;
            if (e.ScanToPDFInstance.TraceSwitch.TraceVerbose)
            {
                e.ScanToPDFInstance.WriteLine(this.Name, String.Format("LoadLanguageResourceManagers ({0})", language));
            }

            try
            {
                rMan = new ScanToPDFResourceManager("ScanToPDFService.Resources.Strings", this.thisAssembly);
                if (rMan != null) e.ResourceManagers.Add(rMan);
            }
            catch { }
            if (!language.IsEmbeddedLanguage)
            {
                Assembly asm = e.ScanToPDFInstance.Localiser.GetLanguageAssembly(language, "stplp");
                if (asm != null)
                {  // load PlugInManager 
                    rMan = new ScanToPDFResourceManager("ScanToPDF.Resources.Strings" + language.ResourceSuffix, asm);
                    if (rMan != null) e.ResourceManagers.Add(rMan);
                }
            }
        }

        #region Plug-in Event Handlers

        /// <summary>
        /// Logs the imported file's name and a readable size, plus the profile name when the
        /// profile is not the default. If reading FileInfo throws, the name falls back to the full
        /// path and the size stays empty.
        /// </summary>
        private void FileImport(object sender, ImportFileEventArgs e)
        {
            String fileName = String.Empty;
            String fileSize = String.Empty;
            try
            {
                FileInfo fileInfo = new FileInfo(e.FilePath);
                fileName = fileInfo.Name;

                Double size = fileInfo.Length;
                if (size >= 0)
                {
                    String[] units = { "B", "KB", "MB", "GB", "TB", "PB" };
                    // The unit is chosen by the base-1024 logarithm. For example, 1536 bytes gives
                    // floor(log1024 1536) = 1; 1536/1024 rounds to 1.5, so the text is "1.5KB". A
                    // zero-byte file skips the logarithm and gives "0B".
                    int counter = size > 0 ? Convert.ToInt32(Math.Floor(Math.Log(size, 1024))) : 0;
                    fileSize = Math.Round(size / Math.Pow(1024, counter), 1) + units[counter];
                }
            }
            catch { }
            // Built from the core's current profile only to test IsDefault.
            DocumentProfile docProf = new DocumentProfile(this.scanToPDFCore.DocumentProfile);
		    if(!docProf.IsDefault){
			    fileSize+= string.Format(" - [{0}]", this.scanToPDFCore.DocumentProfile);
		    }
            if(String.IsNullOrEmpty(fileName))
                fileName= e.FilePath;
            WriteLogMessage(scanToPDFCore.Localiser.ResourceString("ScanToPDFService.FileImport", fileName, fileSize));
        }

        private void CaptureComplete(object sender, StatusDocumentJobEventArgs e)
        {
            // Logs only for the capture-complete trigger, and only when the document is not empty.
            if (e.EventTriggerId == EventTriggerId.CaptureComplete && e.Document.Count > 0)
                WriteLogMessage(scanToPDFCore.Localiser.ResourceString("ScanToPDFService.CaptureComplete", e.Document.Count));
        }

        private void StartOfSaveBatch(object sender, StartOfSaveBatchEventArgs e)
        {
            WriteLogMessage(scanToPDFCore.Localiser.ResourceString("ScanToPDFService.StartOfSave"));
        }

        private void DocumentSaved(object sender, DocumentJobEventArgs e)
        {
            // Documents with an empty output path are not logged.
            if (!String.IsNullOrEmpty(e.Document.OutputFilePath))
                WriteLogMessage(scanToPDFCore.Localiser.ResourceString("ScanToPDFService.DocumentSaved", e.Document.OutputFilePath, e.Document.IncludedPageCount));
        }

        /// <summary>
        /// Logs the cancellation reason, then signals the service to stop, so a cancelled save ends
        /// the service. An exception from tracing or stopping is written to the core trace.
        /// </summary>
        private void SaveCancelled(object sender, SaveCancelledEventArgs e)
        {
            String msg= String.Empty;
            if (e != null) {
                msg= e.ScanToPDFInstance.Localiser.ResourceString("ScanToPDFService.SaveCancelled", e.Reason);
                WriteLogMessage(msg);
            }
            try
            {
                if (e.ScanToPDFInstance.TraceSwitch.TraceVerbose && !String.IsNullOrEmpty(msg))
                    e.ScanToPDFInstance.WriteLine(msg);
                if (e.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    e.ScanToPDFInstance.WriteLine("scanToPDFService.SignalToStop()");
                scanToPDFService.SignalToStop();
            }
            catch(Exception exc){
                if(!String.IsNullOrEmpty(exc.Message))
                    scanToPDFCore.WriteLine(exc.Message);
            }
        }

        /// <summary>
        /// The single sink for messages from this class and from ScantoPDFService. Null or empty
        /// text is dropped.
        /// </summary>
        public override void WriteLogMessage(String msg)
        {
            if (!string.IsNullOrEmpty(msg)) log.Debug(msg);
        }

        /// <summary>
        /// The first parameter's value is written as text. If there is no parameter or the value is
        /// null, the exception is swallowed and nothing is logged.
        /// </summary>
        private void EvaluateFunction(object sender, EvaluateFunctionEventArgs e)
        {
            if (String.Compare(e.FunctionName, STR_WriteDisplayLogMessage, true)==0){
                try
                {
                    Object msgObj= e.FunctionParameters[0].Value;
                    WriteLogMessage(msgObj.ToString());
                }
                catch
                {
                }
            }
        }

        #endregion
        #endregion
    }
}
