/*
 * Runs the ScanToPDF core as a Windows service. OnStart may ask for extra start time, then
 * ServiceInitialise creates the core, attaches ScanToPDFServiceUI, reads the instruction script
 * and checks licensing. On success a worker thread runs ServiceMain; otherwise the service logs
 * the problem, sets an exit code and stops. ServiceMain evaluates one script instruction per pass
 * while the core's command queue is empty, and drains the queue otherwise. It rechecks the licence
 * after each pass and waits 100 ms on the shutdown event, which OnStop and SignalToStop set.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Threading;
using Vallator;
using ScanToPDF;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using Vallator.Parsers;
using Vallator.Core.CommandLine;
using System.Diagnostics;
using static ScanToPDF.ScanToPDFModule;
using System.IO;
using log4net.Config;
using log4net;
using Vallator.Core.Localisation;

namespace ScanToPDFService
{
    internal class ScantoPDFService : ServiceBase
    {
        /// <summary>
        /// A whole script line, matched without regard to case, that demands the full requested
        /// activation instead of the minimum.
        /// </summary>
        private const String STR_PreventUnlicensedRun= "#PreventUnlicensedRun";
        /// <summary>
        /// This expression is added after each generated profile assignment, so every profile gets
        /// a "scan" command queued.
        /// </summary>
        private const String STR_QueueCommandtbScanFromFolder= "QueueCommand(\"scan\")";
        /// <summary>
        /// A script line that is replaced by an assignment plus a scan command for every named
        /// document profile.
        /// </summary>
        private const String STR_ProcessAllDocumentProfiles= "ProcessAllDocumentProfiles()";
        /// <summary>
        /// Minimum number of minutes before a switch to the same profile is logged again.
        /// </summary>
        private const int profileSwitchLogDelayInMinutes = 10;

        private ScanToPDFCore scanToPDFCore;
        private ScanToPDFServiceUI scanToPDFServiceUI;
        /// <summary>
        /// The lines ServiceMain evaluates, one per pass, wrapping back to the start after the
        /// last.
        /// </summary>
        private List<String> scriptInstructions;
        private Thread workerThread;
        /// <summary>
        /// Set by OnStop or SignalToStop. ServiceMain waits on it between passes and stops once it
        /// is set.
        /// </summary>
        private ManualResetEvent m_shutdownEvent;
        /// <summary>
        /// The pause between loop passes, 100 ms.
        /// </summary>
        private TimeSpan m_delay;

        /// <summary>
        /// Fixed in ServiceInitialise and rechecked by ServiceMain after every pass.
        /// </summary>
        private ScanToPDFModuleID licenseRequirements;

        /// <summary>
        /// The script lives in the core's application folder. If the file is absent, the default
        /// instructions are used.
        /// </summary>
        private String InstructionsScriptFilePath
        {
            get
            {
                return Path.Combine(scanToPDFCore.ApplicationFolder, "ScanToPDFService.scp");
            }
        }

        internal ScantoPDFService(String name)
        {
            ServiceName = name;
            m_delay = new TimeSpan(0, 0, 0, 0, 100);
        }

        /// <summary>
        /// The handler and the shutdown event are set up first, so failures during start are
        /// reported and SignalToStop has an event to set.
        /// </summary>
        protected override void OnStart(String[] args)
        {
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;

            m_shutdownEvent = new ManualResetEvent(false);

            bool licenceProblem;

            int startupAdditionalSeconds = 0;
            try
            {
                // Arguments come from a command-line file if the core reports one, otherwise from
                // the start arguments. The "additionaltime" value is in seconds, and any exception
                // leaves it at 0.
                CommandLineArguments commandLineArgs= null;
                String cmdlineFile;
                if(ScanToPDFCore.GetCommandLineArguments(out cmdlineFile))
                    commandLineArgs= new CommandLineArguments(cmdlineFile);
                else
                    commandLineArgs = new CommandLineArguments(args);
                startupAdditionalSeconds = Convert.ToInt32(commandLineArgs["additionaltime"]);
            }
            catch
            {}
            if (startupAdditionalSeconds > 0) 
            {
                try
                {
                    // Seconds are converted to milliseconds; for example, 30 becomes 30000.
                    this.RequestAdditionalTime(startupAdditionalSeconds * 1000);
                }
                catch {}
            }

            // The work loop runs on its own thread so that OnStart can return to the service
            // manager.
            if (this.ServiceInitialise(args, out licenceProblem))
            {
                ThreadStart start = new ThreadStart(this.ServiceMain);
                this.workerThread = new Thread(start);
                this.workerThread.Start();
            }
            else
            {
                // A licence failure and any other initialisation failure each get a different
                // ExitCode before the service stops.
                if (licenceProblem)
                {
                    this.UnlicensedTermination();
                    this.ExitCode= 0x1B90;
                }
                else
                    this.ExitCode= 0x426;
                this.Stop();
            }
        }

        /// <summary>
        /// Writes the unlicensed message to the core trace, to the display log when the UI exists,
        /// and to the Windows event log. A missing localised text falls back to fixed English.
        /// </summary>
        private void UnlicensedTermination()
        {
            String msg= null;
            if (scanToPDFCore.Localiser != null) {
                msg = scanToPDFCore.Localiser.ResourceString("ScanToPDFService.Error.Unlicensed");
            }
            if (String.IsNullOrEmpty(msg)) {
                msg= "ScanToPDFService is unlicensed - Terminating";
            }
            if (scanToPDFCore.TraceSwitch.TraceInfo)
                scanToPDFCore.WriteLine(msg);
            if (scanToPDFServiceUI != null) {
                scanToPDFServiceUI.WriteLogMessage(msg);
            }
            // This source name is the one ServiceProgram registers on --install.
            EventLog.WriteEntry("ScanToPDFService", msg, EventLogEntryType.Error);
        }

        /// <summary>
        /// Called by the UI when a save is cancelled. It sets the event so the worker loop ends,
        /// then stops the service.
        /// </summary>
        internal void SignalToStop()
        {
            this.m_shutdownEvent?.Set();
            this.Stop();
        }

        protected override void OnStop()
        {
            // Only signals here. The worker thread disposes the core once its loop ends.
            this.m_shutdownEvent?.Set();
        }

        /// <summary>
        /// Writes the exception message and stack trace to the event log, and to the core trace
        /// when error tracing is on.
        /// </summary>
        private void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            if (args.ExceptionObject != null) 
            {
                Exception exc = (Exception)args.ExceptionObject;
                String msg= String.Format("Unhandled Exception caught: {0}\n{1}", exc.Message, exc.StackTrace);
                EventLog.WriteEntry("ScanToPDFService", msg, EventLogEntryType.Error);
                if (scanToPDFCore.TraceSwitch.TraceError)
                    scanToPDFCore.WriteLine(msg);
            }
        }

        /// <summary>
        /// Returns true when the service may run. If the script has the #PreventUnlicensedRun line,
        /// all requested modules must be licensed; otherwise a licence for only the WIA module is
        /// enough. activationIssue is set only for a licence failure, so a failed UI attach returns
        /// false with it still false. The core is created only once, in service mode, with
        /// single-thread import forced.
        /// </summary>
        private bool ServiceInitialise(String[] args, out bool activationIssue)
        {
            bool requestedActivationValid= false;
            activationIssue= false;

            if (scanToPDFCore == null)
            {
                scanToPDFCore = new ScanToPDF.Core.ScanToPDFCore(ScanToPDF.Core.ScanToPDFMode.Service, args);
                scanToPDFCore.ForceSingleThreadImport = true;
            }
            
            if (scanToPDFCore != null)
            {
                scanToPDFServiceUI = new ScanToPDFServiceUI(scanToPDFCore, this);
                if (scanToPDFServiceUI != null && scanToPDFCore.AttachUI(scanToPDFServiceUI, true))
                {
                    ScanToPDFModuleID requestedActivation= scanToPDFCore.ActivationEventArgs.ModulesToLicense;
                    ScanToPDFModuleID minimumActivation= ScanToPDFModuleID.mWIA;
                    bool hasScript;
                    this.scriptInstructions= this.GetScriptInstructions(out hasScript);
                    // The later per-pass checks use the full request only when the script demands
                    // it, otherwise the WIA minimum.
                    licenseRequirements= hasScript? requestedActivation: minimumActivation;
 
                    if (scanToPDFCore.TraceSwitch.TraceVerbose)
                        scanToPDFCore.WriteLine("Checking activation (full): " + requestedActivation.ToString());
                    bool fullActivationResult= scanToPDFCore.IsModuleLicensed(requestedActivation);
                    if (!fullActivationResult){
                        if(hasScript){
                            requestedActivationValid= false;
                        } else {
                            if (scanToPDFCore.TraceSwitch.TraceVerbose)
                                scanToPDFCore.WriteLine("Checking activation (min): " + minimumActivation.ToString());
                            requestedActivationValid= scanToPDFCore.IsModuleLicensed(minimumActivation);
                        }
                    }
                    else {
                        requestedActivationValid= true;
                    }
                    if(!requestedActivationValid){
                        activationIssue= true;
                        // Plugins are unloaded before OnStart stops the service.
                        scanToPDFCore.UnloadPlugins();
                    }
                    else {
                        // Turns on automatic save in the fixed capture preferences.
                        scanToPDFCore.CoreSettings.CapturePreferences.FixedSavedOptions.AutomaticSave= true;

                        // This case is only traced: the service runs on the minimum licence
                        // although more modules were requested.
                        if(requestedActivation!=minimumActivation && !fullActivationResult)
                            if (scanToPDFCore.TraceSwitch.TraceVerbose)
                                scanToPDFCore.WriteLine("Will run but some activation keys (plugins) are missing!\n Required: " + requestedActivation.ToString());
                    }
                }
            }
            return requestedActivationValid;
        }

        /// <summary>
        /// Reads the script line by line. The #PreventUnlicensedRun marker sets the out flag, a
        /// ProcessAllDocumentProfiles() line expands in place, and every other line is kept as
        /// written, blank lines included. If nothing is left (no file, an empty file, or only
        /// markers), every profile is processed.
        /// </summary>
        private List<String> GetScriptInstructions(out bool requestFullActivation)
        {
            requestFullActivation = false;
            List<string> instructions= new List<string>();
            string[] lines= null;
            if(File.Exists(this.InstructionsScriptFilePath))
                lines= File.ReadAllLines(this.InstructionsScriptFilePath);

            if(lines!=null){
                foreach(string r in lines){
                    if(String.Compare(r, STR_PreventUnlicensedRun, true)==0) {
                        requestFullActivation= true;
                    } else if(String.Compare(r, STR_ProcessAllDocumentProfiles, true)==0){
                        GenerateInstructionsForProcessAllDocumentProfiles(instructions);
                    } else
                        instructions.Add(r);
                }
            }
			if(instructions.Count==0){
				GenerateInstructionsForProcessAllDocumentProfiles(instructions);
			}
            return instructions;
        }

        /// <summary>
        /// For profiles A and B this appends DocumentProfileName='A', QueueCommand("scan"),
        /// DocumentProfileName='B', QueueCommand("scan"). Empty names are skipped.
        /// </summary>
        private void GenerateInstructionsForProcessAllDocumentProfiles(List<string> scriptInstructions){
            foreach(string profileName in scanToPDFCore.DocumentProfiles.Names){
                if(!String.IsNullOrEmpty(profileName)){
                    string str= "{0}='{1}'";
                    scriptInstructions.Add(String.Format(str, "DocumentProfileName", profileName));
                    scriptInstructions.Add(STR_QueueCommandtbScanFromFolder);
                }
            }
        }

        private void ServiceMain()
        {
            // Records the last time each assigned profile value was logged, so the same profile is
            // logged at most once per 10-minute window.
            Dictionary<object, DateTime> displayedLogMEssage = new Dictionary<object, DateTime>();

            if (scanToPDFCore.TraceSwitch.TraceInfo)
                scanToPDFCore.WriteLine("Starting Service...");
			// The last time the core was seen idle. The busy override measures from here.
			DateTime lastDateClear= DateTime.Now;
            // Starts at -1 so the first pass runs instruction 0. With four instructions the order
            // is 0, 1, 2, 3, 0 and so on.
            int currentProfile= -1;
            bool unlicensedStop= false;
            do 
            {
                // A new instruction is evaluated only when no commands are waiting. Queued
                // commands are consumed first.
                if (scanToPDFCore.CommandQueueCount == 0)
                {
                    bool doWork= false;
                    if(scanToPDFCore.IsIdle){
                        lastDateClear= DateTime.Now;
                        doWork = true;
                    } else {
                        TimeSpan busySpan= DateTime.Now-lastDateClear;
                        // After two hours without an idle pass, an instruction runs anyway.
                        // lastDateClear is not reset here, so this repeats on every pass until the
                        // core is idle.
                        if(busySpan.TotalHours>=2){ //we have gone for too long as busy - try it out
                            if (scanToPDFCore.TraceSwitch.TraceInfo)
                                scanToPDFCore.WriteLine("Service busy for too long... Overriding");
                            doWork = true;
                        }
                    }
                    if(doWork && scriptInstructions.Count > 0)
                    {
                        currentProfile++;
                        if(currentProfile>= scriptInstructions.Count)
                            currentProfile= 0;
                        String nextCommand= scriptInstructions[currentProfile];
                        if (scanToPDFCore.TraceSwitch.TraceVerbose) {
                            scanToPDFCore.WriteLine(this.ServiceName, String.Format("Srv Loop (nextCommand={0})", nextCommand));
                        }
                        // Any parse or evaluation error is ignored. The next pass moves on to the
                        // next instruction.
                        try
                        {
                            Tuple<String, object> assignment;
                            object sequenceValue= null;
                            ExpressionParser expParser= scanToPDFCore.GetExpressionParser(nextCommand);
                            // An assignment to any of the three profile names switches the core's
                            // profile, and any other assignment goes to the global variables.
                            // Lines that are not assignments are evaluated for their effect, and
                            // the result is discarded.
                            if(expParser.TryParseAssignment(out assignment)){
                                if(assignment!=null){
                                    if(String.Compare(assignment.Item1, "DocumentProfileName", true)==0 
                                            || String.Compare(assignment.Item1, "documenttype", true)==0
                                            || String.Compare(assignment.Item1, "documentprofile", true)==0){
                                        bool logCurrentProfile= false;
                                        DateTime currentProfileLogDate= DateTime.Now;
                                        var profNameUsed= assignment.Item2;
                                        if(displayedLogMEssage.ContainsKey(profNameUsed)){
                                            DateTime lastProfileLoggedDate= displayedLogMEssage[profNameUsed];
                                            // The gap must exceed 10 minutes. A profile logged at
                                            // minute 0 is logged again only on its first switch
                                            // after minute 10.
                                            if((currentProfileLogDate- lastProfileLoggedDate).TotalMinutes > profileSwitchLogDelayInMinutes){
                                                logCurrentProfile= true;
                                                displayedLogMEssage[profNameUsed]= currentProfileLogDate;
                                            }
                                        } else {
                                            logCurrentProfile= true;
                                            displayedLogMEssage.Add(profNameUsed, currentProfileLogDate);
                                        }
                                        if(logCurrentProfile){
                                            var msg= scanToPDFCore.Localiser.ResourceString("ScanToPDFService.ProcessServiceCommand", nextCommand);
                                            scanToPDFServiceUI.WriteLogMessage(msg);
                                        }
                                        // ScanToPDFVariable turns the assigned value into the
                                        // string used as the profile name.
                                        scanToPDFCore.DocumentProfile= new ScanToPDFVariable(assignment.Item1, assignment.Item2).StringValue;
                                    } else {
                                        scanToPDFCore.GlobalVars.Write(assignment.Item1, assignment.Item2);
                                    }
                                }
                            } else {
                                expParser.TryParseValue(out sequenceValue);
                            }
                        }
                        catch
                        {}
                    }
                }
                else
                {
                    // Queued commands are listed only under verbose tracing.
                    if (scanToPDFCore.TraceSwitch.TraceVerbose)
                    {
                        scanToPDFCore.WriteLine(this.ServiceName, "Commands left to process:");
                        foreach (var queuedCommand in scanToPDFCore.CommandQueue)
                        {
                            scanToPDFCore.WriteLine(this.ServiceName, string.Format("cmd={0} ['{1}']", queuedCommand.Item1, queuedCommand.Item2));
                        }
                    }
                    scanToPDFCore.ConsumeQueue();
                }

                // Losing the licence ends the loop at once, without waiting for the shutdown
                // event.
                bool arg= scanToPDFCore.IsModuleLicensed(licenseRequirements);
                if(!arg)
                {
                    this.UnlicensedTermination();
                    unlicensedStop= true;
                    break;
                }
            }
            while (!m_shutdownEvent.WaitOne(m_delay, true));

            // The termination message is skipped when the licence check ended the loop.
            if (!unlicensedStop && scanToPDFCore.TraceSwitch.TraceInfo)
                scanToPDFCore.WriteLine("Service has been signalled to terminate");

            // The core is disposed on the worker thread after the loop, and the field is cleared.
            if (scanToPDFCore != null)
            {
                scanToPDFCore.Dispose();
                scanToPDFCore = null;
            }
        }
    }
}
