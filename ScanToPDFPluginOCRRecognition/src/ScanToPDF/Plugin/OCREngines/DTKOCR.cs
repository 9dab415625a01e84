/*
 * Connects the DTK black-and-white recognition engine to the plug-in's IOCREngine contract.
 * Initialise creates the native engine through DTKOCR.dll and stores it in a field; every other
 * member checks that field for null, and Terminate destroys the engine. IsEngineAvailable treats
 * the engine as usable only when it reports a non-empty version. GetOCRFromFile sets up whole-page
 * recognition, optionally numbers-only. It reads the image file and turns each result block into
 * an OCRToken, with coordinates converted by the event's handler, appended to the event's token
 * list. Initialise must run before recognition, and Terminate comes last.
 */
using System;
using System.Runtime.InteropServices;

using DTKOCRLib;
using ScanToPDF.Plugin.OCRRecognition;
using ScanToPDF.Plugin.Support;
using System.Drawing;

namespace ScanToPDF.Plugin.OCREngines
{
    /// <summary>
    /// Class for OCR processing using DTK Scan and Zone.
    /// </summary>
    public class DTKOCR : IOCREngine
    {
        #region Private Data Members
        /// <summary>
        /// Host plug-in that supplies the trace switch, the log writer and the worker thread
        /// setting used throughout.
        /// </summary>
        private PlugInMain plugInMain;            // Plug-in instance
        /// <summary>
        /// Null until CreateOCREngine fills it by reference; every member treats null as "engine
        /// missing" and returns early or reports failure.
        /// </summary>
        private DTKOCRLib.OCREngine internalDTKOCREngine; // Engine instance
        #endregion

        #region External DLL methods
        /// <summary>
        /// This function is used to create OCR engine instance.
        /// </summary>
        /// <param name="engine">OCR engine instance.</param>
        /// <returns></returns>
        [DllImport("DTKOCR.dll", CharSet = CharSet.Unicode)]
        private static extern int CreateOCREngine(ref OCREngine engine);
        /// <summary>
        /// This function is used to destroy OCR engine instance.
        /// </summary>
        /// <param name="engine">OCR enagine instance.</param>
        /// <returns></returns>
        [DllImport("DTKOCR.dll", CharSet = CharSet.Unicode)]
        private static extern int DestroyOCREngine(OCREngine engine);
        /// <summary>
        /// Destroy System Bitmap.
        /// </summary>
        /// <param name="hObject"></param>
        /// <returns></returns>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
        #endregion

        #region Public Properties

        /// <summary>
        /// Readable name
        /// </summary>
        public string Name
        {
            // Fixed display name, independent of the native engine.
            get { return "DTK"; }
        }

        /// <summary>
        /// Readable version
        /// </summary>
        public string Version
        {
            // Fixed text; the real engine version is only queried inside IsEngineAvailable, and
            // only for the availability check and tracing.
            get { return "unknown"; }
        }
        #endregion

        #region Constructor
        public DTKOCR(PlugInMain plugInMain)
        {
            this.plugInMain = plugInMain;
        }
        #endregion

        #region IOCREngine Interface

        /// <summary>
        /// DTK works with b/w images
        /// </summary>
        public bool CanOCRColourImages
        {
            // False tells callers to hand this engine black-and-white images rather than colour
            // ones.
            get { return false; }
        }

        /// <summary>
        /// Initialisation of OCR enginetools included in the plug-in. 
        /// </summary>
        /// <returns></returns>
        public OCREngineExitCode Initialise()
        {
            // Delegates to the overload with silent set to false.
            return Initialise(false);
        }

        /// <summary>
        /// Initialisation of OCR engine tools included in the plug-in. 
        /// </summary>
        /// <param name="silent">Silent mode don't raise message boxes.</param>
        /// <returns></returns>
        public OCREngineExitCode Initialise(bool silent)
        {
            // Decided only by whether the engine reference was set, not by the native return code.
            OCREngineExitCode result;

            if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
            {
                plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, "Initialising DTK engine");
            }

            // The native call writes the new engine into the field by reference; the integer it
            // returns is only traced.
            int code = CreateOCREngine(ref internalDTKOCREngine);
            if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
            {
                plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, string.Format("DTK engine init={0}",
                                                                                              code));
            }

            // A set reference means OK even if the returned code was nonzero; a null reference
            // maps to OCREngineNotAvailable.
            if (internalDTKOCREngine != null)
            {
                result = OCREngineExitCode.OK;
            }
            else
            {
                result = OCREngineExitCode.OCREngineNotAvailable;
            }

            return result;
        }

        /// <summary>
        /// Terminate the OCR engine.
        /// </summary>
        /// <returns></returns>
        public OCREngineExitCode Terminate()
        {
            // Never changes: the shown code returns OK whether or not an engine existed and
            // whether destruction succeeded.
            OCREngineExitCode result = OCREngineExitCode.OK;

            if (internalDTKOCREngine != null)
            {
                if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, "DestroyOCREngine");
                }
                // Any exception from the native destroy call is swallowed, so shutdown continues
                // regardless.
                try
                {
                    DestroyOCREngine(internalDTKOCREngine);
                }
                catch
                {
                }
            }

            return result;
        }

        /// <summary>
        /// Checks if an OCR engine is available.
        /// </summary>
        public bool IsEngineAvailable
        {
            get
            {
                // Without an engine instance the property answers false without calling into
                // native code.
                if (internalDTKOCREngine == null)
                {
                    return false;
                }

                // Stays null if GetVersion throws, which makes the property return false below.
                string engineVersion = null;
                if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, "Grab engine version");
                }
                try
                {
                    internalDTKOCREngine.GetVersion(ref engineVersion);
                }
                catch (Exception ex)
                {
                    // Left empty when there is no inner exception, so the traced message simply
                    // ends with a blank second line.
                    string innerExceptionMessage = string.Empty;
                    if (ex.InnerException != null)
                    {
                        innerExceptionMessage = ex.InnerException.Message;
                    }
                    if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceError)
                    {
                        plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName,
                                                               string.Format("Exception raised by DTK engine:\n{0}\n{1}",
                                                                              ex.Message, innerExceptionMessage));
                    }
                }
                if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, string.Format("DTK engine v={0}", engineVersion));
                }

                // For example, a version of null or "" gives false, and any non-empty text gives
                // true.
                return !string.IsNullOrEmpty(engineVersion);
            }
        }

        /// <summary>
        /// A single worker thread is best for DTK, as resource manger is a lock bottleneck.
        /// </summary>
        public int MaxNumberOfWorkerThreads
        {
            get
            {
                // The result never exceeds 1. A setting of 4 gives 1, and a setting of 1 gives 1.
                return Math.Min(1, plugInMain.PlugInSettings.MaxWorkerThreads);
            }
        }

        /// <summary>
        /// Has no effect
        /// </summary>
        /// <returns></returns>
        public OCREngineExitCode WorkerThreadInitialise()
        {
            // No per-thread setup, since all work goes through the single shared engine instance.
            return OCREngineExitCode.OK;
        }

        /// <summary>
        /// Has no effect
        /// </summary>
        /// <returns></returns>
        public OCREngineExitCode WorkerThreadTerminate()
        {
            // No per-thread cleanup either; the engine is released only by Terminate.
            return OCREngineExitCode.OK;
        }

        /// <summary>
        /// Process an image and return its text using OCR.
        /// </summary>
        /// <param name="sender">Event originator</param>
        /// <param name="evArgs">Event arguments.</param>
        /// <returns></returns>
        public OCREngineExitCode GetOCRFromFile(object sender, OCRProcessEventArgs evArgs)
        {
            // Without an engine the image is not processed, and the caller gets OCRJobNotAvailable
            // instead of OK.
            if (internalDTKOCREngine == null)
            {
                // If the engine is not available, the image is skipped
                if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, "DTK engine missing skip");
                }
                return OCREngineExitCode.OCRJobNotAvailable;
            }

            OCREngineExitCode result = OCREngineExitCode.OK;

            // Override dll settings to process whole page
            internalDTKOCREngine.SetScanRectangle(0, 0, 0, 0);
            // Normal text type with the dictionary off is set on every call, so a previous job's
            // values for these two properties never carry over.
            internalDTKOCREngine.TextType = TextTypeEnum.TT_Normal;
            internalDTKOCREngine.UseDictionary = false;
            CharsetModeEnum previousCharsetMode = internalDTKOCREngine.CharsetMode;
            // Only the exact string "0123456789" switches the engine to numbers-only. Any other
            // restriction set is ignored, and the engine keeps whatever charset mode it already
            // had.
            if (!string.IsNullOrEmpty(evArgs.RestrictionCharSet))
            {
                // This can be used to signal to engine that image contents a specific text type.
                if (evArgs.RestrictionCharSet == "0123456789")
                {
                    // for contents page numbers
                    internalDTKOCREngine.CharsetMode = CharsetModeEnum.CHM_NumbersOnly;
                }
            }

            if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
            {
                plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, string.Format("DTK perform recognition on {0}", evArgs.FileName));
            }
            // Get OCR text
            try
            {
                internalDTKOCREngine.ReadFromFile(evArgs.FileName);
            }
            finally
            {
                internalDTKOCREngine.CharsetMode = previousCharsetMode;
            }

            // Process results
            if (internalDTKOCREngine.Result != null && internalDTKOCREngine.Result.Blocks != null)
            {
                // Each block is handled in engine order; the comment below notes that callers must
                // sort the resulting tokens by Y then X.
                for (int blockIndex = 0; blockIndex < internalDTKOCREngine.Result.Blocks.Count; blockIndex++)
                {
                    if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    {
                        plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, string.Format("DTK processing block {0}", blockIndex));
                    }

                    // Process DTK block into token objects
                    Block engineBlock = internalDTKOCREngine.Result.Blocks[blockIndex];
                    // Defaults that are overwritten just below, apart from the confidence.
                    string engineBlockText = string.Empty;
                    Rectangle engineBlockCoordinates = Rectangle.Empty;
                    // No confidence is read from the block, so every token produced here carries
                    // 0.
                    float engineBlockConfidence = 0f;

                    // FromLTRB turns edges into position and size. For example, left 10, top 20,
                    // right 110 and bottom 50 give a rectangle at (10,20) with width 100 and
                    // height 30, before page conversion.
                    engineBlockCoordinates = System.Drawing.Rectangle.FromLTRB(engineBlock.left, engineBlock.top, engineBlock.right, engineBlock.bottom);
                    // The whole block text becomes one token; it is not split into words here.
                    engineBlockText = engineBlock.Text;

                    // Add a token, where we may get many tokens in a disorder, they must be sorted by Y then X
                    evArgs.TokenList.Add(new OCRToken(engineBlockText,
                                                      evArgs.ConvertCoordinatesHandler(engineBlockCoordinates,
                                                                                       evArgs.PageResolution.Width,
                                                                                       evArgs.PageResolution.Height),
                                                      engineBlockConfidence));
                }
            }
            else
            {
                // No result or no blocks adds no tokens, yet the method still returns OK.
                if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, string.Format("DTKno valid results nor blocks"));
                }
            }

            // OK whenever an engine existed, however many tokens were added, including none.
            return result;
        }
        #endregion
    }
}
