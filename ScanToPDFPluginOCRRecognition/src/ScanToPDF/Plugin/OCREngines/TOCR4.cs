using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using ScanToPDF.Core.Kernel32;

namespace ScanToPDF.Plugin.OCREngines
{
    public class TOCR4 : Plugin.OCRRecognition.IOCREngine
    {

        private readonly Plugin.OCRRecognition.PlugInMain plugInMain;
        private const string STR_TOCRx86Folder = @"TOCR\x86";
        private const string STR_TOCRx64Folder = @"TOCR\x64";
        private const string STR_TOCRRdllName = "TOCRRdll.dll";
        private string _Version;

        public TOCR4(Plugin.OCRRecognition.PlugInMain plugInMain)
        {
            this.plugInMain = plugInMain;
        }

        public virtual string Name => "TOCR4";

        public virtual string Version
        {
            get
            {
                if (_Version == null)
                {
                    FileVersionInfo info = FileVersionInfo.GetVersionInfo(DllPath);
                    _Version = $"{info.ProductMajorPart}.{info.ProductMinorPart}.{info.ProductBuildPart}.{info.ProductPrivatePart}";
                }
                return _Version;
            }
        }

        private string DllPath
        {
            get
            {
                var bitness = (Environment.Is64BitProcess ? STR_TOCRx64Folder : STR_TOCRx86Folder).Replace('\\', Path.DirectorySeparatorChar);
                return Path.Combine(Path.Combine(plugInMain.PlugInFolder, bitness), STR_TOCRRdllName);
            }
        }

        public bool CanOCRColourImages => false;

        public Plugin.OCRRecognition.OCREngineExitCode Initialise()
        {
            return Initialise(false);
        }

        public Plugin.OCRRecognition.OCREngineExitCode Initialise(bool silent)
        {
            if (NativeMethods.LoadLibrary(DllPath) != IntPtr.Zero)
            {
                if (IsEngineAvailable)
                {
                    int errorMode = silent ? TOCRERRORMODE_NONE : TOCRERRORMODE_MSGBOX;
                    TOCRSetConfig(TOCRDEFERRORMODE, TOCRCONFIG_DLL_ERRORMODE, errorMode);
                    return Plugin.OCRRecognition.OCREngineExitCode.OK;
                }
            }
            return Plugin.OCRRecognition.OCREngineExitCode.OCREngineNotAvailable;
        }

        public Plugin.OCRRecognition.OCREngineExitCode Terminate()
        {
            try
            {
                TOCRShutdown(TOCRSHUTDOWNALL);
            }
            catch
            {
                // nop
            }
            return Plugin.OCRRecognition.OCREngineExitCode.OK;
        }

        public int MaxNumberOfWorkerThreads => Math.Min(GetNumberOfLicencedJobSlots(), plugInMain.PlugInSettings.MaxWorkerThreads);

        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct TOCRJOBINFO
        {
            public int StructId;
            public int JobType;
            [MarshalAs(UnmanagedType.LPStr)]
                    public string InputFile;
                public int PageNo;
            public TOCRPROCESSOPTIONS ProcessOptions;
        }

        [StructLayout(LayoutKind.Sequential,
            Pack = 4)]
        public struct TOCRPROCESSOPTIONS
        {
            public int StructId;
            public short InvertWholePage;
            short DeskewOff;
            public byte Orientation;
            public short NoiseRemoveOff;
            public short LineRemoveOff;
            public short DeshadeOff;
            public short InvertOff;
            public short SectioningOn;
            public short MergeBreakOff;
            public short LineRejectOff;
            public short CharacterRejectOff;
            public short LexOff;
            [MarshalAs(UnmanagedType.ByValArray,
                SizeConst = 256)]
                        public short[] DisableCharacter;
        }

        public Plugin.OCRRecognition.OCREngineExitCode WorkerThreadInitialise()
        {
            int jobNo = OCRJobNumber;
            if (jobNo == TOCRUNALLOCATEDJOBSLOT)
            {
                ulong licenceId = 0x0123456789ABCDEF;
                int status = 0;
                const int CRITICAL_ERROR = 2;
                int retryCount = 0;
                const int MAX_TRIES = 3;
                do
                {
                    status = TOCRInitialise(ref jobNo, ref licenceId);
                    retryCount++;
                    if (retryCount >= MAX_TRIES)
                    {
                        break;
                    }
                    if (status == CRITICAL_ERROR)
                    {
                        Thread.Sleep(3000);
                    }
                } while (status == CRITICAL_ERROR);
                if (status == TOCR_OK) OCRJobNumber = jobNo;
            }
            if (OCRJobNumber != TOCRUNALLOCATEDJOBSLOT) return Plugin.OCRRecognition.OCREngineExitCode.OK;
            else return Plugin.OCRRecognition.OCREngineExitCode.OCRJobNotAvailable;
        }

        public Plugin.OCRRecognition.OCREngineExitCode WorkerThreadTerminate()
        {
            int status = (int)Plugin.OCRRecognition.OCREngineExitCode.OK;
            int jobNo = OCRJobNumber;
            if (jobNo != TOCRUNALLOCATEDJOBSLOT)
            {
                TOCRShutdown(jobNo);
                OCRJobNumber = TOCRUNALLOCATEDJOBSLOT;
            }
            return (Plugin.OCRRecognition.OCREngineExitCode)status;
        }

        [ThreadStatic]
        static object threadSpecificOCRJobNumber = null;
        internal int OCRJobNumber
        {
            get => threadSpecificOCRJobNumber == null ? TOCRUNALLOCATEDJOBSLOT : (int)threadSpecificOCRJobNumber;
            private set { threadSpecificOCRJobNumber = value; }
        }

        public bool IsEngineAvailable
        {
            get
            {
                string engineVersion = "unknown";
                int max = GetNumberOfLicencedJobSlots();
                if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, $"({Name}) v={engineVersion} slots={max}");
                }
                return (max > 0);
            }
        }

        private int GetNumberOfLicencedJobSlots()
        {
            // Confirms that engine is available since if Licence is valid this result will be NON-ZERO.
            int max = 0;
            try
            {
                max = TOCRGetJobDBInfo(0);
            }
            catch (Exception e)
            {
                if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, $"({Name}) TOCRGetJobDBInfo Error={e.Message}");
                }
                plugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Error, $"({Name}) Error={e.Message}", null);
            }
            return max;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct TOCRRESULTS
        {
            public TOCRRESULTSHEADER Hdr;
            public TOCRRESULTSITEM[] Item;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct TOCRRESULTSHEADER
        {
            public int StructId;
            public int XPixelsPerInch;
            public int YPixelsPerInch;
            public int NumItems;
            public float MeanConfidence;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct TOCRRESULTSITEM
        {
            public short StructId;
            public short OCRCha;
            public float Confidence;
            public short XPos;
            public short YPos;
            public short XDim;
            public short YDim;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct TOCRRESULTSEX
        {
            public TOCRRESULTSHEADER Hdr;
            public TOCRRESULTSITEMEX[] Item;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct TOCRRESULTSITEMEX
        {
            public short StructId;
            public short OCRCha;
            public float Confidence;
            public short XPos;
            public short YPos;
            public short XDim;
            public short YDim;
            public TOCRRESULTSITEMEXALT[] Alt;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct TOCRRESULTSITEMEXALT
        {
            public short Valid;
            public short OCRCha;
            public float Factor;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct TOCRRESULTSITEMEXHDR
        {
            public short StructId;
            public short OCRCha;
            public float Confidence;
            public short XPos;
            public short YPos;
            public short XDim;
            public short YDim;
        }

        private bool GetResultsEx(int JobNo, ref TOCRRESULTSEX ResultsEx)
        {
            int ResultsSize = 0;
            bool result = false;
            ResultsEx.Hdr.NumItems = 0;
            if (TOCRGetJobResultsEx(JobNo, TOCRGETRESULTS_EXTENDED, ref ResultsSize, IntPtr.Zero) == TOCR_OK && ResultsSize > 0)
            {
                byte[] b = new byte[ResultsSize - 1 + 1];
                int offset;
                GCHandle h1 = GCHandle.Alloc(b, GCHandleType.Pinned);
                IntPtr ptr = System.Runtime.InteropServices.Marshal.UnsafeAddrOfPinnedArrayElement(b, 0);
                if (TOCRGetJobResultsEx(JobNo, TOCRGETRESULTS_EXTENDED, ref ResultsSize, ptr) == TOCR_OK)
                {
                    // Copy back
                    ResultsEx.Hdr = (TOCRRESULTSHEADER)System.Runtime.InteropServices.Marshal.PtrToStructure(h1.AddrOfPinnedObject(), typeof(TOCRRESULTSHEADER));
                    if (ResultsEx.Hdr.NumItems > 0)
                    {
                        ResultsEx.Item = new TOCRRESULTSITEMEX[ResultsEx.Hdr.NumItems];
                        ///
                        /// Copy across each item (can't use marshal copy as structures are different sizes)
                        /// 
                        offset = System.Runtime.InteropServices.Marshal.SizeOf(typeof(TOCRRESULTSHEADER));
                        for (int Index = 0; Index <= ResultsEx.Hdr.NumItems - 1; Index++)
                        {
                            ResultsEx.Item[Index].Alt = new TOCRRESULTSITEMEXALT[5];
                            ptr = System.Runtime.InteropServices.Marshal.UnsafeAddrOfPinnedArrayElement(b, offset);
                            TOCRRESULTSITEMEXHDR Hdr = (TOCRRESULTSITEMEXHDR)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(TOCRRESULTSITEMEXHDR));
                            ResultsEx.Item[Index].StructId = Hdr.StructId;
                            ResultsEx.Item[Index].OCRCha = Hdr.OCRCha;
                            ResultsEx.Item[Index].Confidence = Hdr.Confidence;
                            ResultsEx.Item[Index].XPos = Hdr.XPos;
                            ResultsEx.Item[Index].YPos = Hdr.YPos;
                            ResultsEx.Item[Index].XDim = Hdr.XDim;
                            ResultsEx.Item[Index].YDim = Hdr.YDim;
                            offset += System.Runtime.InteropServices.Marshal.SizeOf(typeof(TOCRRESULTSITEMEXHDR));
                            for (int Alt = 0; Alt < 5; Alt++)
                            {
                                ptr = System.Runtime.InteropServices.Marshal.UnsafeAddrOfPinnedArrayElement(b, offset);
                                ResultsEx.Item[Index].Alt[Alt] = (TOCRRESULTSITEMEXALT)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(TOCRRESULTSITEMEXALT));
                                offset += System.Runtime.InteropServices.Marshal.SizeOf(typeof(TOCRRESULTSITEMEXALT));
                            }
                        }
                    }
                    result = true;
                    if (ResultsEx.Hdr.StructId == 0)
                    {
                        if (ResultsEx.Hdr.NumItems > 0 && ResultsEx.Item[0].StructId != 0)
                        {
                            ResultsEx.Hdr.NumItems = 0;
                            result = false;
                        }
                    }
                    else
                    {
                        ResultsEx.Hdr.NumItems = 0;
                        result = false;
                    }
                }
                h1.Free();
            }
            return result;
        }

        private class InternalRectangle
        {
            internal int Left, Top, Right, Bottom;
            internal static InternalRectangle Empty => new InternalRectangle(0, 0, 0, 0);
            internal int Width => Right - Left;
            internal int Height => Bottom - Top;

            internal InternalRectangle(int left, int top, int width, int height)
            {
                Left = left;
                Top = top;
                Right = left + width;
                Bottom = top + height;
            }

            internal void ExtendToInclude(int left, int top, int width, int height)
            {
                int newRight = left + width;
                int newBottom = top + height;
                if (left < Left) Left = left;
                if (top < Top) Top = top;
                if (newRight > Right) Right = newRight;
                if (newBottom > Bottom) Bottom = newBottom;
            }

            internal Rectangle ToRectangle()
            {
                return Rectangle.FromLTRB(Left, Top, Right, Bottom);
            }

            internal Rectangle ToRectangle(Point offsetLocation)
            {
                if (!offsetLocation.IsEmpty)
                {
                    return Rectangle.FromLTRB(Left + offsetLocation.X, Top + offsetLocation.Y, Right + offsetLocation.X, Bottom + offsetLocation.Y);
                }
                return Rectangle.FromLTRB(Left, Top, Right, Bottom);
            }
        }

        public Plugin.OCRRecognition.OCREngineExitCode GetOCRFromFile(object sender, Plugin.OCRRecognition.OCRProcessEventArgs evArgs)
        {
            if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
            {
                plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, $"GetOCRFromFile({evArgs.FileName})");
            }

            int jobNo = OCRJobNumber;
            if (jobNo < TOCR_OK)
            {
                if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, $"({Name}) Error=OCRJobNotAvailable");
                }
                return Plugin.OCRRecognition.OCREngineExitCode.OCRJobNotAvailable;
            }

            const byte orientationNoneSet = 255;
            byte orientationRequest = 0;    // auto
            if (evArgs.Zone.Location != Point.Empty)
            {
                orientationRequest = orientationNoneSet;
                evArgs.AttemptSecondPass = false;
            }
            float degreesRotationRequired = 0f;

            Plugin.OCRRecognition.OCREngineExitCode exitCode = PerformOCROnFile(jobNo, orientationRequest, evArgs);

            System.Drawing.RotateFlipType savedAutoRotation = evArgs.RequiredAutoRotation;

            if (exitCode == Plugin.OCRRecognition.OCREngineExitCode.OK && evArgs.AttemptSecondPass && orientationRequest == TOCRJOBORIENT_AUTO && degreesRotationRequired == 0 && evArgs.TokenList != null && evArgs.TokenList.Count > 0)
            {
                byte[] attempts = new byte[] { TOCRJOBORIENT_270, TOCRJOBORIENT_180, TOCRJOBORIENT_90 }; // gibberish is good identifier so just try each orientation
                if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    foreach (IToken tk in evArgs.TokenList) { plugInMain.ScanToPDFInstance.WriteLine(tk.Text); }
                }
                Plugin.OCRRecognition.Gibberish.GibberishAnalysis ga = new Plugin.OCRRecognition.Gibberish.GibberishAnalysis(plugInMain, evArgs.TokenList);
                if (ga.IsGiberrish)
                {
                    List<IOCRToken> firstPassTokens = new List<IOCRToken>(evArgs.TokenList);
                    bool attemptAccepted = false;
                    foreach (byte attempt in attempts)
                    {
                        if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                        {
                            plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, "Pass is found to be gibberish");
                        }
                        evArgs.TokenList.Clear();         // returned otherwise
                        orientationRequest = attempt;
                        if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                        {
                            plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, $"trying new attempt with orientationRequest={orientationRequest}");
                        }
                        exitCode = PerformOCROnFile(jobNo, orientationRequest, evArgs);
                        if (exitCode == Plugin.OCRRecognition.OCREngineExitCode.OK)
                        {
                            if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                            {
                                foreach (IToken tk in evArgs.TokenList) { plugInMain.ScanToPDFInstance.WriteLine(tk.Text); }
                            }
                            Plugin.OCRRecognition.Gibberish.GibberishAnalysis gb = new Plugin.OCRRecognition.Gibberish.GibberishAnalysis(plugInMain, evArgs.TokenList);
                            if (!gb.IsGiberrish)
                            {
                                attemptAccepted = true;
                                break; // success - all the rest went pear shaped
                            }
                            else
                            {
                                evArgs.RequiredAutoRotation = savedAutoRotation; // restore default
                            }
                        }
                    }
                    if (!attemptAccepted) // none reads better: the first pass stands
                    {
                        evArgs.TokenList.Clear();
                        evArgs.TokenList.AddRange(firstPassTokens);
                        evArgs.RequiredAutoRotation = savedAutoRotation;
                        exitCode = Plugin.OCRRecognition.OCREngineExitCode.OK;
                    }
                }
            }

            return exitCode;
        }

        private Plugin.OCRRecognition.OCREngineExitCode PerformOCROnFile(int mJobNo, byte orientationRequest, Plugin.OCRRecognition.OCRProcessEventArgs evArgs)
        {
            Plugin.OCRRecognition.OCREngineExitCode exitCode = Plugin.OCRRecognition.OCREngineExitCode.OK;
            bool usingZone = !evArgs.Zone.Location.IsEmpty;
            float degreesRotationRequired = 0f;
            int jobStatus = TOCRJOBSTATUS_BUSY;
            TOCRJOBINFO jobInfo = new TOCRJOBINFO()
            {
                JobType = TOCRJOBTYPE_TIFFFILE,
                InputFile = evArgs.FileName,
                PageNo = 0,
            };

            int Options = 1;
            if (evArgs.IsFlagSet(Plugin.OCRRecognition.OCRRecognitionFlag.FavourSpeedOverAccuracy) | usingZone) Options += 96; // Signal that speed or single section OCR is main aim
            if (evArgs.IsFlagSet(Plugin.OCRRecognition.OCRRecognitionFlag.FavourOCRB)) Options += 8;
            jobInfo.ProcessOptions.StructId = Options;
            jobInfo.ProcessOptions.InvertWholePage = (byte)(evArgs.IsFlagSet(Plugin.OCRRecognition.OCRRecognitionFlag.InvertWholeImage) ? 1 : 0);
            jobInfo.ProcessOptions.Orientation = orientationRequest;
            jobInfo.ProcessOptions.NoiseRemoveOff = 0;
            jobInfo.ProcessOptions.LineRemoveOff = (byte)(evArgs.IsFlagSet(Plugin.OCRRecognition.OCRRecognitionFlag.PreventLineRemoval) ? 1 : 0);
            jobInfo.ProcessOptions.DeshadeOff = 0;
            jobInfo.ProcessOptions.InvertOff = 0;
            jobInfo.ProcessOptions.SectioningOn = (byte)(evArgs.IsFlagSet(Plugin.OCRRecognition.OCRRecognitionFlag.Sectioning) ? 1 : 0);
            jobInfo.ProcessOptions.MergeBreakOff = 0;
            jobInfo.ProcessOptions.LineRejectOff = 0;
            jobInfo.ProcessOptions.CharacterRejectOff = 0;

            if (!String.IsNullOrEmpty(evArgs.RestrictionCharSet))
            {
                System.Int16[] charSet = new System.Int16[256];
                for (int i = 0; i < 256; i++)
                {
                    System.Int16 j = 1;
                    Byte c = (Byte)i;
                    string checkChar = System.Text.Encoding.ASCII.GetString(new Byte[] { c });
                    if (evArgs.RestrictionCharSet.Contains(checkChar))
                    {
                        j = 0;
                    }
                    charSet[i] = j;
                }
                jobInfo.ProcessOptions.DisableCharacter = charSet;
            }

            DateTime startTime = DateTime.Now;
            Int32 status = TOCRDoJob(mJobNo, ref jobInfo);
            if (status != TOCR_OK)
            {
                if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, $"({Name}) TOCRDoJob Error={status} ");
                }
                return (Plugin.OCRRecognition.OCREngineExitCode)status;
            }

            int autoOrientation = 0;
            while (status == TOCR_OK && jobStatus == TOCRJOBSTATUS_BUSY && !(evArgs.JobIsCancelled != null && evArgs.JobIsCancelled(mJobNo)))
            {
                float progress = 0f;
                status = TOCRGetJobStatusEx(mJobNo, ref jobStatus, ref progress, ref autoOrientation);

                if (jobStatus == TOCRJOBSTATUS_BUSY)
                {
                    if (evArgs.SecondsTimeout != System.Threading.Timeout.Infinite)
                    {
                        const long TOCR_ONESECOND = 1000;
                        long timeout = evArgs.SecondsTimeout * TOCR_ONESECOND;
                        if ((int)((TimeSpan)(DateTime.Now - startTime)).TotalMilliseconds > timeout)
                        {
                            exitCode = Plugin.OCRRecognition.OCREngineExitCode.OCRTimeOut;
                            break;
                        }
                    }

                    System.Threading.Thread.Sleep(1);
                }
            }

            if (exitCode == Plugin.OCRRecognition.OCREngineExitCode.OK && status == TOCR_OK)
            {
                if (jobStatus == TOCRJOBSTATUS_ERROR)
                {
                    StringBuilder Msg = new StringBuilder(TOCRJOBMSGLENGTH);
                    status = TOCRGetJobStatusMsg(mJobNo, Msg);
                    if (status == TOCR_OK && Msg.Length > 0)
                    {
                        evArgs.ErrorMsg = Msg.ToString();
                        if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceError)
                        {
                            plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, $"({Name}) TOCRGetJobStatusMsg Error apiStatus={status} jobStatus={jobStatus} {evArgs.ErrorMsg}");
                        }
                    }
                    exitCode = Plugin.OCRRecognition.OCREngineExitCode.OCRFailure;
                }
                else if (jobStatus == TOCRJOBSTATUS_DONE)
                {
                    TOCRRESULTSEX Results = new TOCRRESULTSEX();
                    if (GetResultsEx(mJobNo, ref Results))
                    {
                        if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                        {
                            plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, $"({Name}) Items found={Results.Hdr.NumItems}");
                        }
                        byte orientationDetermined = orientationRequest == TOCRJOBORIENT_AUTO ? (byte)autoOrientation : orientationRequest;
                        switch (orientationDetermined)
                        {
                            case TOCRJOBORIENT_AUTO:
                                {
                                    degreesRotationRequired = 0;
                                    evArgs.RequiredAutoRotation = System.Drawing.RotateFlipType.RotateNoneFlipNone;
                                    break;
                                }

                            case TOCRJOBORIENT_OFF:
                                {
                                    degreesRotationRequired = 0;
                                    evArgs.RequiredAutoRotation = System.Drawing.RotateFlipType.RotateNoneFlipNone;
                                    break;
                                }

                            case TOCRJOBORIENT_90:
                                {
                                    degreesRotationRequired = 90;
                                    evArgs.RequiredAutoRotation = System.Drawing.RotateFlipType.Rotate90FlipNone;
                                    break;
                                }

                            case TOCRJOBORIENT_180:
                                {
                                    degreesRotationRequired = 180;
                                    evArgs.RequiredAutoRotation = System.Drawing.RotateFlipType.Rotate180FlipNone;
                                    break;
                                }

                            case TOCRJOBORIENT_270:
                                {
                                    degreesRotationRequired = 270;
                                    evArgs.RequiredAutoRotation = System.Drawing.RotateFlipType.Rotate270FlipNone;
                                    break;
                                }
                        }

                        if (Results.Hdr.NumItems > 0)
                        {
                            evArgs.PageResolution = new SizeF(evArgs.Page.XResolution, evArgs.Page.YResolution);

                            // Expunge bad characters and give us instead character blocks
                            bool bOk = true;
                            var numItems = 0;
                            string strText = string.Empty;
                            InternalRectangle BoundingRect = InternalRectangle.Empty;
                            InternalRectangle previousBoundingRect = InternalRectangle.Empty;
                            bool requiresNewlineToken = false;
                            string substringJustMarkedByMultiByteMarker = null;
                            int removedTokensPreceedingThisToken = -1;
                            double previousHeight = 0;
                            for (int Index = 0; Index < Results.Hdr.NumItems; Index++)
                            {
                                // Some special characters are to tell us things - don't include them but instead as anchor for NEXT character
                                TOCRRESULTSITEMEX resultItemEx = Results.Item[Index];
                                if (bOk)
                                {
                                    if (strText != string.Empty) // save last single token word
                                    {
                                        previousHeight = BoundingRect.Height;
                                        evArgs.TokenList.Add(new Plugin.OCRRecognition.OCRToken(strText, evArgs.ConvertCoordinatesHandler(BoundingRect.ToRectangle(evArgs.Zone.Location), evArgs.PageResolution.Width, evArgs.PageResolution.Height), degreesRotationRequired, usingZone, substringJustMarkedByMultiByteMarker, removedTokensPreceedingThisToken, previousHeight));
                                        strText = string.Empty;
                                    }
                                    if (requiresNewlineToken)
                                    {
                                        evArgs.TokenList.Add(new Plugin.OCRRecognition.OCRToken("\n", evArgs.ConvertCoordinatesHandler(previousBoundingRect.ToRectangle(evArgs.Zone.Location), evArgs.PageResolution.Width, evArgs.PageResolution.Height)));
                                        requiresNewlineToken = false;
                                    }
                                    substringJustMarkedByMultiByteMarker = null;
                                    BoundingRect = new InternalRectangle(resultItemEx.XPos, resultItemEx.YPos, resultItemEx.XDim, resultItemEx.YDim);
                                    numItems += 1;
                                }
                                short thisChar = resultItemEx.OCRCha;
                                if (thisChar == '\r' && Index - 1 >= 0) // finish this token since the newline is NOT 'thisChar' just a marker
                                {
                                    // need to store newline token
                                    TOCRRESULTSITEMEX priorResultItemEx = Results.Item[Index - 1];
                                    previousBoundingRect = new InternalRectangle(priorResultItemEx.XPos, priorResultItemEx.YPos, priorResultItemEx.XDim, priorResultItemEx.YDim);
                                    requiresNewlineToken = true;
                                }

                                bOk = requiresNewlineToken || (thisChar == ' ' && !evArgs.IsFlagSet(Plugin.OCRRecognition.OCRRecognitionFlag.OptimiseTextExtraction));
                                if (!bOk)
                                {
                                    strText += new string(Convert.ToChar(thisChar), 1);
                                    BoundingRect.ExtendToInclude(resultItemEx.XPos, resultItemEx.YPos, resultItemEx.XDim, resultItemEx.YDim);
                                }
                            }
                            if (strText != string.Empty) // save final single token word
                            {
                                previousHeight = BoundingRect.Height;
                                evArgs.TokenList.Add(new Plugin.OCRRecognition.OCRToken(strText, evArgs.ConvertCoordinatesHandler(BoundingRect.ToRectangle(evArgs.Zone.Location), evArgs.PageResolution.Width, evArgs.PageResolution.Height), degreesRotationRequired, usingZone, substringJustMarkedByMultiByteMarker, removedTokensPreceedingThisToken, previousHeight));
                                strText = string.Empty;
                            }
                        }
                    }
                    else
                    {
                        if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceError)
                        {
                            plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, $"({Name}) GetResultsEx failed");
                        }
                    }
                }
            }
            return exitCode;
        }

        #region TOCR DLL Interfaces
        // 	This is the DLL which provides all the TOCR OCR functionality within a multi-threaded
        //	environment. All calls must be made by a supplied station number. The first call is
        //	normally TOCRInitialise() to obtain a station. The module will then run on that station
        //	without conflict.

        private const string dll = "TOCRRdll";
        private const short TOCR_OK = 0;
        private const int TOCRUNALLOCATEDJOBSLOT = -1;
        private const short TOCRJOBMSGLENGTH = 512;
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
        private const int TOCRSHUTDOWNALL = -1;
        private const int TOCRJOBSTATUS_ERROR = -1;
        private const int TOCRJOBSTATUS_BUSY = 0;
        private const int TOCRJOBSTATUS_DONE = 1;
        private const int TOCRJOBSTATUS_IDLE = 2;
        private const int TOCRJOBTYPE_TIFFFILE = 0;
        private const byte TOCRJOBORIENT_AUTO = 0;
        private const byte TOCRJOBORIENT_OFF = 255;
        private const byte TOCRJOBORIENT_90 = 1;
        private const byte TOCRJOBORIENT_180 = 2;
        private const byte TOCRJOBORIENT_270 = 3;
        private const int TOCRJOBSLOT_FREE = 0;
        private const int TOCRJOBSLOT_OWNEDBYYOU = 1;
        private const int TOCRJOBSLOT_BLOCKEDBYYOU = 2;
        private const int TOCRJOBSLOT_OWNEDBYOTHER = -1;
        private const int TOCRJOBSLOT_BLOCKEDBYOTHER = -2;
        private const int TOCRWAIT_OK = 0;
        private const int TOCRWAIT_SERVICEABORT = 1;
        private const int TOCRWAIT_CONNECTIONBROKEN = 2;
        private const int TOCRWAIT_FAILED = -1;
        private const int TOCRWAIT_NOJOBSFOUND = -2;
        private const int TOCRGETRESULTS_NORMAL = 0;
        private const int TOCRGETRESULTS_EXTENDED = 1;
        private const int TOCRGETRESULTS_NORESULTS = TOCRJOBSTATUS_ERROR;
        private const int TOCRCONVERTFORMAT_TIFFFILE = 0;

        #region Error codes
        public const int TOCRERR_ILLEGALJOBNO = 1;                       //  1 => Job Number Illegal (internal failure -contact TOCR )
        public const int TOCRERR_FAILLOCKDB = 2;                         //  2 => Failed Lock Job DB (internal failure -contact TOCR )
        public const int TOCRERR_NOFREEJOBSLOTS = 3;                     //  3 => No free Job Slots (install TOCR in another directory or increase license -contact TOCR for more info )
        public const int TOCRERR_FAILSTARTSERVICE = 4;                   //  4 => Failure connecting Service, please restart Windows and try again or reinstall TOCR ( check 'cmosjob.cfg' and 'local' directories, disable audio subsystem to allow more TOCR applications)
        public const int TOCRERR_FAILINITSERVICE = 5;                    //  5 => Falure Initialising Service (internal failure -contact TOCR )
        public const int TOCRERR_JOBSLOTNOTINIT = 6;                     //  6 => Jobslot not initialsed (internal failure -contact TOCR )
        public const int TOCRERR_JOBSLOTINUSE = 7;                       //  7 => Jobslot already in use (internal failure -contact TOCR )
        public const int TOCRERR_SERVICEABORT = 8;                       //  8 => Service Aborted (internal failure -contact TOCR )
        public const int TOCRERR_CONNECTIONBROKEN = 9;                   //  9 => Connection Broken (internal failure -contact TOCR )
        public const int TOCRERR_INVALIDSTRUCTID = 10;                   // 10 => Invalid Structuid for Results (internal failure -contact TOCR )
        public const int TOCRERR_FAILGETVERSION = 11;                    // 11 => Failed Get Version Info (internal failure -contact TOCR )
        public const int TOCRERR_FAILLICENCEINF = 12;                    // 12 => Failed Get Licence Info (contact TOCR )
        public const int TOCRERR_LICENCEEXCEEDED = 13;                   // 13 => Licence Exceeded (update licence or buy new licence from TOCR )
        public const int TOCRERR_JOBSLOTNOTYOURS = 16;                   // 16 => Job Slot Not Yours (internal failure -contact TOCR )
        public const int TOCRERR_FAILGETJOBSTATUS1 = 20;                 // 20 => Failed Get Job Status (internal failure -contact TOCR )
        public const int TOCRERR_FAILGETJOBSTATUS2 = 21;                 // 21 => Failed Get Job Status (internal failure -contact TOCR )
        public const int TOCRERR_FAILGETJOBSTATUS3 = 22;                 // 22 => Failed Get Job Status (internal failure -contact TOCR )
        public const int TOCRERR_FAILCONVERT = 23;                       // 23 => Failed Convert (internal failure -contact TOCR )
        public const int TOCRERR_FAILSETCONFIG = 24;                     // 24 => Failed Set Config (internal failure -contact TOCR )
        public const int TOCRERR_FAILGETCONFIG = 25;                     // 25 => Failed Get Config (internal failure -contact TOCR )
        public const int TOCRERR_FAILDOJOB1 = 30;                        // 30 => Failed Do Job (internal failure -contact TOCR )
        public const int TOCRERR_FAILDOJOB2 = 31;                        // 31 => Failed Do Job (internal failure -contact TOCR )
        public const int TOCRERR_FAILDOJOB3 = 32;                        // 32 => Failed Do Job  (possible licence exceeded for Immediate OCR)
        public const int TOCRERR_FAILDOJOB4 = 33;                        // 33 => Failed Do Job (internal failure -contact TOCR )
        public const int TOCRERR_FAILDOJOB5 = 34;                        // 34 => Failed Do Job (internal failure -contact TOCR )
        public const int TOCRERR_FAILDOJOB6 = 35;                        // 35 => Failed Do Job (internal failure -contact TOCR )
        public const int TOCRERR_FAILDOJOB7 = 36;                        // 36 => Failed Do Job (internal failure -contact TOCR )
        public const int TOCRERR_FAILDOJOB8 = 37;                        // 37 => Failed Do Job (internal failure -contact TOCR )
        public const int TOCRERR_FAILDOJOB9 = 38;                        // 38 => Failed Do Job (internal failure -contact TOCR )
        public const int TOCRERR_FAILDOJOB10 = 39;                       // 39 => Failed Do Job (internal failure -contact TOCR )
        public const int TOCRERR_UNKNOWNJOBTYPE1 = 40;                   // 40 => Failed Do Job, unknown jobtype (internal failure -contact TOCR )
        public const int TOCRERR_JOBNOTSTARTED1 = 41;                    // 41 => Failed Do Job, job not started (internal failure -contact TOCR )
        public const int TOCRERR_FAILDUPHANDLE = 42;                     // 42 => Failed Do Job, unable to duplicate handle (internal failure -contact TOCR )
        public const int TOCRERR_FAILGETJOBSTATUSMSG1 = 45;              // 45 => Failed Get Job Status message (internal failure -contact TOCR )
        public const int TOCRERR_FAILGETJOBSTATUSMSG2 = 46;              // 46 => Failed Get Job Status message (internal failure -contact TOCR )
        public const int TOCRERR_FAILGETNUMPAGES1 = 50;                  // 50 => Failed Get Tiff File No. Pages (internal failure -contact TOCR )
        public const int TOCRERR_FAILGETNUMPAGES2 = 51;                  // 51 => Failed Get Tiff File No. Pages (internal failure -contact TOCR )
        public const int TOCRERR_FAILGETNUMPAGES3 = 52;                  // 52 => Failed Get Tiff File No. Pages (internal failure -contact TOCR )
        public const int TOCRERR_FAILGETNUMPAGES4 = 53;                  // 53 => Failed Get Tiff File No. Pages (Only Monochrome Tiff Images supported)
        public const int TOCRERR_FAILGETNUMPAGES5 = 54;                  // 54 => Failed Get Tiff File No. Pages (Only Monochrome Tiff Images supported)
        public const int TOCRERR_FAILGETRESULTS1 = 60;                   // 60 => Failed Get Results, failed open file (check file exists, and using full path)
        public const int TOCRERR_FAILGETRESULTS2 = 61;                   // 61 => Failed Get Results, invalid result A1
        public const int TOCRERR_FAILGETRESULTS3 = 62;                   // 62 => Failed Get Results, invalid result A2
        public const int TOCRERR_FAILGETRESULTS4 = 63;                   // 63 => Failed Get Results, invalid result structid
        public const int TOCRERR_FAILALLOCMEM100 = 64;                   // 64 => Fail AllocMemory (internal failure -contact TOCR )
        public const int TOCRERR_FAILALLOCMEM101 = 65;                   // 65 => Fail AllocMemory (internal failure -contact TOCR )
        public const int TOCRERR_FILENOTSPECIFIED = 66;                  // 66 => File Not Specified 
        public const int TOCRERR_INPUTNOTSPECIFIED = 67;                 // 67 => Input Buffer Not Specified 
        public const int TOCRERR_OUTPUTNOTSPECIFIED = 68;                // 68 => Output Buffer Not Specified 
        public const int TOCRERR_FAILROTATEBITMAP = 70;                  // 70 => Failed Rotate Bitmap (internal failure -contact TOCR )
        public const int TOCERR_TWAINPARTIALACQUIRE = 80;                // 80 => Partial data acquire from TWAIN data source (internal failure -contact TOCR )
        public const int TOCERR_TWAINFAILEDACQUIRE = 81;                 // 81 => No image received from TWAIN data source - try again (possible internal failure -contact TOCR )
        public const int TOCERR_TWAINNOIMAGES = 82;                      // 82 => None image received from TWAIN data source (check image is avaliable in TWAIN data source)
        public const int TOCERR_TWAINSELECTDSFAILED = 83;                // 83 => Selected TWAIN data source failed (reinstall TWAIN driver or contact TOCR )
        public const int TOCRERR_INVALIDSERVICESTART = 1000;             // 1000 => Service Start sent with invalid data (internal failure -contact TOCR )
        public const int TOCRERR_FAILSERVICEINIT = 1001;                 // 1001 => Service failed initialse (internal failure -contact TOCR )
        public const int TOCRERR_FAILLICENCE1 = 1002;                    // 1002 => Failed Licence Checks, contact TOCR (internal failure -contact TOCR )
        public const int TOCRERR_FAILSERVICESTART = 1003;                // 1003 => Failed to signal another service is started (internal failure -contact TOCR )
        public const int TOCRERR_UNKNOWNCMD = 1004;                      // 1004 => Service recieved an unknown command (internal failure -contact TOCR )
        public const int TOCRERR_FAILREADCOMMAND = 1005;                 // 1005 => Service found no command, (job-queue abort: shutdown normally)
        public const int TOCRERR_FAILREADOPTIONS = 1006;                 // 1006 => Service failed to read options - bad options (bad options - internal failure -contact TOCR )
        public const int TOCRERR_FAILWRITEJOBSTATUS1 = 1007;             // 1007 => Service failed to write job status (internal failure -contact TOCR )
        public const int TOCRERR_FAILWRITEJOBSTATUS2 = 1008;             // 1008 => Service failed to write job status (internal failure -contact TOCR )
        public const int TOCRERR_FAILWRITETHREADH = 1009;                // 1009 => Service failed - thread handle can't be open (internal failure -contact TOCR )
        public const int TOCRERR_FAILREADJOBINFO1 = 1010;                // 1010 => Service failed to read JobInf - invalid Job no. (internal failure -contact TOCR )
        public const int TOCRERR_FAILREADJOBINFO2 = 1011;                // 1011 => Service failed to read JobInf. (internal failure -contact TOCR )
        public const int TOCRERR_FAILREADJOBINFO3 = 1012;                // 1012 => Service failed to read JobInf. (internal failure -contact TOCR )
        public const int TOCRERR_FAILWRITEPROGRESS = 1013;               // 1013 => Service failed to write Progress (internal failure -contact TOCR )
        public const int TOCRERR_FAILWRITEJOBSTATUSMSG = 1014;           // 1014 => Service failed to write Job Status msg (internal failure -contact TOCR )
        public const int TOCRERR_FAILWRITERESULTSSIZE = 1015;            // 1015 => Service failed to write result size (internal failure -contact TOCR )
        public const int TOCRERR_FAILWRITERESULTS = 1016;                // 1016 => Service failed to write results (internal failure -contact TOCR )
        public const int TOCRERR_FAILWRITEAUTOORIENT = 1017;             // 1017 => Service failed to write Auto Orienation (internal failure -contact TOCR )
        public const int TOCRERR_FAILLICENCE2 = 1018;                    // 1018 => Failed Licence (internal failure -contact TOCR )
        public const int TOCRERR_FAILLICENCE3 = 1019;                    // 1019 => Failed Licence (internal failure -contact TOCR )
        public const int TOCRERR_TOOMANYCOLUMNS = 1020;                  // 1020 => Too many columns found (invalid images or options used -contact TOCR )
        public const int TOCRERR_TOOMANYROWS = 1021;                     // 1021 => Too many rows found (invalid images or options used -contact TOCR )
        public const int TOCRERR_EXCEEDEDMAXZONE = 1022;                 // 1022 => Exceeded maximium number of zones (contact TOCR )
        public const int TOCRERR_NSTACKTOOSMALL = 1023;                  // 1023 => Internal array too small (internal failure -contact TOCR )
        public const int TOCRERR_ALGOERR1 = 1024;                        // 1024 => Algo err  (internal failure -contact TOCR )
        public const int TOCRERR_ALGOERR2 = 1025;                        // 1025 => Algo err  (internal failure -contact TOCR )
        public const int TOCRERR_EXCEEDEDMAXCP = 1026;                   // 1026 => Exceeded maximum component pixels (processing images with characters larger than 192 pixels)
        public const int TOCRERR_CANTFINDPAGE = 1027;                    // 1027 => Cant find page in tiff file (internal failure -contact TOCR )
        public const int TOCRERR_UNSUPPORTEDIMAGETYPE = 1028;            // 1028 => Unsupported image type (internal failure -contact TOCR )
        public const int TOCRERR_IMAGETOOWIDE = 1029;                    // 1029 => Image too wide (reduce width to below 2550 pixels)
        public const int TOCRERR_IMAGETOOLONG = 1030;                    // 1030 => Image too long (reduce height below 2200 pixels)
        public const int TOCRERR_UNKNOWNJOBTYPE2 = 1031;                 // 1031 => Unknown jobtype (internal failure -contact TOCR )
        public const int TOCRERR_TOOWIDETOROT = 1032;                    // 1032 => Image too wide to rotate (reduce width to below 2200 pixels)
        public const int TOCRERR_TOOLONGTOROT = 1033;                    // 1033 => Image too long to rotate (reduce height below 2550 pixels)
        public const int TOCRERR_INVALIDPAGENO = 1034;                   // 1034 => Invalid pageno (internal failure -contact TOCR )
        public const int TOCRERR_FAILREADJOBTYPENUMBYTES = 1035;         // 1035 => Failed read jobtype num bytes (internal failure -contact TOCR )
        public const int TOCRERR_FAILREADFILENAME = 1036;                // 1036 => Failed read filename (internal failure -contact TOCR )
        public const int TOCRERR_FAILSENDNUMPAGES = 1037;                // 1037 => Failed send num pages (internal failure -contact TOCR )
        public const int TOCRERR_FAILOPENCLIP = 1038;                    // 1038 => Failed to open Clipboard (clipboard open by other program - unable to see image)
        public const int TOCRERR_NODIBONCLIP = 1039;                     // 1039 => No DIB on clip (nothing to use in clipboard)
        public const int TOCRERR_FAILREADDIBCLIP = 1040;                 // 1040 => Failed read Dib clip (Unable to read clipboard)
        public const int TOCRERR_FAILLOCKDIBCLIP = 1041;                 // 1041 => Failed Lock DIB clip (Unable to read clipboard)
        public const int TOCRERR_UNKOWNDIBFORMAT = 1042;                 // 1042 => Unknown Dib Format (internal failure -contact TOCR )
        public const int TOCRERR_FAILREADDIB = 1043;                     // 1043 => Failed Read DIB (internal failure -contact TOCR )
        public const int TOCRERR_NOXYPPM = 1044;                         // 1044 => Clipboard image has no resolution info (internal failure -contact TOCR )
        public const int TOCRERR_FAILCREATEDIB = 1045;                   // 1045 => Failed Create DIB (internal failure -contact TOCR )
        public const int TOCRERR_FAILWRITEDIBCLIP = 1046;                // 1046 => Failed write dib clip (internal failure -contact TOCR )
        public const int TOCRERR_FAILALLOCMEMDIB = 1047;                 // 1047 => Failed alloc memory (internal failure -contact TOCR )
        public const int TOCRERR_FAILLOCKMEMDIB = 1048;                  // 1048 => Failed Lock memory (internal failure -contact TOCR )
        public const int TOCRERR_FAILCREATEFILE = 1049;                  // 1049 => Failed to Create Lock File (Possible problem with Anti-Virus software)
        public const int TOCRERR_FAILOPENFILE1 = 1050;                   // 1050 => Failed open file (Installation problem, incorrect permissions? (internal failure -contact TOCR ))
        public const int TOCRERR_FAILOPENFILE2 = 1051;                   // 1051 => Failed open file (Installation problem, incorrect permissions? (internal failure -contact TOCR ))
        public const int TOCRERR_FAILOPENFILE3 = 1052;                   // 1052 => Failed open file (Possible problem with Anti-Virus software)
        public const int TOCRERR_FAILOPENFILE4 = 1053;                   // 1053 => Failed open file (internal failure -contact TOCR )
        public const int TOCRERR_FAILREADFILE1 = 1054;                   // 1054 => Failed read file A1 (file large than 512k? -maximum size is 512k in Trial mode)
        public const int TOCRERR_FAILREADFILE2 = 1055;                   // 1055 => Failed read file A2 (Possible problem with Anti-Virus software)
        public const int TOCRERR_FAILFINDDATA1 = 1056;                   // 1056 => Failed find data (File not TIFF image?)
        public const int TOCRERR_TIFFERROR1 = 1057;                      // 1057 => Failed read tiff (File not TIFF image?)
        public const int TOCRERR_TIFFERROR2 = 1058;                      // 1058 => Failed read tiff (File not TIFF image?)
        public const int TOCRERR_TIFFERROR3 = 1059;                      // 1059 => Failed read tiff (File not TIFF image?)
        public const int TOCRERR_TIFFERROR4 = 1060;                      // 1060 => Failed read tiff
        public const int TOCRERR_FAILREADDIBHANDLE = 1061;               // 1061 => Failed read dib handle
        public const int TOCRERR_PAGETOOBIG = 1062;                      // 1062 => Page too big (page size larger than 512k in Trial mode)
        public const int TOCRERR_FAILSETTHREADPRIORITY = 1063;           // 1063 => Failed to set thread priority (internal failure -contact TOCR )
        public const int TOCRERR_FAILSETSRVERRORMODE = 1064;             // 1064 => Failed to set errormode (internal failure -contact TOCR )
        public const int TOCRERR_FAILREADFILENAME1 = 1070;               // 1070 => Failed read filename (ini file)
        public const int TOCRERR_FAILREADFILENAME2 = 1071;               // 1071 => Failed read filename
        public const int TOCRERR_FAILREADFILENAME3 = 1072;               // 1072 => Failed read filename
        public const int TOCRERR_FAILREADFILENAME4 = 1073;               // 1073 => Failed read filename
        public const int TOCRERR_FAILREADFILENAME5 = 1074;               // 1074 => Failed read filename
        public const int TOCRERR_FAILREADFORMAT1 = 1080;                 // 1080 => Failed read format.dat (Missing or corrupte file - reinstall (internal failure -contact TOCR ))
        public const int TOCRERR_FAILREADFORMAT2 = 1081;                 // 1081 => Failed read format.dat (Missing or corrupte file - reinstall (internal failure -contact TOCR ))
        public const int TOCRERR_FAILALLOCMEM1 = 1101;                   // 1101 => Failed allocate memory (internal failure -contact TOCR )
        public const int TOCRERR_FAILALLOCMEM2 = 1102;                   // 1102 => Failed allocate memory (internal failure -contact TOCR )
        public const int TOCRERR_FAILALLOCMEM3 = 1103;                   // 1103 => Failed allocate memory (internal failure -contact TOCR )
        public const int TOCRERR_FAILALLOCMEM4 = 1104;                   // 1104 => Failed allocate memory (internal failure -contact TOCR )
        public const int TOCRERR_FAILALLOCMEM5 = 1105;                   // 1105 => Failed allocate memory (internal failure -contact TOCR )
        public const int TOCRERR_FAILALLOCMEM6 = 1106;                   // 1106 => Failed allocate memory (internal failure -contact TOCR )
        public const int TOCRERR_FAILALLOCMEM7 = 1107;                   // 1107 => Failed allocate memory (internal failure -contact TOCR )
        public const int TOCRERR_FAILALLOCMEM8 = 1108;                   // 1108 => Failed allocate memory (internal failure -contact TOCR )
        public const int TOCRERR_FAILALLOCMEM9 = 1109;                   // 1109 => Failed allocate memory (internal failure -contact TOCR )
        public const int TOCRERR_FAILALLOCMEM10 = 1110;                  // 1110 => Failed allocate memory (internal failure -contact TOCR )
        public const int TOCRERR_FAILWRITEMMFH = 1150;                   // 1150 => Failed write MMFH (internal failure -contact TOCR )
        public const int TOCRERR_FAILREADACK = 1151;                     // 1151 => Failed read ack 
        public const int TOCRERR_FAILFILEMAP = 1152;                     // 1152 => Failed to Map file
        public const int TOCRERR_FAILFILEVIEW = 1153;                    // 1153 => Failed to View file
        public const int TOCRERR_BUFFEROVERFLOW1 = 2001;                 // 2001 => Internal buffer overflow (internal failure -contact TOCR )
        public const int TOCRERR_MAPOVERFLOW = 2002;                     // 2002 => Character Map overflow (rejoin box)
        public const int TOCRERR_REBREAKNEXTCALL = 2003;                 // 2003 => Need rebreak call in -ve (internal failure -contact TOCR )
        public const int TOCRERR_REBREAKNEXTDATA = 2004;                 // 2004 => Need rebreak call in -ve (internal failure -contact TOCR )
        public const int TOCRERR_REBREAKEXACTCALL = 2005;                // 2005 => Need rebreak call exact (internal failure -contact TOCR )
        public const int TOCRERR_MAXZCANOVERFLOW1 = 2006;                // 2006 => Max MAXZCAN reached (internal failure -contact TOCR )
        public const int TOCRERR_MAXZCANOVERFLOW2 = 2007;                // 2007 => Max MAXZCAN reached (internal failure -contact TOCR )
        public const int TOCRERR_BUFFEROVERFLOW2 = 2008;                 // 2008 => Internal buffer overflow (internal failure -contact TOCR )
        public const int TOCRERR_NUMKCOVERFLOW = 2009;                   // 2009 => Max NUMKC reached (internal failure -contact TOCR )
        public const int TOCRERR_BUFFEROVERFLOW3 = 2010;                 // 2010 => Internal buffer overflow (internal failure -contact TOCR )
        public const int TOCRERR_BUFFEROVERFLOW4 = 2011;                 // 2011 => Internal buffer overflow (internal failure -contact TOCR )
        public const int TOCRERR_SEEDERROR = 2012;                       // 2012 => Unknown seed encounted (internal failure -contact TOCR )
        public const int TOCRERR_FCZYREF = 2020;                         // 2020 => Zero fcYRef found (internal failure -contact TOCR )
        public const int TOCRERR_MAXTEXTLINES1 = 2021;                   // 2021 => Max textlines reached (internal failure -contact TOCR )
        public const int TOCRERR_LINEINDEX = 2022;                       // 2022 => Line index invalid (internal failure -contact TOCR )
        public const int TOCRERR_MAXFCZSONLINE = 2023;                   // 2023 => Max fczs on line reached (internal failure -contact TOCR )
        public const int TOCRERR_MEMALLOC1 = 2024;                       // 2024 => No mem (internal failure -contact TOCR )
        public const int TOCRERR_MERGEBREAK = 2025;                      // 2025 => Don't know where to break (internal failure -contact TOCR )
        public const int TOCRERR_DKERNPRANGE1 = 2030;                    // 2030 => dKernP out of range (internal failure -contact TOCR )
        public const int TOCRERR_DKERNPRANGE2 = 2031;                    // 2031 => dKernP out of range (internal failure -contact TOCR )
        public const int TOCRERR_BUFFEROVERFLOW5 = 2032;                 // 2032 => Internal buffer overflow (internal failure -contact TOCR )
        public const int TOCRERR_BUFFEROVERFLOW6 = 2033;                 // 2033 => Internal buffer overflow (internal failure -contact TOCR )
        public const int TOCRERR_FILEOPEN1 = 2040;                       // 2040 => File open failed (ini file)
        public const int TOCRERR_FILEOPEN2 = 2041;                       // 2041 => File open failed (ini file)
        public const int TOCRERR_FILEOPEN3 = 2042;                       // 2042 => File open failed (ini file)
        public const int TOCRERR_FILEREAD1 = 2043;                       // 2043 => File read failed (ini file)
        public const int TOCRERR_FILEREAD2 = 2044;                       // 2044 => File read failed (ini file)
        public const int TOCRERR_SPWIDZERO = 2045;                       // 2045 => SpWid = 0 (internal failure -contact TOCR )
        public const int TOCRERR_FAILALLOCMEMLEX1 = 2046;                // 2046 => Failed alloc mem cset1 (internal failure -contact TOCR )
        public const int TOCRERR_FAILALLOCMEMLEX2 = 2047;                // 2047 => Failed alloc mem cset2 (internal failure -contact TOCR )
        public const int TOCRERR_BADOBWIDTH = 2050;                      // 2050 => Bad obwidth calc (internal failure -contact TOCR )
        public const int TOCRERR_BADROTATION = 2051;                     // 2051 => Bad Rotation calc (internal failure -contact TOCR )
        public const int TOCRERR_REJHIDMEMALLOC = 2055;                  // 2055 => Rejhid failed mem alloc (internal failure -contact TOCR )
        public const int TOCRERR_UIDA = 2070;                            // 2070 => uid A bad (internal failure -contact TOCR )
        public const int TOCRERR_UIDB = 2071;                            // 2071 => uid B bad (internal failure -contact TOCR )
        public const int TOCRERR_ZEROUID = 2072;                         // 2072 => uid A bad cell uid (internal failure -contact TOCR )
        public const int TOCRERR_CERTAINTYDBNOTINIT = 2073;              // 2073 => Certaintyb not init (internal failure -contact TOCR )
        public const int TOCRERR_MEMALLOCINDEX = 2074;                   // 2074 => Memalloc index fail (internal failure -contact TOCR )
        public const int TOCRERR_CERTAINTYDB_INIT = 2075;                // 2075 => Initialise fail (internal failure -contact TOCR )
        public const int TOCRERR_CERTAINTYDB_DELETE = 2076;              // 2076 => Delete fail (internal failure -contact TOCR )
        public const int TOCRERR_CERTAINTYDB_INSERT1 = 2077;             // 2077 => internal failure -contact TOCR 
        public const int TOCRERR_CERTAINTYDB_INSERT2 = 2078;             // 2078 => internal failure -contact TOCR 
        public const int TOCRERR_OPENXORNEAREST = 2079;                  // 2079 => Open XorNearest fail (internal failure -contact TOCR )
        public const int TOCRERR_XORNEAREST = 2079;                      // 2079 => XorNearest fail (internal failure -contact TOCR )
        public const int TOCRERR_OPENSETTINGS = 2080;                    // 2080 => Settings open fail (internal failure -contact TOCR )
        public const int TOCRERR_READSETTINGS1 = 2081;                   // 2081 => settings read fail
        public const int TOCRERR_READSETTINGS2 = 2082;                   // 2082 => setting read fail
        public const int TOCRERR_BADSETTINGS = 2083;                     // 2083 => Bad checksum (internal failure -contact TOCR )
        public const int TOCRERR_WRITESETTINGS = 2084;                   // 2084 => Couldn't write (internal failure -contact TOCR )
        public const int TOCRERR_MAXSCOREDIFF = 2085;                    // 2085 => Cant cope with the score (internal failure -contact TOCR )
        public const int TOCRERR_YDIMREFZERO1 = 2090;                    // 2090 => ydimref=0 (internal failure -contact TOCR )
        public const int TOCRERR_YDIMREFZERO2 = 2091;                    // 2091 => ydimref=0 (internal failure -contact TOCR )
        public const int TOCRERR_YDIMREFZERO3 = 2092;                    // 2092 => ydimref=0 (internal failure -contact TOCR )
        public const int TOCRERR_ASMFILEOPEN = 2093;                     // 2093 => Couldn't open asm file (Missing file or permission problems - check directory settings)
        public const int TOCRERR_ASMFILEREAD = 2094;                     // 2094 => Asm file coruppt? (internal failure -contact TOCR )
        public const int TOCRERR_MEMALLOCASM = 2095;                     // 2095 => Alloc err (internal failure -contact TOCR )
        public const int TOCRERR_MEMREALLOCASM = 2096;                   // 2096 => original panic! (internal failure -contact TOCR )
        public const int TOCRERR_SDBFILEOPEN = 2097;                     // 2097 => Couldn't open sdb file (Missing file or permission problems - check directory settings)
        public const int TOCRERR_SDBFILEREAD = 2098;                     // 2098 => Sdb file coruppt? (internal failure -contact TOCR )
        public const int TOCRERR_SDBFILEBAD1 = 2099;                     // 2099 => Sdb file corupt? (internal failure -contact TOCR )
        public const int TOCRERR_SDBFILEBAD2 = 2100;                     // 2100 => Sdb file corupt? (internal failure -contact TOCR )
        public const int TOCRERR_MEMALLOCSDB = 2101;                     // 2101 => Memalloc SDB failed (internal failure -contact TOCR )
        public const int TOCRERR_DEVEL1 = 2102;                          // 2102 => Development error #1 (internal failure -contact TOCR )
        public const int TOCRERR_DEVEL2 = 2103;                          // 2103 => Development error #2 (internal failure -contact TOCR )
        public const int TOCRERR_DEVEL3 = 2104;                          // 2104 => Development error #3 (internal failure -contact TOCR )
        public const int TOCRERR_DEVEL4 = 2105;                          // 2105 => Development error #4 (internal failure -contact TOCR )
        public const int TOCRERR_DEVEL5 = 2106;                          // 2106 => Development error #5 (internal failure -contact TOCR )
        public const int TOCRERR_DEVEL6 = 2107;                          // 2107 => Development error #6 (internal failure -contact TOCR )
        public const int TOCRERR_DEVEL7 = 2108;                          // 2108 => Development error #7 (internal failure -contact TOCR )
        public const int TOCRERR_DEVEL8 = 2109;                          // 2109 => Development error #8 (internal failure -contact TOCR )
        public const int TOCRERR_DEVEL9 = 2110;                          // 2110 => Development error #9 (internal failure -contact TOCR )
        public const int TOCRERR_DEVEL10 = 2111;                         // 2111 => Development error #10 (internal failure -contact TOCR )
        public const int TOCRERR_DEVEL11 = 2112;                         // 2112 => Development error #11 (internal failure -contact TOCR )
        public const int TOCRERR_DEVEL12 = 2113;                         // 2113 => Development error #12 (internal failure -contact TOCR )
        public const int TOCRERR_DEVEL13 = 2114;                         // 2114 => Development error #13 (internal failure -contact TOCR )
        public const int TOCRERR_FILEOPEN4 = 2115;                       // 2115 => Couldn't open cset or sdb file (Missing file or permission problems - check directory settings)
        public const int TOCRERR_FILEOPEN5 = 2116;                       // 2116 => Couldn't open cset file (Missing file or permission problems - check directory settings)
        public const int TOCRERR_FILEOPEN6 = 2117;                       // 2117 => Couldn't open .sdb file (Missing file or permission problems - check directory settings)
        public const int TOCRERR_FILEREAD3 = 2118;                       // 2118 => Couldn't read header (internal failure -contact TOCR )
        public const int TOCRERR_FILEREAD4 = 2119;                       // 2119 => Couldn't read .SDB file header (internal failure -contact TOCR )
        public const int TOCRERR_ZOOMGTOOBIG = 2120;                     // 2120 => Zoomg too big (internal failure -contact TOCR )
        public const int TOCRERR_ZOOMGOUTOFRANGE = 2121;                 // 2121 => Zoomg out of range (internal failure -contact TOCR )
        public const int TOCRERR_MEMALLOCRESULTS = 2130;                 // 2130 => Failed alloc mem results (internal failure -contact TOCR )
        public const int TOCRERR_MEMALLOCHEAP = 2140;                    // 2140 => Couldnt create heap (internal failure -contact TOCR )
        public const int TOCRERR_HEAPNOTINITIALISED = 2141;              // 2141 => Heap not initialised (internal failure -contact TOCR )
        public const int TOCRERR_MEMLIMITHEAP = 2142;                    // 2142 => Memory limit reached (internal failure -contact TOCR )
        public const int TOCRERR_MEMREALLOCHEAP = 2143;                  // 2143 => Realloc mem fail (internal failure -contact TOCR )
        public const int TOCRERR_MEMALLOCFCZBM = 2144;                   // 2144 => Failed alloc mem (internal failure -contact TOCR )
        public const int TOCRERR_FCZBMOVERLAP = 2145;                    // 2145 => Fczbms overlap (internal failure -contact TOCR )
        public const int TOCRERR_FCZBMLOCATION = 2146;                   // 2146 => Fczbm location error (internal failure -contact TOCR )
        public const int TOCRERR_MEMREALLOCFCZBM = 2147;                 // 2147 => Failed realloc fczbm (internal failure -contact TOCR )
        public const int TOCRERR_MEMALLOCFCHBM = 2148;                   // 2148 => Failed alloc mem (internal failure -contact TOCR )
        public const int TOCRERR_MEMREALLOCFCHBM = 2149;                 // 2149 => Failed realloc fchbm (internal failure -contact TOCR )

        #endregion

        [DllImport(dll, ExactSpelling = true)]
        public static extern int TOCRInitialise(ref int JobNo, ref ulong RegNo);
        // Get an Job number. RegNo reads/writes a licence key.

        [DllImport(dll, ExactSpelling = true)]
        public static extern int TOCRShutdown(int JobNo);
        // Shut off specified station.
        // Shutdown all (JobNo = TOCRSHUTDOWNALL) if all stations are to be shutdown.

        [DllImport(dll, ExactSpelling = true)]
        public static extern int TOCRSetErrorMode(int JobNo, int ErrorMode);

        [DllImport(dll, ExactSpelling = true)]
        public static extern int TOCRSetConfig(int JobNo, int Parameter, int Value);
        //       Set/Clear specified configuration on specified station.
        //       Using TOCRCONFIG_DEFAULTJOB for JobNo will set the global defaults.
        //       
        //       TOCRCONFIG_DLL_ERRORMODE - Turn on TOCRDLL msgbox (0/1)
        //       TOCRCONFIG_SRV_ERRORMODE - Turn on TOCRSRV msgbox (0/1)
        //       TOCRCONFIG_SRV_THREADPRIORITY - Modify service thread priority
        //       TOCRCONFIG_DLL_MUTEXWAIT - Set timeout in ms for DLL waiting to grab mutex
        //       TOCRCONFIG_DLL_EVENTWAIT - Set timeout in ms for DLL waiting for service to complete job
        //       TOCRCONFIG_SRV_MUTEXWAIT - Set timeout in ms for service waiting to grab mutex
        //       TOCRCONFIG_LOGFILE - Turn on/off LOGFILE (when service running).

        [DllImportAttribute(dll, CharSet = CharSet.Ansi)]
        private static extern int TOCRDoJob(int JobNo, ref TOCRJOBINFO JobInfo);

        [DllImport(dll, ExactSpelling = true)]
        public static extern int TOCRWaitForJob(int JobNo, ref int JobStatus);

        [DllImport(dll, ExactSpelling = true)]
        public static extern int TOCRGetJobDBInfo(int Zero);

        [DllImport(dll, ExactSpelling = true)]
        public static extern int TOCRGetJobDBInfo(IntPtr JobSlotInf);
        // TOCRGetJobDBInfo(0) retrieves number of available licensed slots

        [DllImport(dll, ExactSpelling = true)]
        public static extern int TOCRGetJobStatus(int JobNo, ref int JobStatus);
        // Gets status of current job
        // JobStatus can be:
        //      TOCRJOBSTATUS_ERROR = error occurred (See TOCRGetJobStatusMsg for details)
        //      TOCRJOBSTATUS_BUSY = job being processed
        //      TOCRJOBSTATUS_DONE = job completed and results available
        //      TOCRJOBSTATUS_IDLE = TOCRDoJob not yet called

        [DllImport(dll, ExactSpelling = true)]
        public static extern int TOCRGetJobStatusEx(int JobNo, ref int JobStatus, ref float Progress, ref int AutoOrientation);
        // Gets status of current job, progress information and also auto-orientation

        [DllImport(dll, CharSet = CharSet.Ansi)]
        public static extern int TOCRGetJobStatusMsg(int JobNo, StringBuilder Msg);
        // Gets status message for current job

        [DllImport(dll, ExactSpelling = true)]
        public static extern int TOCRGetJobResultsEx(int JobNo, int Mode, ref int ResultsInf, IntPtr Zero);
        // Get results table of OCR-ed page

        [DllImport(dll, CharSet = CharSet.Ansi)]
        public static extern int TOCRGetLicenceInfoEx(int JobNo, StringBuilder Licence, ref int Volume, ref int Time, ref int Remaining, ref int Features);
        #endregion
    }
}
