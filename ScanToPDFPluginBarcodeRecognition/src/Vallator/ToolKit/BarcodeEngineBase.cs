using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Drawing;
using ScanToPDF;
using ScanToPDF.Plugin;
using ScanToPDF.Plugin.BarcodeRecognition;

namespace Vallator.ToolKit
{
    /// <summary>
    /// Abstract Base class of a barcode engine.
    /// </summary>
    /// <typeparam name="TBarReaderEngine">barreader class</typeparam>
    /// <typeparam name="TBarcodeType">specific barcode type specific engine implements</typeparam>

    public abstract class BarcodeEngineBase<TBarReaderEngine, TBarcodeType> : IBarcodeRecognitionEngine, IDisposable where TBarReaderEngine : new()
    {
        protected TBarReaderEngine barReaderEngine = default(TBarReaderEngine);    // barcode recognition reader instance
        protected PlugInMain plugInMain;
        protected TraceSwitch traceSwitch;

        /// <summary>
        /// sets the license in the engine and logs it
        /// </summary>
        abstract public string SetBCEngineLicence();

        /// <summary>
        /// Engine type returned by the specific engine
        /// </summary> 
        public BCEngine EngineType { get; private set; }

        /// <summary>
        /// Get the name of the engine module
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the version of the Barcode engine implemented by this module
        /// </summary>
        /// <returns>type string containing the module version</returns>
        public string Version { get; private set; }


        /// <summary>
        /// constructor
        /// </summary>
        public BarcodeEngineBase(BCEngine engineType, string engineName, PlugInMain plugInMain)
        {
            this.EngineType = engineType;
            this.Name = engineName;
            this.plugInMain = plugInMain;

            if (plugInMain != null)
            {
                this.traceSwitch = plugInMain.ScanToPDFInstance.TraceSwitch;
            }
            this.Dispose();

            bool success = false;

            try
            {
                if (traceSwitch != null && traceSwitch.TraceVerbose)
                {
                    this.plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, "Create " + engineName + " engine...");
                }

                barReaderEngine = new TBarReaderEngine();

                success = true;
            }
            catch (Exception exc)
            {
                if (traceSwitch != null && traceSwitch.TraceError)
                {
                    this.plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, "BC engine error " + exc.Message);
                }
            }
            finally
            {
                if (traceSwitch != null && traceSwitch.TraceVerbose)
                {
                    // Report success...
                    this.plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, string.Format("BC engine creation succcess={0} barreader present={1} ", success, this.barReaderEngine != null));
                }
            }


            if (success && !IsBarReaderNull)
            {
                string licenseErrorString = SetBCEngineLicence();
                if (!string.IsNullOrWhiteSpace(licenseErrorString))
                {
                    string licenseComment = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("Standard.Engine.Comment", licenseErrorString);
                    this.plugInMain.Comment = licenseComment;
                }
            }
        }

        protected bool IsBarReaderNull
        {
            get
            {
                return this.barReaderEngine == null;
            }
        }

        /// <summary>
        /// determines if the engine is available (licensed and can be activated) and could can be used to recognize barcodes
        /// </summary>
        /// <returns>valid value if false this engine will be disabled</returns>
        virtual public bool IsEngineAvailable()
        {
            return !IsBarReaderNull;
        }

        /// <summary>
        /// default implementation of the barcode recognition, containing loop over all passes, loop by engine specific passparameter setting
        /// and recognition.
        /// </summary>
        /// <param name="cancellationToken">Cancellation token to cancel a potentially long processing</param>
        /// <param name="page">input image</param>
        /// <param name="definition">barcode recognition parameters</param>
        /// <param name="returnedBarcodes">barcode recognition results</param>
        /// <returns>Success or error code</returns>
        virtual public RecognitionResult DoRecognizeBarCodes(
            System.Threading.CancellationToken cancellationToken, 
            ScanToPDFPage page, IBarcodeRecognitionParameters definition,
            out List<BarcodeToken> returnedBarcodes)
        {
            RecognitionResult result = RecognitionResult.OK;
            bool validBarcodeFound = false;
            returnedBarcodes = new List<BarcodeToken>();

            if (traceSwitch != null && traceSwitch.TraceVerbose)
            {
                this.plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, "DoRecognizeBarCodes(" + Name + ") start");
            }

            if (this.barReaderEngine == null || !IsEngineAvailable() || definition == null)
            {
                return RecognitionResult.OK; // nothing to do
            }

            int passes = definition.TotalNumberOfPasses;
            for (int pass = 0; pass < passes; pass++)
            {
                // check cancellation token!
                cancellationToken.ThrowIfCancellationRequested();

                IPassSpecificBarcodeRecognitionParameters passParameters = definition.GetPassSpecificBarcodeRecognitionParameters(pass);
                if ((passes != 1 && !passParameters.Enabled) ||
                    (passParameters.RecognitionRectangle != Rectangle.Empty &&
                     (passParameters.RecognitionRectangle.Width <= 0 ||
                      passParameters.RecognitionRectangle.Height <= 0)))
                {
                    if (traceSwitch != null && traceSwitch.TraceVerbose)
                    {
                        this.plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName,
                            string.Format("Recognition pass {0} skipped (disabled or zone empty)", pass + 1));

                    }
                    continue;
                }

                try
                {
                    result = SetPassSpecificBarcodeRecognitionParameters(passParameters);
                }
                catch (Exception exc)
                {
                    result = RecognitionResult.ParameterSettingError;
                    if (traceSwitch != null && traceSwitch.TraceError)
                    {
                        this.plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, "Error SetBCRecognitionParameters " + exc.Message);
                    }
                }

                if (result == RecognitionResult.OK)
                {
                    try
                    {
                        result = PerformRecognition(page, pass, passParameters, returnedBarcodes, out validBarcodeFound);
                    }
                    catch (Exception)
                    {
                        result = RecognitionResult.Error;
                    }

                    if (result != RecognitionResult.OK)
                    {
                        if (result == RecognitionResult.TimeoutProceed)
                            continue;

                        switch (result)
                        {
                            case RecognitionResult.Timeout:
                            case RecognitionResult.InterruptedByTimeout:
                                {
                                    // converted the error code to value of parameter
                                    result = (RecognitionResult)passParameters.OnTimeoutProceedWithAction;
                                    break;
                                }
                        }


                    }




                }

                if ((result == RecognitionResult.OK) && validBarcodeFound)
                {
                    if (traceSwitch != null && traceSwitch.TraceVerbose)
                    {

                        this.plugInMain.ScanToPDFInstance.WriteLine(
                            plugInMain.InternalName, 
                            string.Format("Valid barcode found on  pass {0} (Stop iteration)", pass));
                    }

                    break;
                }
            }

            return result;
        }





        /// <summary>
        /// Gets the supported barcode types including 2D barcodes
        /// </summary>
        /// <returns></returns>
        public List<BarcodeType> SupportedBarcodeTypes()
        {
            return SupportedBarcodeTypes(true);
        }


        /// <summary>
        /// Gets the supported barcode types 
        /// </summary>
        /// <param name="include2DBarcodes">if false the skips all 2D barcode types from return value</param>
        /// <returns></returns>
        public List<BarcodeType> SupportedBarcodeTypes(bool include2DBarcodes)
        {
            List<BarcodeType> result = new List<BarcodeType>();
            foreach (TBarcodeType specificBarcodeType in Enum.GetValues(typeof(TBarcodeType)))
            {
                BarcodeType universalBarcodeType = GetUniversalBarcodeTypeFromEngineBarcodeType(specificBarcodeType);
                if (universalBarcodeType != BarcodeType.None)
                {
                    switch (universalBarcodeType)
                    {
                        case BarcodeType.QRCode:
                        case BarcodeType.PDF417:
                        case BarcodeType.FreightCode:
                        case BarcodeType.DataMatrix:
                            if (include2DBarcodes == false)
                            {
                                continue;
                            }
                            break;
                    }

                    result.Add(universalBarcodeType);
                    
                    
                }

            }
            return result;
        }


        /// <summary>
        /// Get the universal barcode type for the specific barcode type of the barcode recognition engine
        /// </summary>
        /// <param name="specificBarcodeType">type of the barcode specificto barcde recognition engine</param>
        /// <returns>universal barcode type scan the scan to pdf runtime</returns>
        internal abstract BarcodeType GetUniversalBarcodeTypeFromEngineBarcodeType(TBarcodeType specificBarcodeType);

        /// <summary>
        ///  Sets the specific barcode recognition parameters for one pass.
        /// </summary>
        /// <param name="parameters">barocde recognition parameters.</param>
        /// <returns>Success or error.</returns>
        internal virtual RecognitionResult SetPassSpecificBarcodeRecognitionParameters(
            IPassSpecificBarcodeRecognitionParameters parameters)
        {
            if (traceSwitch != null && traceSwitch.TraceVerbose)
            {
                this.plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, "SetBCRecognitionParameters(" + Name + ")");
            }

            return RecognitionResult.OK;
        }

        /// <summary>
        /// performs the recognition
        /// </summary>
        /// <param name="page">input image</param>
        /// <param name="passNo">pass number</param>
        /// <param name="parameters">barcode recognition parameters</param>
        /// <param name="returnedBarcodes">barcode recognition results</param>
        /// <param name="validBarcodeFound">out parameter: true if a barcode of valid type was recognized else false</param>
        /// <returns>Success or error</returns>
        abstract internal RecognitionResult PerformRecognition(ScanToPDFPage page, int passNo,
            IPassSpecificBarcodeRecognitionParameters parameters,
            List<BarcodeToken> returnedBarcodes, out bool validBarcodeFound);



        virtual internal bool ValidBarcodeFoundIn(List<IBarcodeToken> returnedBarcodes)
        {
            return (returnedBarcodes != null && returnedBarcodes.Count > 0);

        }

        #region IDisposable Members

        /// <summary>
        /// Dispose the barcode engine
        /// </summary>
        public virtual void Dispose()
        {
            //  no GC is needed but we nullize the field to decrease the live time in the GC
            this.barReaderEngine = default(TBarReaderEngine);
        }

        #endregion
    }
}
