/*
 * Drives a native OCR library through P/Invoke to turn a TIFF or PDF page, or a zone of one, into
 * positioned word tokens with font details. The engine DLL is loaded once from a folder chosen by
 * process bitness. Each worker thread then claims its own engine job slot, keeps it in a
 * thread-static field and releases it before it exits. GetOCRFromFile runs a job through
 * PerformOCROnFile, which fills the options block, starts the job, polls its status, reads the
 * packed results through GetResultsEx and groups characters into tokens on the shared event
 * arguments. When a full page's tokens are judged gibberish, the job is run again at forced 270,
 * 180 and 90 degree orientations until one reads sensibly.
 */
using Vallator;
using ScanToPDF.Plugin.OCRRecognition.Gibberish;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace ScanToPDF.Plugin.OCREngines
{
    /// <summary>
    /// One instance serves all worker threads, and only the job slot number is kept per thread.
    /// Each thread calls WorkerThreadInitialise, then any number of GetOCRFromFile calls, then
    /// WorkerThreadTerminate. All of this happens after Initialise and before Terminate.
    /// </summary>
    internal class TOCR5 : OCRRecognition.IOCREngine
    {
        /// <summary>
        /// Subfolders under the plug-in folder that hold the 32-bit and 64-bit builds of the engine
        /// DLL. DllPath picks one with Environment.Is64BitProcess, because a process can only load
        /// a native DLL of its own bitness.
        /// </summary>
        private const string STR_TOCRx86Folder = "TOCR\\x86";
        private const string STR_TOCRx64Folder = "TOCR\\x64";
        private const string STR_TOCRRdllName = "TOCRRdll.dll";
        /// <summary>
        /// Host object that supplies the plug-in folder, the settings, the trace switch, the log
        /// writer and message boxes; every trace and error report in this class goes through it.
        /// </summary>
        private ScanToPDF.Plugin.OCRRecognition.PlugInMain plugInMain;
        /// <summary>
        /// Cache for Version; it stays null until the first read.
        /// </summary>
        private string _Version = null;

        /// <summary>
        /// Success code of the engine calls; every rc check in this class compares against it.
        /// </summary>
        private const int TOCR_OK = 0;
        /// <summary>
        /// Means the thread holds no job slot. OCRJobNumber returns it when the thread-static field
        /// was never set, and WorkerThreadTerminate writes it back after shutdown.
        /// </summary>
        private const int TOCR_UNALLOCATEDJOBSLOT = -1;

        // licence registration number (placeholder)
        private const ulong TOCRREGNO_HIGH = 0x00000000UL;
        private const ulong TOCRREGNO_LOW = 0x00000000UL;

        public TOCR5(ScanToPDF.Plugin.OCRRecognition.PlugInMain plugInMain)
        {
            this.plugInMain = plugInMain;
        }
        public virtual string Name
        {
            get { return "TOCR5"; }
        }

        /// <summary>
        /// Reads the engine DLL's product version from disk on first use and returns the cached
        /// string afterwards. FileVersionInfo.GetVersionInfo throws FileNotFoundException when no
        /// file exists at DllPath.
        /// </summary>
        public virtual string Version
        {
            get
            {
                if (_Version == null)
                {
                    FileVersionInfo v = FileVersionInfo.GetVersionInfo(DllPath);
                    _Version = string.Format("{0}.{1}.{2}.{3}", v.ProductMajorPart, v.ProductMinorPart, v.ProductBuildPart, v.ProductPrivatePart);
                }
                return _Version;
            }
        }

        /// <summary>
        /// Full path of the engine DLL, for example PlugInFolder\TOCR\x64\TOCRRdll.dll in a 64-bit
        /// process. Initialise and Version both read it.
        /// </summary>
        string DllPath
        {
            get
            {
                string path = (Environment.Is64BitProcess ? STR_TOCRx64Folder : STR_TOCRx86Folder).Replace('\\', System.IO.Path.DirectorySeparatorChar);
                return System.IO.Path.Combine(System.IO.Path.Combine(plugInMain.PlugInFolder, path), STR_TOCRRdllName);
            }
        }


        public bool CanOCRColourImages
        {
            get { return true; }
        }

        public OCRRecognition.OCREngineExitCode Initialise()
        {
            return Initialise(false);
        }

        /// <summary>
        /// Loads the engine DLL and checks the licence before any job runs. It returns
        /// OCREngineNotAvailable if the load fails or no job slots are licensed. silent chooses
        /// whether engine errors are suppressed or shown as message boxes.
        /// </summary>
        public OCRRecognition.OCREngineExitCode Initialise(bool silent)
        {
            // The DLL is loaded by full path before any engine call, so the DllImport
            // declarations, which name only TOCRRdll, bind to this loaded module instead of
            // searching the default DLL paths.
            System.IntPtr hDll = Core.Kernel32.NativeMethods.LoadLibrary(DllPath);
            if (hDll != System.IntPtr.Zero)
            {
                // IsEngineAvailable makes the first real engine call (TOCRGetJobDBInfo), so an
                // unlicensed or broken install is caught here.
                if (IsEngineAvailable)
                {
                    // The error mode is TOCRERRORMODE_NONE when silent and TOCRERRORMODE_MSGBOX
                    // otherwise. It is set with job number -1 (TOCRSHUTDOWNALL) instead of a slot,
                    // because no worker thread has claimed a slot yet.
                    int QUIET = silent ? TOCRERRORMODE_NONE : TOCRERRORMODE_MSGBOX;
                    TOCRSetConfig(TOCRSHUTDOWNALL, TOCRCONFIG_DLL_ERRORMODE, QUIET);

                    return OCRRecognition.OCREngineExitCode.OK;
                }
            }
            return OCRRecognition.OCREngineExitCode.OCREngineNotAvailable;
        }

        /// <summary>
        /// Shuts down every job slot at once with job number -1. Any exception is swallowed, such
        /// as one raised when the DLL was never loaded, so this always reports OK.
        /// </summary>
        public OCRRecognition.OCREngineExitCode Terminate()
        {
            try
            {
                TOCRShutdown(TOCRSHUTDOWNALL);
            }
            catch { /* nothing to do */ }
            return OCRRecognition.OCREngineExitCode.OK;
        }

        /// <summary>
        /// Caps the worker threads at the smaller of the licensed slot count and the configured
        /// maximum so that each thread can own a slot; 4 slots and a setting of 8 give 4. Every
        /// read of this property calls the engine.
        /// </summary>
        public int MaxNumberOfWorkerThreads
        {
            get
            {
                int slots = GetNumberOfLicencedJobSlots();
                return Math.Min(slots, plugInMain.PlugInSettings.MaxWorkerThreads);
            }
        }

        /// <summary>
        /// A boxed int, so that null can mean "no slot yet". Because of ThreadStatic each thread
        /// sees its own value, and a value set on one thread is not visible on another.
        /// </summary>
        [ThreadStatic]
        private static object threadSpecificOCRJobNumber;  // * IMPORTANT * not valid until called from the worker thread.

        /// <summary>
        /// Slot number owned by the calling thread, or TOCR_UNALLOCATEDJOBSLOT (-1) if it has none.
        /// The setter is private, so only WorkerThreadInitialise and WorkerThreadTerminate change
        /// it.
        /// </summary>
        internal int OCRJobNumber
        {
            get
            {
                if (threadSpecificOCRJobNumber == null)
                {
                    return TOCR_UNALLOCATEDJOBSLOT;
                }
                return (int)(threadSpecificOCRJobNumber);
            }
            private set
            {
                threadSpecificOCRJobNumber = value;
            }
        }

        /// <summary>
        /// Claims a job slot for the calling thread if it has none, and retries when the engine
        /// reports a broken connection. On a thread that already owns a slot it just returns OK. It
        /// must run on the same thread that later calls GetOCRFromFile.
        /// </summary>
        public OCRRecognition.OCREngineExitCode WorkerThreadInitialise()
        {
            int n = OCRJobNumber;
            if (n == TOCR_UNALLOCATEDJOBSLOT)
            {
                ulong regNo = TOCRREGNO_HIGH;
                // Packs the high and low registration halves into one 64-bit value: the high half
                // shifted up 32 bits, plus the low half.
                regNo = (regNo << 32) + TOCRREGNO_LOW;
                int retValue = TOCR_OK;
                int initialiseCount = 0;
                // Makes at most three TOCRInitialise calls. After the first or second call, a
                // TOCRWAIT_CONNECTIONBROKEN result sleeps three seconds and tries again. The third
                // call breaks out before sleeping, whatever it returns, so the worst case waits
                // about six seconds. Any other result ends the loop at once.
                do
                {
                    // n goes in as -1 and, on success, comes back as the slot number the engine
                    // assigned.
                    retValue = TOCRInitialise(ref n, ref regNo);
                    initialiseCount++;
                    if (initialiseCount >= 3)
                    {
                        break;
                    }

                    if (retValue == TOCRWAIT_CONNECTIONBROKEN)
                    {//default times outs are normally 2s, different between non-service and service returns
                        System.Threading.Thread.Sleep(3000);
                    }
                }
                while (retValue == TOCRWAIT_CONNECTIONBROKEN);
                // Only a successful call stores the slot. On failure the thread stays unallocated,
                // and OCRJobNotAvailable is returned below.
                if (retValue == TOCR_OK)
                {
                    OCRJobNumber = n;
                }
            }

            if (OCRJobNumber != TOCR_UNALLOCATEDJOBSLOT)
            {
                return OCRRecognition.OCREngineExitCode.OK;
            }
            return OCRRecognition.OCREngineExitCode.OCRJobNotAvailable;
        }

        /// <summary>
        /// Releases this thread's slot if it owns one and marks the thread unallocated, so a later
        /// WorkerThreadInitialise on the same thread can claim a new slot.
        /// </summary>
        public OCRRecognition.OCREngineExitCode WorkerThreadTerminate()
        {
            int retValue = TOCR_OK;
            int n = OCRJobNumber;
            if (n != TOCR_UNALLOCATEDJOBSLOT)
            {
                TOCRShutdown(n);
                OCRJobNumber = TOCR_UNALLOCATEDJOBSLOT;
            }
            return (OCRRecognition.OCREngineExitCode)retValue;
        }

        /// <summary>
        /// Runs one OCR pass on evArgs.FileName into evArgs.TokenList. For a full page whose result
        /// is judged gibberish, it runs again at other forced orientations. It needs a slot claimed
        /// on this thread; without one it logs and returns OCRJobNotAvailable without calling the
        /// engine.
        /// </summary>
        public OCRRecognition.OCREngineExitCode GetOCRFromFile(object sender, OCRRecognition.OCRProcessEventArgs evArgs)
        {

            if (this.plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
            {
                this.plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, string.Format("GetOCRFromFile({0})", evArgs.FileName));
            }

            int n = OCRJobNumber;
            if (n < 0)
            {
                if (this.plugInMain.ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    this.plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, "(" + Name + ") Error=OCRJobNotAvailable");
                }
                return OCRRecognition.OCREngineExitCode.OCRJobNotAvailable;
            }

            // Full pages let the engine detect orientation. Only Zone.Location is tested, so a
            // zone placed at (0,0) is handled as a full page. Any other zone turns orientation off
            // and disables the second pass.
            byte orientationRequest = TOCRJOBORIENT_AUTO;
            if (evArgs.Zone.Location != Point.Empty)
            {
                orientationRequest = TOCRJOBORIENT_OFF;
                evArgs.AttemptSecondPass = false;
            }

            float finalRotationAngle = 0;

            // PerformOCROnFile appends tokens to evArgs.TokenList and sets
            // evArgs.RequiredAutoRotation from the orientation it used.
            OCRRecognition.OCREngineExitCode ret = PerformOCROnFile(n, orientationRequest, evArgs);

            // Rotation chosen by the first pass. It is restored after any retry that still reads
            // as gibberish, so a rejected forced orientation is not reported.
            RotateFlipType requiredAutoRotation = evArgs.RequiredAutoRotation;

            // A retry needs a successful, auto-oriented first pass that produced at least one
            // token. A page with no tokens, or a failed first pass, is returned as it is.
            if (ret == OCRRecognition.OCREngineExitCode.OK && evArgs.AttemptSecondPass && orientationRequest == TOCRJOBORIENT_AUTO && finalRotationAngle == 0 && evArgs.TokenList != null && evArgs.TokenList.Count > 0)
            {    //this gibberish checking is currently only enabled for full page OCR as it does not appear to help for small zones.
                // Forced orientations, tried in this order; the loop stops at the first one whose
                // tokens are not gibberish.
                byte[] alternatePassOrientationRequests = {TOCRJOBORIENT_270,
                                                    TOCRJOBORIENT_180,
						                            TOCRJOBORIENT_90};

                #region logging
                if (this.plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    foreach (IToken t in evArgs.TokenList)
                    {
                        string w = t.Text;
                        this.plugInMain.ScanToPDFInstance.WriteLine(w);
                    }
                }
                #endregion

                // GibberishAnalysis judges the whole token list of the first pass, and retries run
                // only when it reports gibberish.
                GibberishAnalysis gibberishAnalysis = new GibberishAnalysis(plugInMain, evArgs.TokenList);
                if (gibberishAnalysis.IsGiberrish)
                {
                    // Each attempt replaces the previous tokens. If no attempt reads as anything
                    // but gibberish, the first pass's tokens, rotation and result are kept.
                    List<IOCRToken> firstPassTokens = new List<IOCRToken>(evArgs.TokenList);
                    bool alternatePassAccepted = false;
                    foreach (byte r in alternatePassOrientationRequests)
                    {
                        #region logging
                        if (this.plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                        {
                            this.plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, "Pass is found to be gibberish");
                        }
                        #endregion
                        // The list is cleared first because PerformOCROnFile only appends to it.
                        evArgs.TokenList.Clear();
                        orientationRequest = r;

                        #region logging
                        if (this.plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                        {
                            this.plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, string.Format("trying new attempt with orientationRequest={0}", orientationRequest));
                        }
                        #endregion
                        // An attempt that does not return OK skips the gibberish check, and the
                        // loop moves on to the next orientation.
                        ret = PerformOCROnFile(n, orientationRequest, evArgs);
                        if (ret == OCRRecognition.OCREngineExitCode.OK)
                        {

                            #region logging
                            if (this.plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                            {
                                #region logging
                                foreach (IToken t in evArgs.TokenList)
                                {
                                    string w = t.Text;
                                    this.plugInMain.ScanToPDFInstance.WriteLine(w);
                                }
                                #endregion
                            }
                            #endregion

                            // Breaking here keeps this attempt's tokens and the
                            // RequiredAutoRotation it set; the 180 attempt, for example, leaves
                            // Rotate180FlipNone.
                            GibberishAnalysis newgibberishAnalysis = new GibberishAnalysis(plugInMain, evArgs.TokenList);
                            if (!newgibberishAnalysis.IsGiberrish)
                            {
                                alternatePassAccepted = true;
                                break;
                            }
                            else
                            {
                                evArgs.RequiredAutoRotation = requiredAutoRotation;
                            }
                        }
                    }
                    if (!alternatePassAccepted)
                    {
                        evArgs.TokenList.Clear();
                        evArgs.TokenList.AddRange(firstPassTokens);
                        evArgs.RequiredAutoRotation = requiredAutoRotation;
                        ret = OCRRecognition.OCREngineExitCode.OK;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Box stored by its edges (Left, Top, Right, Bottom), used while a token grows one
        /// character at a time. Unlike Rectangle it is a mutable class, so ExtendToInclude changes
        /// it in place.
        /// </summary>
        private class InternalRectangle
        {
            internal int Left;
            internal int Top;
            internal int Right;
            internal int Bottom;

            /// <summary>
            /// Returns a new instance on every read, so a caller can change the result without
            /// affecting anyone else.
            /// </summary>
            internal static InternalRectangle Empty
            {
                get { return new InternalRectangle(0, 0, 0, 0); }
            }
            internal int Width
            {
                get { return Right - Left; }
            }
            internal int Height
            {
                get { return Bottom - Top; }
            }

            /// <summary>
            /// Takes a width and height but stores the far edges; (10, 20, 5, 8) gives Right 15 and
            /// Bottom 28.
            /// </summary>
            internal InternalRectangle(int left, int top, int width, int height)
            {
                this.Left = left;
                this.Top = top;
                this.Right = left + width;
                this.Bottom = top + height;
            }

            /// <summary>
            /// Grows the box to the union with another box given as position and size, so the edges
            /// only move outwards. Extending (10,20)-(15,28) by (17, 19, 4, 10) gives
            /// (10,19)-(21,29).
            /// </summary>
            internal void ExtendToInclude(int left, int top, int width, int height)
            {
                int r = left + width;
                int b = top + height;

                if (left < this.Left)
                {
                    this.Left = left;
                }

                if (top < this.Top)
                {
                    this.Top = top;
                }

                if (r > this.Right)
                {
                    this.Right = r;
                }

                if (b > this.Bottom)
                {
                    this.Bottom = b;
                }
            }

            internal Rectangle ToRectangle()
            {
                return Rectangle.FromLTRB(this.Left, this.Top, this.Right, this.Bottom);
            }

            /// <summary>
            /// Adds the zone origin to every edge, so boxes from a zone job come out in page
            /// coordinates; Left 10 with offset (100, 50) becomes 110. An empty offset returns the
            /// box unchanged.
            /// </summary>
            internal Rectangle ToRectangle(Point offsetLocation)
            {
                if (offsetLocation.IsEmpty == false)
                {
                    return Rectangle.FromLTRB(this.Left + offsetLocation.X, this.Top + offsetLocation.Y, this.Right + offsetLocation.X, this.Bottom + offsetLocation.Y);
                }
                else
                {
                    return Rectangle.FromLTRB(this.Left, this.Top, this.Right, this.Bottom);
                }
            }
        }

        /// <summary>
        /// Runs one engine job on the thread's slot and appends its tokens to evArgs.TokenList. It
        /// fills the options, starts the job, and polls until done, error, timeout or cancellation,
        /// then reads the results and groups characters into tokens. A failed start returns the
        /// engine's code cast to the exit code type. A timeout returns OCRTimeOut, and a job error
        /// returns OCRFailure with the engine's message in evArgs.ErrorMsg.
        /// </summary>
        private OCRRecognition.OCREngineExitCode PerformOCROnFile(int mJobNo, byte orientationRequest, OCRRecognition.OCRProcessEventArgs evArgs)
        {
            OCRRecognition.OCREngineExitCode ret = OCRRecognition.OCREngineExitCode.OK;
            // A zone with a non-zero location marks a zone job. It selects express speed below and
            // is passed to every word token.
            bool isRegionRestricted = (evArgs.Zone.Location.IsEmpty == false);
            float finalRotationAngle = 0;

            int jobStatus = TOCRJOBSTATUS_BUSY;
            #region setup options

            TOCRJOBINFO_EG jobInfo_EG = new TOCRJOBINFO_EG();
            jobInfo_EG.Initialize();

            // The UsePDFFormat flag selects PDF input; otherwise the file is read as TIFF. PageNo
            // 0 is the single-page value, as the field's own comment says.
            jobInfo_EG.JobType = evArgs.IsFlagSet(OCRRecognition.OCRRecognitionFlag.UsePDFFormat) ? TOCRJOBTYPE_PDFFILE : TOCRJOBTYPE_TIFFFILE;
            jobInfo_EG.InputFile = evArgs.FileName;
            jobInfo_EG.PageNo = 0;

            // Each recognition flag becomes a 0 or 1 byte in the options block, which the engine
            // reads as an on/off switch.
            jobInfo_EG.ProcessOptions.InvertWholePage = (byte)(evArgs.IsFlagSet(OCRRecognition.OCRRecognitionFlag.InvertWholeImage) ? 1 : 0);
            jobInfo_EG.ProcessOptions.DeskewOff = (byte)(evArgs.IsFlagSet(OCRRecognition.OCRRecognitionFlag.PreventDeskew) ? 1 : 0);
            jobInfo_EG.ProcessOptions.Orientation = orientationRequest;
            jobInfo_EG.ProcessOptions.NoiseRemoveOff = 0;
            jobInfo_EG.ProcessOptions.ReturnNoiseOn = (byte)(evArgs.IsFlagSet(OCRRecognition.OCRRecognitionFlag.PreventRemoveNoise) ? 1 : 0);
            jobInfo_EG.ProcessOptions.LineRemoveOff = (byte)(evArgs.IsFlagSet(OCRRecognition.OCRRecognitionFlag.PreventLineRemoval) ? 1 : 0);
            jobInfo_EG.ProcessOptions.DeshadeOff = 0;
            jobInfo_EG.ProcessOptions.InvertOff = 0;
            jobInfo_EG.ProcessOptions.SectioningOn = (byte)(evArgs.IsFlagSet(OCRRecognition.OCRRecognitionFlag.Sectioning) ? 1 : 0);
            jobInfo_EG.ProcessOptions.MergeBreakOff = 0;
            jobInfo_EG.ProcessOptions.LineRejectOff = 0;
            jobInfo_EG.ProcessOptions.CharacterRejectOff = 0;
            jobInfo_EG.ProcessOptions.ResultsReference = TOCRRESULTSREFERENCE_BEFORE;
            jobInfo_EG.ProcessOptions.OCRBOnly = (byte)(evArgs.IsFlagSet(OCRRecognition.OCRRecognitionFlag.FavourOCRB) ? 1 : 0);
            // Zone jobs always run at express speed. Full pages run at slow speed unless
            // FavourSpeedOverAccuracy is set.
            jobInfo_EG.ProcessOptions.Speed = (evArgs.IsFlagSet(OCRRecognition.OCRRecognitionFlag.FavourSpeedOverAccuracy) || isRegionRestricted) ? (byte)TOCRJobSpeed.TOCRJOBSPEED_EXPRESS : (byte)TOCRJobSpeed.TOCRJOBSPEED_SLOW;
            jobInfo_EG.ProcessOptions.FontStyleInfoOff = 0;
            jobInfo_EG.ProcessOptions.CCAlgorithm = (int)evArgs.CCAlgorithm;
            jobInfo_EG.ProcessOptions.CCThreshold = evArgs.CCThreshold;
            jobInfo_EG.ProcessOptions.CGAlgorithm = 0;

            // Each character in RestrictionCharSet sets the DisableCharW byte at its UTF-16 code
            // to 1; 'A' sets index 65. The array has 608 entries.
            if (string.IsNullOrEmpty(evArgs.RestrictionCharSet) == false)
            {
                foreach (Char c in evArgs.RestrictionCharSet.ToCharArray())
                {
                    jobInfo_EG.ProcessOptions.DisableCharW[c] = 1;
                }
            }

            #endregion

            #region start the Job

            // Start time for the SecondsTimeout check in the polling loop.
            DateTime start = DateTime.Now;
            // Starts the job; a zero return only means it has started, and the results come from
            // polling below.
            int rc = TOCRDoJob_EG(mJobNo, ref jobInfo_EG);
            if (rc != TOCR_OK)
            {
                if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, string.Format("(" + Name + ") TOCRDoJob Error={0} {1}", rc, string.Empty));
                }
                return (OCRRecognition.OCREngineExitCode)rc;
            }

            #endregion

            #region wait for job to complete

            // waitStatus stays TOCRJOBSTATUS_BUSY, so the check below never fires, and each pass
            // of the loop queries the engine with TOCRGetJobStatusEx.
            int waitStatus = TOCRJOBSTATUS_BUSY;
            //if rc=0 then the job has been started

            if (rc != TOCR_OK || waitStatus == TOCRJOBSTATUS_ERROR)
            {
                if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, string.Format("(" + Name + ") TOCRWaitForJob Error={0} {1}", rc, waitStatus));
                }
                return (OCRRecognition.OCREngineExitCode)rc;
            }

            #endregion

            #region Get the Job's Results

            // Receives the orientation the engine detected; it is used only when the job ran with
            // TOCRJOBORIENT_AUTO.
            int rotationAngle = 0;
            // Polls until the job leaves BUSY, a status call fails, the timeout trips, or the
            // caller's JobIsCancelled delegate (if set) returns true for this slot. A cancelled
            // job leaves jobStatus BUSY, so neither result branch below runs, and OK is returned
            // with no tokens added.
            while (rc == TOCR_OK && jobStatus == TOCRJOBSTATUS_BUSY && (evArgs.JobIsCancelled == null || evArgs.JobIsCancelled(mJobNo) == false))
            {
                float i = 0;

                if (waitStatus != TOCRJOBSTATUS_DONE)
                {
                    rc = TOCRGetJobStatusEx(mJobNo, ref jobStatus, ref i, ref rotationAngle);
                }
                else
                {
                    jobStatus = waitStatus;
                }

                if (jobStatus == TOCRJOBSTATUS_BUSY)//busy
                {
                    // A SecondsTimeout of -1 waits with no limit. Otherwise the limit is measured
                    // from the job start; 30 gives 30000 ms.
                    if (evArgs.SecondsTimeout != -1)
                    {
                        long t = (long)(evArgs.SecondsTimeout * 1000);
                        if ((int)(DateTime.Now - start).TotalMilliseconds > t)
                        {
                            ret = OCRRecognition.OCREngineExitCode.OCRTimeOut;
                            break;
                        }
                    }
                    // Sleeps briefly between polls so the loop does not spin.
                    System.Threading.Thread.Sleep(1);
                }
            }

            #endregion

            #region process Results

            // Results are read only when no timeout occurred and the last status call succeeded. A
            // BUSY status left by cancellation falls through both branches.
            if (ret == OCRRecognition.OCREngineExitCode.OK && rc == TOCR_OK)
            {
                if (jobStatus == TOCRJOBSTATUS_ERROR)
                {
                    // Buffer of TOCRJOBMSGLENGTH (512) characters for the engine's error text. The
                    // message is stored only if the call succeeds and returns some text.
                    StringBuilder detailCSB = new StringBuilder(TOCRJOBMSGLENGTH);
                    rc = TOCRGetJobStatusMsg(mJobNo, detailCSB);
                    if (rc == TOCR_OK && detailCSB.Length > 0)
                    {
                        evArgs.ErrorMsg = detailCSB.ToString();
                        if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceError)
                        {
                            plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, string.Format("(" + Name + ") TOCRGetJobStatusMsg Error apiStatus={0} jobStatus={1} {2}", rc, jobStatus, evArgs.ErrorMsg));
                        }
                    }
                    // OCRFailure is returned even when no message could be fetched.
                    ret = OCRRecognition.OCREngineExitCode.OCRFailure;
                }
                else if (jobStatus == TOCRJOBSTATUS_DONE)//done
                {
                    // GetResultsEx fills the header and the item array. It returns false when the
                    // call fails or no items came back, and in that case only an error is logged.
                    TOCRRESULTSEX_EG resEx_EG = new TOCRRESULTSEX_EG();
                    if (GetResultsEx(mJobNo, ref resEx_EG))
                    {
                        #region logging
                        if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                        {
                            plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, string.Format("(" + Name + ") Items found={0}", resEx_EG.Hdr.NumItems));
                        }
                        #endregion

                        // In auto mode the engine's detected orientation decides the rotation; in
                        // a forced mode the requested value decides it. A retry with
                        // TOCRJOBORIENT_270 (3), for example, gives 270 degrees and
                        // Rotate270FlipNone.
                        int requiredTransform;
                        if (orientationRequest == TOCRJOBORIENT_AUTO)
                        {
                            requiredTransform = rotationAngle;
                        }
                        else
                        {
                            requiredTransform = orientationRequest;
                        }
                        switch (requiredTransform)
                        {
                            case TOCRJOBORIENT_AUTO:
                                finalRotationAngle = 0;
                                evArgs.RequiredAutoRotation = System.Drawing.RotateFlipType.RotateNoneFlipNone;
                                break;
                            case TOCRJOBORIENT_OFF:
                                finalRotationAngle = 0;
                                evArgs.RequiredAutoRotation = System.Drawing.RotateFlipType.RotateNoneFlipNone;
                                break;
                            case TOCRJOBORIENT_90:
                                finalRotationAngle = 90;
                                evArgs.RequiredAutoRotation = System.Drawing.RotateFlipType.Rotate90FlipNone;
                                break;
                            case TOCRJOBORIENT_180:
                                finalRotationAngle = 180;
                                evArgs.RequiredAutoRotation = System.Drawing.RotateFlipType.Rotate180FlipNone;
                                break;
                            case TOCRJOBORIENT_270:
                                finalRotationAngle = 270;
                                evArgs.RequiredAutoRotation = System.Drawing.RotateFlipType.Rotate270FlipNone;
                                break;
                            // Any other value leaves evArgs.RequiredAutoRotation as it was and the
                            // angle at 0.
                            default:
                                break;
                        }

                        if (resEx_EG.Hdr.NumItems > 0)
                        {
                            // Font names are fetched once per FontID within this job, because each
                            // lookup is an engine call.
                            Dictionary<int, String> fontLookup = new Dictionary<int, string>();

                            // Page resolution taken from evArgs.Page and passed, through
                            // PageResolution, to ConvertCoordinatesHandler for every token box.
                            evArgs.PageResolution = new SizeF(evArgs.Page.XResolution, evArgs.Page.YResolution);
                            #region Build *Tokens*

                            // Token state. combinetokens set to true means the next item starts a
                            // new token, so it starts as true for the first item. fontName,
                            // fontStyleInfo and yDimRef carry over from the previous token when an
                            // item has FontID 0.
                            bool combinetokens = true;
                            int tokenCount = 0;
                            String tokenBuilder = string.Empty;
                            InternalRectangle tokenRect = InternalRectangle.Empty;
                            InternalRectangle paraEndRect = InternalRectangle.Empty;
                            string fontName = null;
                            int fontStyleInfo = -1;
                            double yDimRef = 0;
                            bool isParaEnd = false;
                            // Groups characters into tokens. For items "A", "B", " ", "C": A
                            // starts the token and is appended, and B is appended. The space is
                            // not appended but sets combinetokens. C then flushes "AB" with the
                            // union of the boxes of A and B, and starts a new token. "C" is
                            // flushed after the loop. With OptimiseTextExtraction set, spaces are
                            // appended like other characters, so tokens break only at paragraph
                            // ends.
                            for (int i = 0; i < resEx_EG.Hdr.NumItems; i++)
                            {
                                TOCRRESULTSITEMEX_EG item = resEx_EG.Item[i];

                                //get font if not found before
                                if (item.FontID > 0 && fontLookup.ContainsKey(item.FontID) == false)
                                {//FontID = 0 for no fonts as well as blank line.
                                    // Buffer of TOCRFONTNAMELENGTH (65) characters for the name; a
                                    // failed lookup adds no entry.
                                    StringBuilder sb = new StringBuilder(TOCRFONTNAMELENGTH);
                                    if (TOCRGetFontName(mJobNo, item.FontID, sb) == TOCR_OK)
                                    {
                                        fontLookup.Add(item.FontID, sb.ToString());
                                    }
                                }

                                //test to see if current item predicates the ending the token
                                if (combinetokens)
                                {
                                    // Flushes the finished word. Its box is shifted by the zone
                                    // origin, then passed through ConvertCoordinatesHandler with
                                    // the page resolution.
                                    if (tokenBuilder != string.Empty)
                                    {
                                        evArgs.TokenList.Add(new OCRRecognition.OCRToken(tokenBuilder, evArgs.ConvertCoordinatesHandler(tokenRect.ToRectangle(evArgs.Zone.Location), evArgs.PageResolution.Width, evArgs.PageResolution.Height), finalRotationAngle, isRegionRestricted, fontName, fontStyleInfo, yDimRef));
                                        tokenBuilder = string.Empty;
                                    }
                                    // A pending paragraph end becomes its own "\n" token. It is
                                    // placed on the box of the character before the carriage
                                    // return, and it comes after the word that preceded it.
                                    if (isParaEnd)
                                    {
                                        evArgs.TokenList.Add(new OCRRecognition.OCRToken("\n", evArgs.ConvertCoordinatesHandler(paraEndRect.ToRectangle(evArgs.Zone.Location), evArgs.PageResolution.Width, evArgs.PageResolution.Height)));
                                        isParaEnd = false;
                                    }
                                    // The current item opens the next token. Its box seeds
                                    // tokenRect, and the box is extended again when the character
                                    // is appended.
                                    tokenRect = new InternalRectangle(item.XPos, item.YPos, item.XDim, item.YDim);
                                    if (item.FontID > 0)
                                    {//FontID = 0 for no fonts as well as blank line.
                                        fontName = fontLookup[item.FontID];
                                        fontStyleInfo = item.FontStyleInfo;
                                    }
                                    yDimRef = item.YDimRef;
                                    tokenCount += 1;
                                }
                                // The engine's character as a UTF-16 code unit. A carriage return
                                // marks a paragraph end, and a space marks a word end.
                                ushort ocrChar = item.OCRCharWUnicode;
                                if (ocrChar == '\r' && i > 0)
                                {   //current end of paragraph
                                    TOCRRESULTSITEMEX_EG lastItem = resEx_EG.Item[i - 1];
                                    paraEndRect = new InternalRectangle(lastItem.XPos, lastItem.YPos, lastItem.XDim, lastItem.YDim);
                                    isParaEnd = true;
                                }
                                // When this is true, the current character is not appended, and
                                // the next item flushes the current token.
                                combinetokens = isParaEnd || (ocrChar == ' ' && evArgs.IsFlagSet(OCRRecognition.OCRRecognitionFlag.OptimiseTextExtraction) == false);
                                if (combinetokens == false)
                                {
                                    tokenBuilder += Convert.ToChar(ocrChar);
                                    tokenRect.ExtendToInclude(item.XPos, item.YPos, item.XDim, item.YDim);
                                }
                            }

                            // Flushes the last word, which has no following item to trigger it. A
                            // paragraph end pending after it is not emitted.
                            if (tokenBuilder != string.Empty)
                            {
                                evArgs.TokenList.Add(new OCRRecognition.OCRToken(tokenBuilder, evArgs.ConvertCoordinatesHandler(tokenRect.ToRectangle(evArgs.Zone.Location), evArgs.PageResolution.Width, evArgs.PageResolution.Height), finalRotationAngle, isRegionRestricted, fontName, fontStyleInfo, yDimRef));
                                tokenBuilder = string.Empty;
                            }
                            #endregion
                        }
                    }
                    else
                    {
                        if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceError)
                        {
                            plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, "(" + Name + ") GetResultsEx failed");
                        }
                    }
                }
            }

            #endregion

            return ret;
        }

        /// <summary>
        /// True when the engine reports at least one licensed job slot. Every read calls the engine
        /// and, at verbose trace level, logs the slot count.
        /// </summary>
        public bool IsEngineAvailable
        {
            get
            {
                string serialNumber = "unknown";
                int slots = GetNumberOfLicencedJobSlots();
                if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, string.Format("(" + Name + ") v={0} slots={1}", serialNumber, slots));
                }
                return slots > 0;
            }
        }

        /// <summary>
        /// Asks the engine for its licensed slot count by calling TOCRGetJobDBInfo with a null
        /// buffer. Any exception is logged, shown to the user as a critical message box, and
        /// becomes 0, which makes IsEngineAvailable false. Such an exception might be
        /// DllNotFoundException or EntryPointNotFoundException from the P/Invoke.
        /// </summary>
        private int GetNumberOfLicencedJobSlots()
        {
          int retVal = 0;
            try
            {
                retVal= TOCRGetJobDBInfo(IntPtr.Zero);
            }
            catch (Exception ex)
            {
                if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, string.Format("(" + Name + ") TOCRGetJobDBInfo Error={0}", ex.Message));
                }
                //TBC does not behave well with 64 bit but appears to work
                plugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Critical, string.Format("(" + Name + ") Error={0}", ex.Message), null);
            }

            return retVal;

        }

        #region API helper methods / blocks


        #region TOCR API interop

        /// <summary>
        /// Module name shared by every DllImport below. The runtime adds the file extension, and
        /// Initialise loads the matching file first.
        /// </summary>
        private const string dll = "TOCRRdll";

        /// <summary>
        /// Character capacities of the StringBuilder buffers passed to TOCRGetJobStatusMsg and
        /// TOCRGetFontName.
        /// </summary>
        private const short TOCRJOBMSGLENGTH = 512;
        private const int TOCRFONTNAMELENGTH = 65;
        private const int TOCRCONFIG_DEFAULTJOB = -1;
        private const int TOCRCONFIG_DLL_ERRORMODE = 0;
        private const int TOCRCONFIG_SRV_ERRORMODE = 1;
        private const int TOCRCONFIG_SRV_THREADPRIORITY = 2;
        private const int TOCRCONFIG_DLL_MUTEXWAIT = 3;
        private const int TOCRCONFIG_DLL_EVENTWAIT = 4;
        private const int TOCRCONFIG_SRV_MUTEXWAIT = 5;
        private const int TOCRCONFIG_LOGFILE = 6;
        private const int TOCRDEFERRORMODE = -1;
        private const int TOCRERRORMODE_NONE = 0;
        private const int TOCRERRORMODE_MSGBOX = 1;
        private const int TOCRERRORMODE_LOG = 2;
        /// <summary>
        /// Passed as the job number both to TOCRShutdown in Terminate and to TOCRSetConfig in
        /// Initialise.
        /// </summary>
        private const int TOCRSHUTDOWNALL = -1;
        /// <summary>
        /// Job status values from TOCRGetJobStatusEx. PerformOCROnFile keeps polling while the
        /// status is BUSY and branches on ERROR and DONE.
        /// </summary>
        private const int TOCRJOBSTATUS_ERROR = -1;
        private const int TOCRJOBSTATUS_BUSY = 0;
        private const int TOCRJOBSTATUS_DONE = 1;
        private const int TOCRJOBSTATUS_IDLE = 2;
        private const int TOCRJOBTYPE_TIFFFILE = 0;
        private const int TOCRJOBTYPE_PDFFILE = 4;
        /// <summary>
        /// Orientation codes for ProcessOptions.Orientation. The switch in PerformOCROnFile maps 1,
        /// 2 and 3 to 90, 180 and 270 degrees, and AUTO or OFF to no rotation. The engine's
        /// detected orientation is matched against the same codes.
        /// </summary>
        private const byte TOCRJOBORIENT_AUTO = 0;
        private const byte TOCRJOBORIENT_OFF = 255;
        private const byte TOCRJOBORIENT_90 = 1;
        private const byte TOCRJOBORIENT_180 = 2;
        private const byte TOCRJOBORIENT_270 = 3;
        private const byte TOCRRESULTSREFERENCE_SELFREL = 0;
        /// <summary>
        /// The value written to ResultsReference, both in Initialize and in PerformOCROnFile.
        /// </summary>
        private const byte TOCRRESULTSREFERENCE_BEFORE = 1;
        private const byte TOCRRESULTSREFERENCE_BETWEEN = 2;
        private const byte TOCRRESULTSREFERENCE_AFTER = 3;
        public const int TOCRJOBCG_HISTOGRAM = 9;
        private const int TOCRJOBSLOT_FREE = 0;
        private const int TOCRJOBSLOT_OWNEDBYYOU = 1;
        private const int TOCRJOBSLOT_BLOCKEDBYYOU = 2;
        private const int TOCRJOBSLOT_OWNEDBYOTHER = -1;
        private const int TOCRJOBSLOT_BLOCKEDBYOTHER = -2;
        private const int TOCRWAIT_OK = 0;
        private const int TOCRWAIT_SERVICEABORT = 1;
        /// <summary>
        /// TOCRWAIT_CONNECTIONBROKEN is the only one of these codes the class tests; it triggers
        /// the retry in WorkerThreadInitialise.
        /// </summary>
        private const int TOCRWAIT_CONNECTIONBROKEN = 2;
        private const int TOCRWAIT_FAILED = -1;
        private const int TOCRWAIT_NOJOBSFOUND = -2;
        private const int TOCRGETRESULTS_NORESULTS = -1;
        private const int TOCRCONVERTFORMAT_TIFFFILE = 0;

        /// <summary>
        /// Engine error codes. A non-zero return from TOCRDoJob_EG is cast straight to the exit
        /// code type and is not looked up here.
        /// </summary>
        public const int TOCRERR_ILLEGALJOBNO = 1;
        public const int TOCRERR_FAILLOCKDB = 2;
        public const int TOCRERR_NOFREEJOBSLOTS = 3;
        public const int TOCRERR_FAILSTARTSERVICE = 4;
        public const int TOCRERR_FAILINITSERVICE = 5;
        public const int TOCRERR_JOBSLOTNOTINIT = 6;
        public const int TOCRERR_JOBSLOTINUSE = 7;
        public const int TOCRERR_SERVICEABORT = 8;
        public const int TOCRERR_CONNECTIONBROKEN = 9;
        public const int TOCRERR_INVALIDSTRUCTID = 10;
        public const int TOCRERR_FAILGETVERSION = 11;
        public const int TOCRERR_FAILLICENCEINF = 12;
        public const int TOCRERR_LICENCEEXCEEDED = 13;
        public const int TOCRERR_JOBSLOTNOTYOURS = 16;
        public const int TOCRERR_FAILGETJOBSTATUS1 = 20;
        public const int TOCRERR_FAILGETJOBSTATUS2 = 21;
        public const int TOCRERR_FAILGETJOBSTATUS3 = 22;
        public const int TOCRERR_FAILCONVERT = 23;
        public const int TOCRERR_FAILSETCONFIG = 24;
        public const int TOCRERR_FAILGETCONFIG = 25;
        public const int TOCRERR_FAILDOJOB1 = 30;
        public const int TOCRERR_FAILDOJOB2 = 31;
        public const int TOCRERR_FAILDOJOB3 = 32;
        public const int TOCRERR_FAILDOJOB4 = 33;
        public const int TOCRERR_FAILDOJOB5 = 34;
        public const int TOCRERR_FAILDOJOB6 = 35;
        public const int TOCRERR_FAILDOJOB7 = 36;
        public const int TOCRERR_FAILDOJOB8 = 37;
        public const int TOCRERR_FAILDOJOB9 = 38;
        public const int TOCRERR_FAILDOJOB10 = 39;
        public const int TOCRERR_UNKNOWNJOBTYPE1 = 40;
        public const int TOCRERR_JOBNOTSTARTED1 = 41;
        public const int TOCRERR_FAILDUPHANDLE = 42;
        public const int TOCRERR_FAILGETJOBSTATUSMSG1 = 45;
        public const int TOCRERR_FAILGETJOBSTATUSMSG2 = 46;
        public const int TOCRERR_FAILGETNUMPAGES1 = 50;
        public const int TOCRERR_FAILGETNUMPAGES2 = 51;
        public const int TOCRERR_FAILGETNUMPAGES3 = 52;
        public const int TOCRERR_FAILGETNUMPAGES4 = 53;
        public const int TOCRERR_FAILGETNUMPAGES5 = 54;
        public const int TOCRERR_FAILGETRESULTS1 = 60;
        public const int TOCRERR_FAILGETRESULTS2 = 61;
        public const int TOCRERR_FAILGETRESULTS3 = 62;
        public const int TOCRERR_FAILGETRESULTS4 = 63;
        public const int TOCRERR_FAILALLOCMEM100 = 64;
        public const int TOCRERR_FAILALLOCMEM101 = 65;
        public const int TOCRERR_FILENOTSPECIFIED = 66;
        public const int TOCRERR_INPUTNOTSPECIFIED = 67;
        public const int TOCRERR_OUTPUTNOTSPECIFIED = 68;
        public const int TOCRERR_FAILROTATEBITMAP = 70;
        public const int TOCERR_TWAINPARTIALACQUIRE = 80;
        public const int TOCERR_TWAINFAILEDACQUIRE = 81;
        public const int TOCERR_TWAINNOIMAGES = 82;
        public const int TOCERR_TWAINSELECTDSFAILED = 83;
        public const int TOCRERR_INVALIDSERVICESTART = 1000;
        public const int TOCRERR_FAILSERVICEINIT = 1001;
        public const int TOCRERR_FAILLICENCE1 = 1002;
        public const int TOCRERR_FAILSERVICESTART = 1003;
        public const int TOCRERR_UNKNOWNCMD = 1004;
        public const int TOCRERR_FAILREADCOMMAND = 1005;
        public const int TOCRERR_FAILREADOPTIONS = 1006;
        public const int TOCRERR_FAILWRITEJOBSTATUS1 = 1007;
        public const int TOCRERR_FAILWRITEJOBSTATUS2 = 1008;
        public const int TOCRERR_FAILWRITETHREADH = 1009;
        public const int TOCRERR_FAILREADJOBINFO1 = 1010;
        public const int TOCRERR_FAILREADJOBINFO2 = 1011;
        public const int TOCRERR_FAILREADJOBINFO3 = 1012;
        public const int TOCRERR_FAILWRITEPROGRESS = 1013;
        public const int TOCRERR_FAILWRITEJOBSTATUSMSG = 1014;
        public const int TOCRERR_FAILWRITERESULTSSIZE = 1015;
        public const int TOCRERR_FAILWRITERESULTS = 1016;
        public const int TOCRERR_FAILWRITEAUTOORIENT = 1017;
        public const int TOCRERR_FAILLICENCE2 = 1018;
        public const int TOCRERR_FAILLICENCE3 = 1019;
        public const int TOCRERR_TOOMANYCOLUMNS = 1020;
        public const int TOCRERR_TOOMANYROWS = 1021;
        public const int TOCRERR_EXCEEDEDMAXZONE = 1022;
        public const int TOCRERR_NSTACKTOOSMALL = 1023;
        public const int TOCRERR_ALGOERR1 = 1024;
        public const int TOCRERR_ALGOERR2 = 1025;
        public const int TOCRERR_EXCEEDEDMAXCP = 1026;
        public const int TOCRERR_CANTFINDPAGE = 1027;
        public const int TOCRERR_UNSUPPORTEDIMAGETYPE = 1028;
        public const int TOCRERR_IMAGETOOWIDE = 1029;
        public const int TOCRERR_IMAGETOOLONG = 1030;
        public const int TOCRERR_UNKNOWNJOBTYPE2 = 1031;
        public const int TOCRERR_TOOWIDETOROT = 1032;
        public const int TOCRERR_TOOLONGTOROT = 1033;
        public const int TOCRERR_INVALIDPAGENO = 1034;
        public const int TOCRERR_FAILREADJOBTYPENUMBYTES = 1035;
        public const int TOCRERR_FAILREADFILENAME = 1036;
        public const int TOCRERR_FAILSENDNUMPAGES = 1037;
        public const int TOCRERR_FAILOPENCLIP = 1038;
        public const int TOCRERR_NODIBONCLIP = 1039;
        public const int TOCRERR_FAILREADDIBCLIP = 1040;
        public const int TOCRERR_FAILLOCKDIBCLIP = 1041;
        public const int TOCRERR_UNKOWNDIBFORMAT = 1042;
        public const int TOCRERR_FAILREADDIB = 1043;
        public const int TOCRERR_NOXYPPM = 1044;
        public const int TOCRERR_FAILCREATEDIB = 1045;
        public const int TOCRERR_FAILWRITEDIBCLIP = 1046;
        public const int TOCRERR_FAILALLOCMEMDIB = 1047;
        public const int TOCRERR_FAILLOCKMEMDIB = 1048;
        public const int TOCRERR_FAILCREATEFILE = 1049;
        public const int TOCRERR_FAILOPENFILE1 = 1050;
        public const int TOCRERR_FAILOPENFILE2 = 1051;
        public const int TOCRERR_FAILOPENFILE3 = 1052;
        public const int TOCRERR_FAILOPENFILE4 = 1053;
        public const int TOCRERR_FAILREADFILE1 = 1054;
        public const int TOCRERR_FAILREADFILE2 = 1055;
        public const int TOCRERR_FAILFINDDATA1 = 1056;
        public const int TOCRERR_TIFFERROR1 = 1057;
        public const int TOCRERR_TIFFERROR2 = 1058;
        public const int TOCRERR_TIFFERROR3 = 1059;
        public const int TOCRERR_TIFFERROR4 = 1060;
        public const int TOCRERR_FAILREADDIBHANDLE = 1061;
        public const int TOCRERR_PAGETOOBIG = 1062;
        public const int TOCRERR_FAILSETTHREADPRIORITY = 1063;
        public const int TOCRERR_FAILSETSRVERRORMODE = 1064;
        public const int TOCRERR_FAILREADFILENAME1 = 1070;
        public const int TOCRERR_FAILREADFILENAME2 = 1071;
        public const int TOCRERR_FAILREADFILENAME3 = 1072;
        public const int TOCRERR_FAILREADFILENAME4 = 1073;
        public const int TOCRERR_FAILREADFILENAME5 = 1074;
        public const int TOCRERR_FAILREADFORMAT1 = 1080;
        public const int TOCRERR_FAILREADFORMAT2 = 1081;
        public const int TOCRERR_FAILALLOCMEM1 = 1101;
        public const int TOCRERR_FAILALLOCMEM2 = 1102;
        public const int TOCRERR_FAILALLOCMEM3 = 1103;
        public const int TOCRERR_FAILALLOCMEM4 = 1104;
        public const int TOCRERR_FAILALLOCMEM5 = 1105;
        public const int TOCRERR_FAILALLOCMEM6 = 1106;
        public const int TOCRERR_FAILALLOCMEM7 = 1107;
        public const int TOCRERR_FAILALLOCMEM8 = 1108;
        public const int TOCRERR_FAILALLOCMEM9 = 1109;
        public const int TOCRERR_FAILALLOCMEM10 = 1110;
        public const int TOCRERR_FAILWRITEMMFH = 1150;
        public const int TOCRERR_FAILREADACK = 1151;
        public const int TOCRERR_FAILFILEMAP = 1152;
        public const int TOCRERR_FAILFILEVIEW = 1153;
        public const int TOCRERR_BUFFEROVERFLOW1 = 2001;
        public const int TOCRERR_MAPOVERFLOW = 2002;
        public const int TOCRERR_REBREAKNEXTCALL = 2003;
        public const int TOCRERR_REBREAKNEXTDATA = 2004;
        public const int TOCRERR_REBREAKEXACTCALL = 2005;
        public const int TOCRERR_MAXZCANOVERFLOW1 = 2006;
        public const int TOCRERR_MAXZCANOVERFLOW2 = 2007;
        public const int TOCRERR_BUFFEROVERFLOW2 = 2008;
        public const int TOCRERR_NUMKCOVERFLOW = 2009;
        public const int TOCRERR_BUFFEROVERFLOW3 = 2010;
        public const int TOCRERR_BUFFEROVERFLOW4 = 2011;
        public const int TOCRERR_SEEDERROR = 2012;
        public const int TOCRERR_FCZYREF = 2020;
        public const int TOCRERR_MAXTEXTLINES1 = 2021;
        public const int TOCRERR_LINEINDEX = 2022;
        public const int TOCRERR_MAXFCZSONLINE = 2023;
        public const int TOCRERR_MEMALLOC1 = 2024;
        public const int TOCRERR_MERGEBREAK = 2025;
        public const int TOCRERR_DKERNPRANGE1 = 2030;
        public const int TOCRERR_DKERNPRANGE2 = 2031;
        public const int TOCRERR_BUFFEROVERFLOW5 = 2032;
        public const int TOCRERR_BUFFEROVERFLOW6 = 2033;
        public const int TOCRERR_FILEOPEN1 = 2040;
        public const int TOCRERR_FILEOPEN2 = 2041;
        public const int TOCRERR_FILEOPEN3 = 2042;
        public const int TOCRERR_FILEREAD1 = 2043;
        public const int TOCRERR_FILEREAD2 = 2044;
        public const int TOCRERR_SPWIDZERO = 2045;
        public const int TOCRERR_FAILALLOCMEMLEX1 = 2046;
        public const int TOCRERR_FAILALLOCMEMLEX2 = 2047;
        public const int TOCRERR_BADOBWIDTH = 2050;
        public const int TOCRERR_BADROTATION = 2051;
        public const int TOCRERR_REJHIDMEMALLOC = 2055;
        public const int TOCRERR_UIDA = 2070;
        public const int TOCRERR_UIDB = 2071;
        public const int TOCRERR_ZEROUID = 2072;
        public const int TOCRERR_CERTAINTYDBNOTINIT = 2073;
        public const int TOCRERR_MEMALLOCINDEX = 2074;
        public const int TOCRERR_CERTAINTYDB_INIT = 2075;
        public const int TOCRERR_CERTAINTYDB_DELETE = 2076;
        public const int TOCRERR_CERTAINTYDB_INSERT1 = 2077;
        public const int TOCRERR_CERTAINTYDB_INSERT2 = 2078;
        public const int TOCRERR_OPENXORNEAREST = 2079;
        public const int TOCRERR_XORNEAREST = 2079;
        public const int TOCRERR_OPENSETTINGS = 2080;
        public const int TOCRERR_READSETTINGS1 = 2081;
        public const int TOCRERR_READSETTINGS2 = 2082;
        public const int TOCRERR_BADSETTINGS = 2083;
        public const int TOCRERR_WRITESETTINGS = 2084;
        public const int TOCRERR_MAXSCOREDIFF = 2085;
        public const int TOCRERR_YDIMREFZERO1 = 2090;
        public const int TOCRERR_YDIMREFZERO2 = 2091;
        public const int TOCRERR_YDIMREFZERO3 = 2092;
        public const int TOCRERR_ASMFILEOPEN = 2093;
        public const int TOCRERR_ASMFILEREAD = 2094;
        public const int TOCRERR_MEMALLOCASM = 2095;
        public const int TOCRERR_MEMREALLOCASM = 2096;
        public const int TOCRERR_SDBFILEOPEN = 2097;
        public const int TOCRERR_SDBFILEREAD = 2098;
        public const int TOCRERR_SDBFILEBAD1 = 2099;
        public const int TOCRERR_SDBFILEBAD2 = 2100;
        public const int TOCRERR_MEMALLOCSDB = 2101;
        public const int TOCRERR_DEVEL1 = 2102;
        public const int TOCRERR_DEVEL2 = 2103;
        public const int TOCRERR_DEVEL3 = 2104;
        public const int TOCRERR_DEVEL4 = 2105;
        public const int TOCRERR_DEVEL5 = 2106;
        public const int TOCRERR_DEVEL6 = 2107;
        public const int TOCRERR_DEVEL7 = 2108;
        public const int TOCRERR_DEVEL8 = 2109;
        public const int TOCRERR_DEVEL9 = 2110;
        public const int TOCRERR_DEVEL10 = 2111;
        public const int TOCRERR_DEVEL11 = 2112;
        public const int TOCRERR_DEVEL12 = 2113;
        public const int TOCRERR_DEVEL13 = 2114;
        public const int TOCRERR_FILEOPEN4 = 2115;
        public const int TOCRERR_FILEOPEN5 = 2116;
        public const int TOCRERR_FILEOPEN6 = 2117;
        public const int TOCRERR_FILEREAD3 = 2118;
        public const int TOCRERR_FILEREAD4 = 2119;
        public const int TOCRERR_ZOOMGTOOBIG = 2120;
        public const int TOCRERR_ZOOMGOUTOFRANGE = 2121;
        public const int TOCRERR_MEMALLOCRESULTS = 2130;
        public const int TOCRERR_MEMALLOCHEAP = 2140;
        public const int TOCRERR_HEAPNOTINITIALISED = 2141;
        public const int TOCRERR_MEMLIMITHEAP = 2142;
        public const int TOCRERR_MEMREALLOCHEAP = 2143;
        public const int TOCRERR_MEMALLOCFCZBM = 2144;
        public const int TOCRERR_FCZBMOVERLAP = 2145;
        public const int TOCRERR_FCZBMLOCATION = 2146;
        public const int TOCRERR_MEMREALLOCFCZBM = 2147;
        public const int TOCRERR_MEMALLOCFCHBM = 2148;
        public const int TOCRERR_MEMREALLOCFCHBM = 2149;

        /// <summary>
        /// Claims a job slot: JobNo receives the slot number, and RegNo carries the packed
        /// registration value by reference.
        /// </summary>
        [DllImport(dll, ExactSpelling = true)]
        static extern int TOCRInitialise(ref Int32 JobNo, ref ulong RegNo) ;

        [DllImport(dll, ExactSpelling = true)]
        static extern int TOCRShutdown(Int32 JobNo);

        [DllImport(dll, ExactSpelling = true)]
        static extern int TOCRSetConfig(Int32 JobNo, Int32 Parameter, Int32 Value);

        /// <summary>
        /// Starts a job described by the options block; the struct's InputFile string is marshalled
        /// along with it.
        /// </summary>
        [DllImport(dll, ExactSpelling = true, CharSet = CharSet.Ansi)]
        static extern int TOCRDoJob_EG(Int32 JobNo, ref TOCRJOBINFO_EG JobInfo_EG);

        [DllImport(dll, ExactSpelling = true)]
        static extern int TOCRWaitForJob(Int32 JobNo, ref Int32 JobStatus);    

        /// <summary>
        /// Given a null pointer, this returns the number of licensed slots, and that is all the
        /// class asks of it.
        /// </summary>
        [DllImport(dll, ExactSpelling = true)]
        static extern int TOCRGetJobDBInfo(IntPtr JobSlotInf);

        [DllImport(dll, ExactSpelling = true)]
        static extern int TOCRGetJobStatus(Int32 JobNo, ref Int32 JobStatus);

        /// <summary>
        /// Reports the status, the progress and, for auto-oriented jobs, the detected orientation
        /// code through the ref parameters. PerformOCROnFile discards the progress.
        /// </summary>
        [DllImport(dll, ExactSpelling = true)]
        static extern int TOCRGetJobStatusEx(Int32 JobNo,ref Int32 JobStatus, ref Single Progress, ref Int32 AutoOrientation);

        [DllImport(dll, ExactSpelling = true)]
        static extern int TOCRGetJobStatusEx2(Int32 JobNo, ref Int32 JobStatus, ref Single Progress, ref Int32 AutoOrientation, ref Int32 ExtraInfFlags);

        /// <summary>
        /// Fills Msg with the job's error text, up to the StringBuilder's capacity.
        /// </summary>
        [DllImport(dll, CharSet = CharSet.Ansi)]
        static extern int TOCRGetJobStatusMsg(Int32 JobNo, StringBuilder Msg);

        /// <summary>
        /// GetResultsEx calls this twice: first with a null buffer to learn the size in ResultsInf,
        /// then with a pinned buffer to receive the data.
        /// </summary>
        [DllImport(dll, ExactSpelling = true)]
        static extern int TOCRGetJobResultsEx_EG(Int32 JobNo, Int32 Mode, ref Int32 ResultsInf, IntPtr Bytes);

        [DllImport(dll, CharSet = CharSet.Ansi)]
        static extern int TOCRGetLicenceInfoEx(Int32 JobNo, StringBuilder Licence, ref Int32 Volume, ref Int32 Time, ref Int32 Remaining, ref Int32 Features);

        /// <summary>
        /// Writes the name for a FontID into FontName.
        /// </summary>
        [DllImport(dll)]
        static extern int TOCRGetFontName(Int32 JobNo, Int32 FontID, StringBuilder FontName);

        #endregion


        /// <summary>
        /// Reads a finished job's packed results into managed structs. The buffer holds a header
        /// followed by NumItems records, each made of an item header and five alternates. Returns
        /// true only when the second call succeeds and at least one item is read.
        /// </summary>
        private static bool GetResultsEx(int JobNo, ref TOCRRESULTSEX_EG ResultsEx_EG)
        {

            bool success = false;
            // Reset first, so the caller sees zero items on any failure path.
            ResultsEx_EG.Hdr.NumItems = 0;
            int resultsSize = 0;
            if (TOCRGetJobResultsEx_EG(JobNo, (int)TOCRGETRESULTSModes.TOCRGETRESULTS_EXTENDED_EG, ref resultsSize, IntPtr.Zero) == TOCR_OK && resultsSize > 0)
            {
                // The managed buffer is pinned so its address stays fixed while native code writes
                // into it and while it is parsed. The pin is released once parsing ends.
                byte[] rawData = new byte[resultsSize];
                GCHandle gch = GCHandle.Alloc(rawData, GCHandleType.Pinned);
                IntPtr mapPtr = gch.AddrOfPinnedObject();

                int rc = TOCRGetJobResultsEx_EG(JobNo, (int)TOCRGETRESULTSModes.TOCRGETRESULTS_EXTENDED_EG, ref resultsSize, mapPtr);
                if (rc == TOCR_OK)
                {
                    ResultsEx_EG.Hdr = (TOCRRESULTSHEADER_EG)Marshal.PtrToStructure(mapPtr, typeof(TOCRRESULTSHEADER_EG));
                    if (ResultsEx_EG.Hdr.NumItems > 0)
                    {
                        ResultsEx_EG.Item = new TOCRRESULTSITEMEX_EG[ResultsEx_EG.Hdr.NumItems];

                        // Offsets follow Marshal.SizeOf for the default sequential layouts: 24
                        // bytes for the header, 28 for an item header (26 bytes of fields padded
                        // to a multiple of 4) and 12 for an alternate. Item i therefore starts at
                        // byte 24 + 88 × i, so item 1 starts at byte 112.
                        int pos = Marshal.SizeOf(typeof(TOCRRESULTSHEADER_EG));
                        for (int i = 0; i < ResultsEx_EG.Hdr.NumItems; i++)
                        {
                            // Copies the fixed part of the item; Initialize(tempHdr) then builds
                            // the managed item with a new five-slot Alt array.
                            IntPtr addr = Marshal.UnsafeAddrOfPinnedArrayElement(rawData, pos);
                            TOCRRESULTSITEMEXHDR_EG tempHdr = (TOCRRESULTSITEMEXHDR_EG)Marshal.PtrToStructure(addr, typeof(TOCRRESULTSITEMEXHDR_EG));
                            TOCRRESULTSITEMEX_EG item = new TOCRRESULTSITEMEX_EG();
                            item.Initialize(tempHdr);
                            ResultsEx_EG.Item[i] = item;
                            pos += Marshal.SizeOf(typeof(TOCRRESULTSITEMEXHDR_EG));
                            // Five alternate records always follow each item header, whatever
                            // their Valid field holds.
                            for (int j = 0; j < 5; j++)
                            {
                                addr = Marshal.UnsafeAddrOfPinnedArrayElement(rawData, pos);
                                ResultsEx_EG.Item[i].Alt[j] = (TOCRRESULTSITEMEXALT_EG)Marshal.PtrToStructure(addr, typeof(TOCRRESULTSITEMEXALT_EG));
                                pos += Marshal.SizeOf(typeof(TOCRRESULTSITEMEXALT_EG));
                            }
                        }
                        success = true;
                    }
                }
                // The pin is released only on this path. When resultsSize is 0 or the first call
                // fails, nothing was pinned.
                gch.Free();
            }
            return success;
        }
        #endregion

        /// <summary>
        /// Fixed array of 46 bytes, one per language switch. Initialize allocates it at that size
        /// so the marshalled length matches SizeConst.
        /// </summary>
        public struct TOCRLANGUAGEOPTIONS_EG
        {
            [MarshalAs(UnmanagedType.ByValArray,SizeConst = 46)]
            public byte[] DisableLangs;
            public void Initialize()
            {
                DisableLangs = new byte[46];
            }
        }

        /// <summary>
        /// Native options block. Its field order and types must match the engine's layout exactly,
        /// because it is marshalled in sequence inside TOCRJOBINFO_EG. Initialize must run first so
        /// that both ByValArray fields exist at their declared lengths.
        /// </summary>
        public struct TOCRPROCESSOPTIONS_EG
        {
            public int StructId;
            public byte InvertWholePage;
            public byte DeskewOff;
            public byte Orientation;
            public byte NoiseRemoveOff;
            public byte ReturnNoiseOn;
            public byte LineRemoveOff;
            public byte DeshadeOff;
            public byte InvertOff;
            public byte SectioningOn;
            public byte MergeBreakOff;
            public byte LineRejectOff;
            public byte CharacterRejectOff;
            public byte ResultsReference;
            public byte LexMode;
            public byte OCRBOnly;
            public byte Speed;
            public byte FontStyleInfoOff;
            public byte Reserved1;
            public byte Reserved2;
            public byte Reserved3;
            public int CCAlgorithm;
            public Single CCThreshold;
            public int CGAlgorithm;
            public int ExtraInfFlags;
            [MarshalAs(UnmanagedType.ByValArray,SizeConst = 46)]
            public byte[] DisableLangs;
            public byte Reserved4;
            public byte Reserved5;
            /// <summary>
            /// One byte for each character code from 0 to 607; PerformOCROnFile sets the entries
            /// for the restriction set to 1.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray,SizeConst = 608)]
            public byte[] DisableCharW;
            /// <summary>
            /// Sets the starting values: everything off or zero, except results reference BEFORE,
            /// slow speed and a threshold of 0.5. PerformOCROnFile overwrites most of them.
            /// </summary>
            public void Initialize()
            {
                StructId = 0;
                InvertWholePage = 0;
                DeskewOff = 0;
                Orientation = 0;
                NoiseRemoveOff = 0;
                ReturnNoiseOn = 0;
                LineRemoveOff = 0;
                DeshadeOff = 0;
                InvertOff = 0;
                SectioningOn = 0;
                MergeBreakOff = 0;
                LineRejectOff = 0;
                CharacterRejectOff = 0;
                ResultsReference = TOCRRESULTSREFERENCE_BEFORE;
                LexMode = 0;
                OCRBOnly = 0;
                Speed = (byte)TOCRJobSpeed.TOCRJOBSPEED_SLOW;
                FontStyleInfoOff = 0;
                Reserved1 = 0;
                Reserved2 = 0;
                Reserved3 = 0;
                CCAlgorithm = 0;
                CCThreshold = 0.5f;
                CGAlgorithm = 0;
                ExtraInfFlags = 0;
                DisableLangs = new byte[46];
                DisableCharW= new byte[608];
            }
        }

        /// <summary>
        /// Job descriptor passed by reference to TOCRDoJob_EG. InputFile names the file, and hMMF
        /// is left zero here.
        /// </summary>
        public struct TOCRJOBINFO_EG
        {
            public IntPtr hMMF;
            public string InputFile;
            public int StructId;
            public int JobType;
            public int PageNo; // 1-based page no for multipage files, 0 for single page files, 1 normally good.
            public TOCRPROCESSOPTIONS_EG ProcessOptions;
            /// <summary>
            /// Resets the descriptor to a TIFF file job and initializes the nested options, which
            /// allocates their arrays.
            /// </summary>
            public void Initialize()
            {
                hMMF = IntPtr.Zero;
                InputFile = "";
                StructId = 0;
                JobType = TOCRJOBTYPE_TIFFFILE;
                PageNo = 0;
                ProcessOptions.Initialize();
            }
        }

        /// <summary>
        /// Managed form of one result item: the item header fields plus the five alternates. Alt is
        /// a managed array that is not laid out for marshalling. GetResultsEx therefore reads the
        /// header and the alternates separately and assembles this struct.
        /// </summary>
        public struct TOCRRESULTSITEMEX_EG
        {
            public Single        Confidence;
            public UInt16        StructId;
            public UInt16        OCRCharWUnicode;
            public UInt16        OCRCharWInternal;
            public UInt16        FontID;
            public UInt16        FontStyleInfo;
            public UInt16        XPos, YPos, XDim, YDim, YDimRef ;
            public UInt16        Noise;
            public TOCRRESULTSITEMEXALT_EG[]
                                 Alt;
            public void Initialize()
            {
                Alt = new TOCRRESULTSITEMEXALT_EG[5];
            }
            /// <summary>
            /// Allocates Alt, then copies every header field; the caller fills Alt afterwards.
            /// </summary>
            public void Initialize(TOCRRESULTSITEMEXHDR_EG hdr)
            {
                Initialize();
                Confidence = hdr.Confidence;
                StructId = hdr.StructId;
                OCRCharWUnicode = hdr.OCRCharWUnicode;
                OCRCharWInternal = hdr.OCRCharWInternal;
                FontID = hdr.FontID;
                FontStyleInfo = hdr.FontStyleInfo;
                XPos = hdr.XPos;
                YPos = hdr.YPos;
                XDim = hdr.XDim;
                YDim = hdr.YDim;
                YDimRef = hdr.YDimRef;
                Noise = hdr.Noise;
            }
        }

        /// <summary>
        /// Bit flags that an item's FontStyleInfo may combine; 0x0006, for example, is italic and
        /// underline. The value is passed to tokens unchanged.
        /// </summary>
        internal enum TOCRFontStyle : ushort
        {
            TOCRRESULTSFONT_NOTSET = 0,
            TOCRRESULTSFONT_NORMAL = 0X0001,
            TOCRRESULTSFONT_ITALIC = 0X0002,
            TOCRRESULTSFONT_UNDERLINE = 0X0004
        };

        /// <summary>
        /// Result layouts for TOCRGetJobResultsEx_EG. GetResultsEx always asks for EXTENDED_EG,
        /// whose items carry alternates.
        /// </summary>
        private enum TOCRGETRESULTSModes
        {
            TOCRGETRESULTS_NORMAL = 0,
            TOCRGETRESULTS_EXTENDED = 1,
            TOCRGETRESULTS_NORMAL_EG = 2,
            TOCRGETRESULTS_EXTENDED_EG = 3
        };

        /// <summary>
        /// Values for the ProcessOptions.Speed byte; only SLOW and EXPRESS are chosen in this
        /// class.
        /// </summary>
        private enum TOCRJobSpeed : byte
        {
            TOCRJOBSPEED_SLOW = 0,
            TOCRJOBSPEED_MEDIUM = 1,
            TOCRJOBSPEED_FAST = 2,
            TOCRJOBSPEED_EXPRESS = 3
        };

        public struct TOCRPROCESSPDFOPTIONS_EG
        {
            public byte ResultsOn;
            public byte OriginalImageOn;
            public byte ProcessedImageOn;
            public int PDFSpare;
        }

        /// <summary>
        /// Header plus item array, filled by GetResultsEx. Item stays null when no items were read.
        /// </summary>
        public struct TOCRRESULTSEX_EG
        {
            public TOCRRESULTSHEADER_EG
                            Hdr;
            public TOCRRESULTSITEMEX_EG[]
                            Item;
        };

        /// <summary>
        /// Fixed 24-byte block at the start of the results buffer; NumItems sets how many item
        /// records follow it.
        /// </summary>
        public struct TOCRRESULTSHEADER_EG
        {
            public int StructId;
            public int XPixelsPerInch;
            public int YPixelsPerInch;
            public int NumItems;
            public float MeanConfidence;
            public int DominantLanguage;
        };

        /// <summary>
        /// One alternative reading of a character; five of these follow each item in the buffer.
        /// </summary>
        public struct TOCRRESULTSITEMEXALT_EG
        {
            public float Factor;     // relative cf. main OCRChar
            public System.UInt16        Valid;      // zero implies no result here
            public ushort OCRCharWUnicode;
            public ushort OCRCharWInternal;
        };

        /// <summary>
        /// Fixed part of an extended item as it lies in the buffer, without the alternates, so
        /// Marshal.PtrToStructure can read it.
        /// </summary>
        public struct TOCRRESULTSITEMEXHDR_EG
        {
            public float Confidence;
            public UInt16        StructId;
            public UInt16        OCRCharWUnicode;
            public UInt16        OCRCharWInternal;
            public UInt16        FontID;
            public UInt16        FontStyleInfo;
            public UInt16        XPos, YPos, XDim, YDim, YDimRef ;
            public UInt16        Noise;
        }

        /// <summary>
        /// Item record without alternates, with the same fields as TOCRRESULTSITEMEXHDR_EG.
        /// </summary>
        public struct TOCRRESULTSITEM_EG
        {
            public Single        Confidence;//percentage of: 0 - 100;
            public UInt16        StructId;
            public UInt16        OCRCharWUnicode;
            public UInt16        OCRCharWInternal;
            public UInt16        FontID;
            public UInt16        FontStyleInfo;
            public UInt16        XPos, YPos, XDim, YDim, YDimRef ;
            public UInt16        Noise; // removed from image by Noise Reduction
        }

        /// <summary>
        /// Header plus plain items, paired the same way as in TOCRRESULTSEX_EG.
        /// </summary>
        public struct TOCRRESULTS_EG
        {
            public TOCRRESULTSHEADER_EG Hdr;
            public TOCRRESULTSITEM_EG[] Item;
        };
    }
}
