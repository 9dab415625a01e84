/*
 * Barcode recognition plug-in for the ScanToPDF host: it hooks host events at Load, reads barcodes
 * from captured or preprocessed pages through a barcode engine chosen from command-line flags, and
 * stores the tokens on each page. Those tokens feed the %Barcode% variables, the GetBarcode-style
 * script functions, barcode-based auto-rotation and repeating a page's barcodes onto later pages.
 * Recognition runs inline or as tasks on a one-at-a-time scheduler. Those tasks are handed to the
 * host at PostCapture, which also resets the per-batch state. A floating editing window, a page
 * menu entry and a discovery routine trying XML-defined engine settings make up the UI side.
 */
using Vallator.Parsers;
using ScanToPDF;
using ScanToPDF.Core;
using ScanToPDFUI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Threading.Tasks.Schedulers;
using System.Windows.Forms;
using System.Xml;
using ScanToPDF.Plugin.BarcodeRecognition;
using ScanToPDF.Plugin.BarcodeRecognition.Forms;

namespace ScanToPDF.Plugin.BarcodeRecognition
{
    #region BarcodeRecognition

    /// <summary>
    /// Plug-in entry class. The base class takes the settings and settings-page types, and this
    /// class registers its handlers with the host instance passed to Load and removes them again in
    /// Unload.
    /// </summary>
    public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<BarcodeRecognitionSettings, BarcodeRecognitionSettingsPage, PlugInMain>, IScanToPDFPlugInSettings, ScanToPDF.UI.IPlugIn<BarcodeRecognitionSettings>, IScanToPDFPlugIn
    {

        #region Module: Descriptor and Registration

        #region Accessors/Properties
        

        /// <summary>
        /// Static copy of the plug-in folder, filled by the constructor, so the static assembly
        /// resolver below can build the DTK path without an instance.
        /// </summary>
        private static string StaticPlugInFolder = null;

        /// <summary>
        /// Sub-folders and file name used to build the bitness-specific DTK assembly path in
        /// CurrentDomain_AssemblyResolve.
        /// </summary>
        private const string STR_DTKx86Folder = @"DTK\x86";
        private const string STR_DTKx64Folder = @"DTK\x64";
        private const string STR_DTKdllName = @"DTK.BarReader.dll";

        //* Instance setup

        public PlugInMain()
            : base(Assembly.GetExecutingAssembly(), @"BarcodeRecognition", @"Barcode recognition", ScanToPDFModule.ScanToPDFModuleID.BarcodeRecognition, true, true)
        {
            // Last constructed instance wins; the resolver reads this value whenever it is asked
            // for the DTK assembly.
            StaticPlugInFolder = this.PlugInFolder;
            // DTK is the default engine; Load re-applies it and lets command-line flags replace
            // it.
            this.BarcodeEngineSupplier = BarcodeEngineType.DTK;
        }

        /// <summary>
        /// Resolves only the DTK reader assembly and returns null for any other name, so other
        /// resolvers or the normal load failure still apply to those.
        /// </summary>
        private static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Compares simple names case-insensitively against the file name without ".dll", so
            // "DTK.BarReader" matches whatever version or culture the request carries.
            if (0 == string.Compare((new AssemblyName(args.Name)).Name, STR_DTKdllName.Replace(".dll", ""), true))
            {
                string dtkAssemblypath = null;

                if (!string.IsNullOrEmpty(StaticPlugInFolder))
                {
                    // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one. In a 64-bit
                    // process the result is PlugInFolder\DTK\x64\DTK.BarReader.dll.
                    var SubPath = IntPtr.Size == 4 ? STR_DTKx86Folder : STR_DTKx64Folder;
                    // The x86 and x64 copies live in separate sub-folders because a process can
                    // load only the build that matches its bitness.
                    dtkAssemblypath = System.IO.Path.Combine(System.IO.Path.Combine(StaticPlugInFolder, SubPath), STR_DTKdllName);
                }
                else
                    dtkAssemblypath = STR_DTKdllName;

                System.Reflection.Assembly loadedDTKBarReader = null;

                try
                {
                    // With no known plug-in folder the bare file name is passed, which LoadFrom
                    // treats as relative to the current directory.
                    loadedDTKBarReader = Assembly.LoadFrom(dtkAssemblypath);
                    if (ScanToPDFCore.StaticTraceSwitch.TraceVerbose)
                        ScanToPDFCore.StaticWriteLine(string.Format("=DTK.BarReader loaded from: {0}", dtkAssemblypath));
                }
                catch (System.BadImageFormatException badImageFormatException)
                {
                    // Only a bad-image error, such as a build for the wrong bitness, is caught and
                    // traced; null is then returned. Any other load exception leaves this method.
                    if (ScanToPDFCore.StaticTraceSwitch.TraceError)
                        ScanToPDFCore.StaticWriteLine(string.Format("Exception loading DTK.BarReader from{0}\n{1}", dtkAssemblypath, badImageFormatException.Message));
                }
                return loadedDTKBarReader;
            }

            return null;
        }
        #endregion

        #endregion

        #region Load and Unload

        public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            // Base loading runs first so members such as ScanToPDFInstance and PlugInFolder are in
            // place before settings and handlers use them.
            base.Load(sender, plugInLoadEventArgs);

            //* Plugin settings instance
            this.PlugInSettings = new BarcodeRecognitionSettings(this);

            // The menu item is created here with empty text; BuildUI sets its localised text and
            // adds it to the Pages menu.
            menuManualEditBarcodes = new ToolStripMenuItem(string.Empty);
            menuManualEditBarcodes.Click += delegate (Object s, System.EventArgs e)
            {
                // Goes through the ShowBarcodeEdit property so the setting, the check mark and the
                // floating window all follow the toggle.
                this.ShowBarcodeEdit = !ShowBarcodeEdit;
            };

            //*Register event handlers
            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentProfileChanged += new EventHandler<DocumentProfileEventArgs>(DocumentProfileChanged);
            // Each handler added here is removed again in Unload; the two lists have to be kept in
            // step when a handler is added or removed.
            plugInLoadEventArgs.ScanToPDFInstance.plugInBuildUI += new EventHandler<UIEventArgs>(BuildUI);
            plugInLoadEventArgs.ScanToPDFInstance.plugInBuildMenu += new EventHandler<BuildMenuEventArgs>(BuildThumbnailMenu);
            plugInLoadEventArgs.ScanToPDFInstance.plugInCaptureStart += new EventHandler<ImageCaptureEventArgs>(CaptureStart);
            plugInLoadEventArgs.ScanToPDFInstance.plugInPreprocessBitmap += new EventHandler<ImagesEventArgs>(PreprocessBitmapBCData);
            // Scanner bitmaps and files loaded from disk share ProcessBitmap; it tells them apart
            // by EventTriggerId.
            plugInLoadEventArgs.ScanToPDFInstance.plugInBitmapCapture += new EventHandler<ImageEventArgs>(ProcessBitmap);
            plugInLoadEventArgs.ScanToPDFInstance.plugInFileCapture += new EventHandler<ImageEventArgs>(ProcessBitmap);
            plugInLoadEventArgs.ScanToPDFInstance.plugInSelectPage += new EventHandler<ImageEventArgs>(SelectPage);
            plugInLoadEventArgs.ScanToPDFInstance.plugInClonePage += new EventHandler<ClonePageEventArgs>(ClonePage);
            plugInLoadEventArgs.ScanToPDFInstance.plugInGetTasksToWaitFor += new EventHandler<GetTasksToWaitForEventArgs>(GetTasksToWaitFor);
            plugInLoadEventArgs.ScanToPDFInstance.plugInEvaluateFunction += new EventHandler<EvaluateFunctionEventArgs>(EvaluateFunction);
            plugInLoadEventArgs.ScanToPDFInstance.plugInGetVariableValue += new EventHandler<GetVariableValueEventArgs>(GetVariableValue);
            plugInLoadEventArgs.ScanToPDFInstance.plugInCaptureComplete += new EventHandler<Vallator.Win32.StatusDocumentJobEventArgs>(CaptureComplete);

            bool useTasks = this.UseTasks;

            // Engine choice: the flags are checked in order GdPicture, ClearImage, DTK, so when
            // several are set the last matching one wins and DTK beats both others.
            this.BarcodeEngineSupplier = BarcodeEngineType.DTK;

            if (Convert.ToBoolean(plugInLoadEventArgs.ScanToPDFInstance.CommandLineArguments[@"BCGdPicture"]))
                this.BarcodeEngineSupplier = BarcodeEngineType.GdPicture;

            if (Convert.ToBoolean(plugInLoadEventArgs.ScanToPDFInstance.CommandLineArguments[@"ClearImage"]))
                this.BarcodeEngineSupplier = BarcodeEngineType.ClearImage;

            if (Convert.ToBoolean(plugInLoadEventArgs.ScanToPDFInstance.CommandLineArguments[@"DTK"]))
            {
                this.BarcodeEngineSupplier = BarcodeEngineType.DTK;
                // The engine comment is set only when DTK is asked for explicitly on the command
                // line.
                this.Comment = string.Format(@"Engine v{0}", @"1.1");
            }
            bcTasks = new List<Task>();
            // A concurrency level of 1 makes queued recognition tasks run one at a time in the
            // order they were started, off the capture thread.
            bcRecognitionTaskScheduler = new LimitedConcurrencyLevelTaskScheduler(1);

            // In free mode none of the barcode functions or variables are registered.
            // GetVariableValue and EvaluateFunction also check FreeMode for the barcode lookups.
            if (!this.FreeMode)
            {
                //* Own function declarations
                plugInLoadEventArgs.ScanToPDFInstance.AddFunction(STR_Func_ConvertUPCAToUPCE, 1, 3, new FunctionEvaluatorDelegate(this.Func_ConvertUPCAToUPCE));
                // Only ConvertUPCAToUPCE gets an evaluator delegate. GetBarcode, GetBarcodeText
                // and GetBarcodeLiteralList are answered by the plugInEvaluateFunction handler,
                // EvaluateFunction.
                plugInLoadEventArgs.ScanToPDFInstance.AddFunction(STR_Func_GetBarcode, 0, 3);
                plugInLoadEventArgs.ScanToPDFInstance.AddFunction(STR_Func_GetBarcodeText, 0, 3);
                plugInLoadEventArgs.ScanToPDFInstance.AddFunction(STR_Func_GetBarcodeLiteralList, 0, 4);

                //* Own variable declarations
                plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_PercentBarcodePercent] = new VariableDefinition(STR_PercentBarcodePercent, VariableDataType.String);
                plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_BarcodeCount] = new VariableDefinition(STR_BarcodeCount, VariableDataType.Integer);
                plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_ValidBarcodeCount] = new VariableDefinition(STR_ValidBarcodeCount, VariableDataType.Integer);
            }

            // The same list instance is registered under the plug-in name, which is why
            // ActualiseDynamicVariables clears and refills it in place rather than replacing it.
            this.ScanToPDFInstance.DynamicVariablesDictionary.Add(base.Name, DynamicVariables);

            this.menuBarcodeDiscovery = new ToolStripMenuItem(string.Empty, null);
            // The discovery entry is added to the page-thumbnail context menu by
            // BuildThumbnailMenu and starts the async Discovery handler.
            this.menuBarcodeDiscovery.Click += Discovery;
        }

        public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            // The floating editing window is closed before base unloading so its FormClosed
            // handler can still write its position and off state into the settings.
            if (floatingWindow != null && !floatingWindow.IsDisposed)
                floatingWindow.Close();

            base.Unload(sender, plugInUnloadEventArgs);


            // Removal works with fresh delegate objects because delegate equality compares target
            // and method, not object identity.
            plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentProfileChanged -= new EventHandler<DocumentProfileEventArgs>(DocumentProfileChanged);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInBuildUI -= new EventHandler<UIEventArgs>(BuildUI);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInBuildMenu -= new EventHandler<BuildMenuEventArgs>(BuildThumbnailMenu);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInCaptureStart -= new EventHandler<ImageCaptureEventArgs>(CaptureStart);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInPreprocessBitmap -= new EventHandler<ImagesEventArgs>(PreprocessBitmapBCData);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInBitmapCapture -= new EventHandler<ImageEventArgs>(ProcessBitmap);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInFileCapture -= new EventHandler<ImageEventArgs>(ProcessBitmap);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInGetTasksToWaitFor -= new EventHandler<GetTasksToWaitForEventArgs>(GetTasksToWaitFor);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInSelectPage -= new EventHandler<ImageEventArgs>(SelectPage);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInClonePage -= new EventHandler<ClonePageEventArgs>(ClonePage);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInEvaluateFunction -= new EventHandler<EvaluateFunctionEventArgs>(EvaluateFunction);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInGetVariableValue -= new EventHandler<GetVariableValueEventArgs>(GetVariableValue);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInCaptureComplete -= new EventHandler<Vallator.Win32.StatusDocumentJobEventArgs>(CaptureComplete);
        }
        #endregion

        #region LocalisationSupport
        protected override void LoadLanguageDependentResources(object sender, LanguageEventArgs evArgs)
        {
            // The window and results form are localised only if they exist and are not disposed;
            // forms created later pick up resources in their own way.
            if (floatingWindow != null && !floatingWindow.IsDisposed)
                floatingWindow.LoadLanguageDependentResources(evArgs.Localiser);


            // An engine is created and disposed straight away; whatever the factory or engine does
            // on creation happens on every language change.
            IBarcodeRecognitionEngine languageEngine = BarcodeEngineFactory.Create(this, BarcodeEngineSupplier);
            if (languageEngine != null)
                languageEngine.Dispose();

            if (this.menuBarcodeDiscovery != null)
                this.menuBarcodeDiscovery.Text = evArgs.Localiser.ResourceString("BarcodeRecognition.PageMenu.BarcodeDiscovery");

            if (this._DiscoveryResults != null && !this._DiscoveryResults.IsDisposed)
                this._DiscoveryResults.LoadLanguageDependentResources(evArgs.Localiser);
            
            // Base localisation runs last, after this plug-in's own windows and menu entries are
            // updated.
            base.LoadLanguageDependentResources(sender, evArgs);
        }
        #endregion

        #region ParametersManagement
        protected override bool ParametersLoad(ParametersManagementEventArgs evArgs, string currentSettingsPath)
        {
            // Once base settings are loaded, the dynamic variable list is rebuilt from the new
            // capture regex and the editing window's command states are refreshed.
            bool retVal = base.ParametersLoad(evArgs, currentSettingsPath);

            ActualiseDynamicVariables();
            SetupBarcodeEditing();
            return retVal;
        }

        protected override void ParametersManagement(object sender, ParametersManagementEventArgs evArgs)
        {
            // After base parameter handling the editing window refreshes its command states, since
            // they depend on the current settings.
            base.ParametersManagement(sender, evArgs);
            SetupBarcodeEditing();
        }

        /// <summary>
        /// Settings key for the free-mode flag, for example "/Host/BarcodeRecognition/FreeMode"
        /// when the host's internal name is Host.
        /// </summary>
        private string FreeModePath
        {
            get
            {
                return string.Format(@"/{0}/{1}/FreeMode", (this.ScanToPDFInstance).InternalName, InternalName);
            }
        }

        protected override bool LoadFixedPluginSettings()
        {
            bool retVal = base.LoadFixedPluginSettings();

            bool freeMode = false;

            // FreeMode is replaced only when the read succeeds. A missing entry keeps the current
            // value, which is false for a new instance.
            if (this.ScanToPDFInstance.GetApplicationData(DataType.XMLString, FreeModePath, out freeMode))
                FreeMode = freeMode;
            
            return retVal;
        }

        protected override bool SaveFixedPluginSettings()
        {
            bool retVal = base.SaveFixedPluginSettings();

            // A failure to store FreeMode makes the whole save report false even if the base save
            // succeeded.
            if (!this.ScanToPDFInstance.SaveApplicationData(DataType.XMLString, FreeModePath, FreeMode))
                retVal = false;

            // FreeMode may have changed, and in free mode the dynamic variable list must be empty,
            // so it is rebuilt after saving.
            ActualiseDynamicVariables();
            return retVal;
        }
        #endregion

        #region Module management
        protected override void DetermineRequestedModules(object sender, ModuleEventArgs e)
        {
            base.DetermineRequestedModules(sender, e);
            // The ClearImage engine always asks for its own SDK module, even in free mode, and
            // returns before the free-mode branch.
            if (this.BarcodeEngineSupplier == BarcodeEngineType.ClearImage)
            {
                e.LicenseRequirementModuleIDs = ScanToPDFModule.ScanToPDFModuleID.ClearImageSDK;
                return;
            }

            if (this.FreeMode)
            {
                // Free mode asks for no licence module and shows a localised note that activation
                // is automatic.
                e.LicenseRequirementModuleIDs = 0;
                e.Comment = e.ScanToPDFInstance.Localiser.ResourceString(@"BarcodeRecognition.Activation.Automatic");
            }
            else
                e.LicenseRequirementModuleIDs = ScanToPDFModule.ScanToPDFModuleID.BarcodeRecognition;

        }

        #endregion
        #region DocumentProfile & Capture Management

        private void DocumentProfileChanged(object sender, DocumentProfileEventArgs e)
        {
            // The Contains check keeps the floating-window command in the list only once across
            // repeated profile changes.
            if (!e.UICommandList.Contains(UICommand.ShowFloatingBarcodeEditingWindow ))
                e.UICommandList.Add(UICommand.ShowFloatingBarcodeEditingWindow );
            
            // The menu entry and the floating window both require the plug-in to be active for the
            // new profile as well as the matching setting.
            menuManualEditBarcodes.Enabled = base.PlugInSettings.ShowEditBarcodesOnViewMenu && this.IsActive;

            this.ShowBarcodeEdit = base.PlugInSettings.ShowBarcodeEditFloatingWindow && this.IsActive;

            // Cached capture regexes are dropped so that regex strings from the new profile's
            // settings are compiled afresh.
            BarcodeToken.ClearRegexCaptureCache();
        }

        private void CaptureComplete(object sender, Vallator.Win32.StatusDocumentJobEventArgs e)
        {
            // With no current token, %Barcode% falls back to the current page or the document's
            // first barcode.
            this.CurrentBarcodeToken = null;
        }
        #endregion

        #region Variables, Parameters and Functions
        /// <summary>
        /// Variable names registered in Load; the count variables are also accepted without the
        /// percent signs.
        /// </summary>
        public static readonly string STR_PercentBarcodePercent = @"%Barcode%";
        public static readonly string STR_BarcodeCount = @"%BarcodeCount%";
        public static readonly string STR_ValidBarcodeCount = @"%ValidBarcodeCount%";

        /// <summary>
        /// Answers only variables no other handler has filled yet, and answers nothing in free
        /// mode.
        /// </summary>
        private void GetVariableValue(object sender, GetVariableValueEventArgs e)
        {
            if (!e.HasValue && !this.FreeMode)
            {
                if (string.Compare(e.VariableName, PlugInMain.STR_PercentBarcodePercent, true) == 0)
                {
                    //* Catch the tracked and untracked values

                    if (CurrentBarcodeToken != null)
                    {
                        e.HasValue = true;
                        e.Value = CurrentBarcodeToken.Text;
                    }
                    else
                    {
                        if (this.currentPage != null)
                        {
                            // HasValue reflects whether the page has any barcode at all, while the
                            // value comes from GetFirstAvailableBarcode.
                            e.HasValue = this.currentPage.BarcodeList != null && this.currentPage.BarcodeList.Count > 0;
                            e.Value = this.currentPage.GetFirstAvailableBarcode();
                        }
                        else if (e.Document != null && e.Document.HasBarcode)
                        {
                            e.HasValue = e.Document.HasBarcode;
                            e.Value = e.Document.GetFirstAvailableBarcode();
                        }
                    }
                }
                else if (string.Compare(e.VariableName, STR_BarcodeCount, true) == 0 || string.Compare(e.VariableName, @"BarcodeCount", true) == 0)
                {
                    GetBarcodeCount(e, null);
                }
                else if (string.Compare(e.VariableName, STR_ValidBarcodeCount, true) == 0 || string.Compare(e.VariableName, @"ValidBarcodeCount", true) == 0)
                {
                    Regex actualRegex = null;

                    // ValidBarcodeCount counts only barcodes matching the first pass's capture
                    // regex. With no usable regex the filter is null and the result is the same as
                    // BarcodeCount.
                    RegexCapture regexCapture = BarcodeToken.GetRegexCaptureFromCache(PlugInSettings.GetPassSpecificBarcodeRecognitionSettings(0).RegexCaptureString);
                    if (regexCapture != null && regexCapture.HasRegex)
                        actualRegex = regexCapture.Regex;

                    GetBarcodeCount(e, actualRegex);
                }
            }
        }

        /// <summary>
        /// Always reports a value. The page being processed takes priority, then the page and
        /// document from the request, and 0 when none is given.
        /// </summary>
        private void GetBarcodeCount(GetVariableValueEventArgs e, Regex regEx)
        {
            e.HasValue = true;
            if (this.currentPage != null)
                e.Value = this.currentPage.GetBarcodeCount(regEx);
            else if (e.Page != null)
                e.Value = e.Page.GetBarcodeCount(regEx);
            else if (e.Document != null)
                e.Value = e.Document.GetBarcodeCount(regEx);
            else
                e.Value = 0;
        }
        

        #region Functions
        /// <summary>
        /// Script function ConvertUPCAToUPCE(upca, manufacturerCodeLength, removeCheckDigit) with
        /// 1-based parameters. Parameters that are missing or fail conversion quietly keep the
        /// defaults 0 and false.
        /// </summary>
        public bool Func_ConvertUPCAToUPCE(string functionName, ParameterList operandList, out object result)
        {
            result = null;

            //* User parameters

            string upca = operandList.GetStringParameter(1);
            int manufacturerCodeLength = 0;
            bool removeCheckDigit = false;

            object parVal = operandList.GetParameter(2);
            try
            {
                if (parVal != null)
                    manufacturerCodeLength = Convert.ToInt32(parVal);
            }
            catch { }

            parVal = operandList.GetParameter(3);
            try
            {
                if (parVal != null)
                    removeCheckDigit = Convert.ToBoolean(parVal);
            }
            catch { }


            // Always returns true, so the call counts as handled; result stays null when the input
            // cannot be converted.
            result = UPCA2UPCE(upca, manufacturerCodeLength, removeCheckDigit);

            return true;
        }

        private const string STR_Func_ConvertUPCAToUPCE = @"ConvertUPCAToUPCE";

        /// <summary>
        /// Converts a 12-digit UPC-A to the UPC-E digits, without the leading number-system digit.
        /// It returns null unless the code starts with 0 or 1 and digits 4 to 11 contain "0000".
        /// </summary>
        private string UPCA2UPCE(string upcaBarcode, int manufacturerCodeLength, bool removeCheckDigit)
        {
            string upce = null;
            if (!string.IsNullOrEmpty(upcaBarcode) && upcaBarcode.Length == 12)
            {
                if (upcaBarcode.StartsWith("0") || upcaBarcode.StartsWith("1"))
                {
                    if (upcaBarcode.Substring(4, 8).IndexOf("0000") >= 0)
                    {
                        // A length of 0 or less means the usual five-digit manufacturer code.
                        if (manufacturerCodeLength <= 0)
                            manufacturerCodeLength = 5;

                        // Digit 0 is the number system and digit 11 the check digit. With the
                        // default length, digits 1 to 5 are the manufacturer and 6 to 10 the
                        // product.
                        string upca_manufacturerCode = upcaBarcode.Substring(1, manufacturerCodeLength);
                        string upca_productCode = upcaBarcode.Substring((manufacturerCodeLength + 1), (10 - manufacturerCodeLength));
                        string upce_base = string.Empty;
                        string upca_checkDigit = upcaBarcode.Substring(11, 1);

                        // Worked example: 012000003456 gives manufacturer "12000", product "00345"
                        // and check "6". Since it ends in "000", the base is "12" + "345" + "0" =
                        // "123450", and the result is "1234506".
                        if (upca_manufacturerCode.EndsWith(@"000") || upca_manufacturerCode.EndsWith(@"100") || upca_manufacturerCode.EndsWith(@"200"))
                            upce_base = upca_manufacturerCode.Substring(0, manufacturerCodeLength - 3) + upca_productCode.Substring(2, 3) + upca_manufacturerCode.Substring(2, 1);
                        else if (upca_manufacturerCode.EndsWith(@"00"))
                            upce_base = upca_manufacturerCode.Substring(0, manufacturerCodeLength - 2) + upca_productCode.Substring(3) + "3";
                        else if (upca_manufacturerCode.EndsWith(@"0"))
                            upce_base = upca_manufacturerCode.Substring(0, manufacturerCodeLength - 1) + upca_productCode.Substring(4) + "4";
                        else
                            upce_base = upca_manufacturerCode.Substring(0, manufacturerCodeLength) + upca_productCode.Substring(4);
                        // The UPC-A check digit is appended unless the caller asked to drop it.
                        upce = upce_base + (removeCheckDigit ? string.Empty : upca_checkDigit);



                    }

                }
            }
            return upce;
        }

        /// <summary>
        /// Handles three script functions: GetBarcode and GetBarcodeText (symbology, literal,
        /// index) and GetBarcodeLiteralList (list name, regex, symbology flag, separator). Names
        /// are matched case-insensitively.
        /// </summary>
        private void EvaluateFunction(object sender, EvaluateFunctionEventArgs e)
        {
            if (string.Compare(e.FunctionName, STR_Func_GetBarcode, true) == 0 || string.Compare(e.FunctionName, STR_Func_GetBarcodeText, true) == 0)
            {
                if (!FreeMode)
                {
                    // GetBarcodeText returns the token's Text, while GetBarcode returns the token
                    // object itself.
                    bool asText = string.Compare(e.FunctionName, STR_Func_GetBarcodeText, true) == 0;

                    // symbology
                    // literal string to match
                    // index offset

                    BarcodeType symbology = 0;
                    // Defaults: symbology 0, a null literal and index -1, where -1 means "search
                    // the current page" and not one position in the document.
                    string literal = null;
                    int index = -1;

                    if (e.FunctionParameters != null)
                    {
                        if (e.FunctionParameters.Count > 0)
                        {
                            try
                            {
                                //* support for Symbology
                                object symbologyParamObject = e.FunctionParameters.GetParameter(1);
                                // The first parameter can be a symbology name parsed into
                                // BarcodeType; an empty string or an unknown name leaves symbology
                                // at 0.
                                if (symbologyParamObject is string)
                                {
                                    string symbologyParamString = (string)symbologyParamObject;
                                    BarcodeType selectedBCType;
                                    if (!string.IsNullOrEmpty(symbologyParamString) && Enum.TryParse<BarcodeType>(symbologyParamString, out selectedBCType))
                                        symbology = selectedBCType;
                                }
                                else if (symbologyParamObject is BarcodeType || symbologyParamObject is int || symbologyParamObject is uint || symbologyParamObject is long || symbologyParamObject is ulong)
                                {
                                    // when passing an int or we are in the case of GetBarcode(1)

                                    if (e.FunctionParameters.Count == 1 && (symbologyParamObject is int || symbologyParamObject is uint || symbologyParamObject is long || symbologyParamObject is ulong))
                                    {
                                        #region Return Barcode at absolute position

                                        try
                                        {
                                            int onepointoffsetOfBarcodeTokenToExtract = Convert.ToInt32(symbologyParamObject);

                                            // The page being processed comes first, then the
                                            // request's current page, then the document's list.
                                            ScanToPDFPage currentOrDocumentPage = currentPage;
                                            if (currentPage == null)
                                                currentOrDocumentPage = e.CurrentPage;

                                            List<IBarcodeToken> barcodeTokens = null;

                                            if (currentOrDocumentPage != null)
                                                barcodeTokens = currentOrDocumentPage.BarcodeList;
                                            else if (e.Document != null)
                                                barcodeTokens = e.Document.BarcodeList;

                                            // An out-of-range position does not return here. It
                                            // falls through to the general lookup with symbology
                                            // 0, which stays unfiltered.
                                            if (barcodeTokens != null && onepointoffsetOfBarcodeTokenToExtract > 0 && onepointoffsetOfBarcodeTokenToExtract <= barcodeTokens.Count)
                                            {
                                                IBarcodeToken barcodeTokenToExtract = barcodeTokens[onepointoffsetOfBarcodeTokenToExtract - 1];

                                                if (asText)
                                                {
                                                    string barcodeText = barcodeTokenToExtract != null ? barcodeTokenToExtract.Text : null;
                                                    e.Value = barcodeText;
                                                    e.HasValue = barcodeText != null;
                                                }
                                                else
                                                {
                                                    e.Value = barcodeTokenToExtract;
                                                    e.HasValue = barcodeTokenToExtract != null;
                                                }

                                                return;
                                            }
                                        }
                                        catch { }
                                        #endregion
                                    }
                                    else
                                        symbology = (BarcodeType)symbologyParamObject;
                                }
                            }
                            catch { }

                            // The second parameter is the literal passed to
                            // GetFirstAvailableBarcodeToken.
                            literal = e.FunctionParameters.GetStringParameter(2);

                            // support for index
                            try
                            {
                                if (e.FunctionParameters.Count >= 3)
                                {
                                    // The index must arrive as a boxed long. Any other type makes
                                    // the cast throw and the catch leaves index at -1. A 1-based
                                    // value of 1 or more becomes 0-based; 0 or less becomes -1.
                                    index = (int)(long)e.FunctionParameters.GetParameter(3);
                                    if (index > 0)
                                        index--;
                                    else
                                        index = -1;
                                }
                            }
                            catch { }
                        }
                    }

                    ScanToPDFPage evalPage = null;
                    // Only index -1 searches a page. A real index leaves evalPage null so the
                    // document lookup below uses it, for example GetBarcode("", "", 3) asking for
                    // document index 2.
                    if (index == -1)
                    {
                        evalPage = currentPage;
                        if (currentPage == null)
                            evalPage = e.CurrentPage;
                    }

                    if (evalPage != null)
                    {
                        if (evalPage.HasBarcode)
                        {
                            // A page without barcodes leaves HasValue untouched, so another
                            // handler can still answer.
                            IBarcodeToken barcodeTokenResult = evalPage.GetFirstAvailableBarcodeToken(symbology, literal);
                            if (asText)
                            {
                                string barcodeText = barcodeTokenResult != null ? barcodeTokenResult.Text : null;
                                e.Value = barcodeText;
                                e.HasValue = barcodeText != null;
                            }
                            else
                            {
                                e.Value = barcodeTokenResult;
                                e.HasValue = barcodeTokenResult != null;
                            }

                        }
                    }
                    else if (e.Document != null && e.Document.HasBarcode)
                    {
                        // The document is searched only if no page was chosen and it reports
                        // barcodes.
                        IBarcodeToken barcodeTokenResult = e.Document.GetFirstAvailableBarcodeToken(symbology, literal, index);
                        if (asText)
                        {
                            string barcodeText = barcodeTokenResult != null ? barcodeTokenResult.Text : null;
                            e.Value = barcodeText;
                            e.HasValue = barcodeText != null;
                        }
                        else
                        {
                            e.Value = barcodeTokenResult;
                            e.HasValue = barcodeTokenResult != null;
                        }
                    }
                }


            }
            else if (string.Compare(e.FunctionName, STR_Func_GetBarcodeLiteralList, true) == 0)
            {
                // GetBarcodeLiteralList is answered even in free mode; it does not check FreeMode.
                string listName = e.FunctionParameters.GetStringParameter(1);
                string captureRegexString = e.FunctionParameters.GetStringParameter(2);
                object symbologyParameter = e.FunctionParameters.GetParameter(3);
                string separator = e.FunctionParameters.GetStringParameter(4);
                bool symbology = false;

                if (symbologyParameter != null)
                {
                    try
                    {
                        // A symbology parameter that cannot be read as a boolean leaves the flag
                        // false.
                        symbology = Convert.ToBoolean(symbologyParameter);
                    }
                    catch { }
                }

                Regex captureRegEx = null;
                if (!string.IsNullOrEmpty(captureRegexString))
                {
                    try
                    {
                        // An invalid regex is traced and the list is built with no regex (null)
                        // and not rejected.
                        captureRegEx = new Regex(captureRegexString);
                    }
                    catch (Exception ex)
                    {
                        if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                            this.ScanToPDFInstance.WriteLine(this.InternalName, string.Format(@"Exception raised in {0} evaluating regex {1}" + "\n" + "{2}", PlugInMain.STR_Func_GetBarcodeLiteralList, captureRegexString, ex.Message));
                    }
                }

                if (e.Document != null)
                {
                    // The document is preferred over the page; the page overload takes no
                    // separator.
                    e.Value = e.Document.GetBarcodeLiteralList(listName, captureRegEx, symbology, separator);
                    e.HasValue = e.Value != null;
                }
                else if (e.CurrentPage != null)
                {
                    e.Value = e.CurrentPage.GetBarcodeLiteralList(listName, captureRegEx, symbology);
                    e.HasValue = e.Value != null;
                }
            }

        }


        private const string STR_Func_GetBarcode = @"GetBarcode";
        private const string STR_Func_GetBarcodeText = @"GetBarcodeText";
        private const string STR_Func_GetBarcodeLiteralList = @"GetBarcodeLiteralList";
        #endregion
        

        #endregion

        #region Core Processing
        #region Validation processing

        /// <summary>
        /// Recognition tasks started since the last PostCapture hand-over; CaptureStart and
        /// GetTasksToWaitFor replace the list.
        /// </summary>
        private List<Task> bcTasks = null;
        private ToolStripMenuItem menuManualEditBarcodes = null;
        private LimitedConcurrencyLevelTaskScheduler bcRecognitionTaskScheduler = null;
        /// <summary>
        /// Set only while ProcessBitmap runs. Script code run from inline recognition therefore
        /// sees this page through GetVariableValue and EvaluateFunction.
        /// </summary>
        private ScanToPDFPage currentPage = null;

        private void CaptureStart(object sender, ImageCaptureEventArgs e)
        {
            // Every capture starts with an empty task list and no remembered barcode orientation.
            bcTasks = new List<Task>();

            currentAutoOrientationUsingBC = 0;
            // A host global variable decides whether recognition also runs on the
            // preprocess-bitmap event for this capture.
            object barcodeRecognitionRequired = e.ScanToPDFInstance.GlobalVars.Read(__STR_PreProcessBarcodeRecognition);
            PreprocessBitmapBCRecognition = Convert.ToBoolean(barcodeRecognitionRequired);
        }

        BarcodeEdit floatingWindow;

        /// <summary>
        /// Backed by the persisted setting, so the window's visibility survives restarts. Setting
        /// it also syncs the menu check mark and shows or disposes the window.
        /// </summary>
        internal bool ShowBarcodeEdit
        {
            get { return this.PlugInSettings.ShowBarcodeEditFloatingWindow; }
            set
            {
                this.PlugInSettings.ShowBarcodeEditFloatingWindow = value;
                if (this.menuManualEditBarcodes != null)
                    this.menuManualEditBarcodes.Checked = value;

                ShowBarcodeEditWindow(value);
            }
        }

        ScanToPDFPage _FloatingWindowPage;

        /// <summary>
        /// Page shown in the floating editor. Setting null hides the window without changing the
        /// setting, so the next selected page opens it again.
        /// </summary>
        internal ScanToPDFPage FloatingWindowPage
        {
            get
            {
                return _FloatingWindowPage;
            }
            set
            {
                _FloatingWindowPage = value;

                ShowBarcodeEditWindow(ShowBarcodeEdit && value != null);
            }
        }

        ScanToPDF.Plugin.BarcodeRecognition.Forms.DiscoveryResults _DiscoveryResults = null;

        /// <summary>
        /// With IncludeUnsupportedBarcodeTypes, every BarcodeType enum value is returned. Otherwise
        /// a temporary engine of the given supplier is asked for its supported types and disposed
        /// by the using block.
        /// </summary>
        internal List<BarcodeType> GetListOfPossibleBarcodeType(bool IncludeUnsupportedBarcodeTypes = false, BarcodeEngineType barcodeEngineSupplier = BarcodeEngineType.DTK)
        {
            List<BarcodeType> retVal = null;
            if (IncludeUnsupportedBarcodeTypes)
            {
                retVal = new List<BarcodeType>();
                var values = Enum.GetValues(typeof(BarcodeType));
                foreach (BarcodeType t in values)
                    retVal.Add(t);
            }
            else
                using (IBarcodeRecognitionEngine supportedTypesEngine = BarcodeEngineFactory.Create(this, barcodeEngineSupplier))
                    retVal = supportedTypesEngine.SupportedBarcodeTypes(true);
            return retVal;
        }

        /// <summary>
        /// Discovery: runs recognition on one page once with defaults and once for each child
        /// element of the discovery XML, and collects a result set for each pass that found
        /// barcodes. Returns null when no pass found any.
        /// </summary>
        internal async System.Threading.Tasks.Task<List<BCResultSet>> DetermineOptimalBCSettings(ScanToPDFPage page)
        {
            List<BCResultSet> results = null;

            IBarcodeRecognitionEngine barcodeEngine = BarcodeEngineFactory.Create(this, this.BarcodeEngineSupplier);
            if (barcodeEngine != null)
            {
                if (barcodeEngine.IsEngineAvailable())
                {
                    BarcodeRecognitionSettings bcSettings = null;

                    #region get Optimal processing table
                    Stream barcodeXMLStream = null;
                    // A BarcodeDiscovery.xml beside the plug-in overrides the copy embedded as a
                    // resource.
                    string barcodeDiscoveryXmlPath = Path.Combine(PlugInFolder, @"BarcodeDiscovery.xml");
                    if (!string.IsNullOrEmpty(barcodeDiscoveryXmlPath) && File.Exists(barcodeDiscoveryXmlPath))
                    {
                        try
                        {
                            barcodeXMLStream = new FileStream(barcodeDiscoveryXmlPath, FileMode.Open, FileAccess.Read);
                        }
                        catch (Exception ex2)
                        {
                            if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                                this.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("{0} Cannot open (BarcodeDiscovery) stream for {1}\n Exception: {2}", this.BarcodeEngineSupplier, barcodeDiscoveryXmlPath, ex2.Message));
                        }
                    }
                    else
                        barcodeXMLStream = this.GetType().Assembly.GetManifestResourceStream(@"ScanToPDF.Plugin.BarcodeRecognition.Resources.BarcodeDiscovery.xml");

                    XmlDocument filter = new XmlDocument();
                    if (barcodeXMLStream != null)
                    {
                        try
                        {
                            filter.Load(barcodeXMLStream);
                        }
                        catch (Exception ex)
                        {
                            if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                                this.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("{0} Cannot load TokenAnalysisBluePrint xml from {1}\n Exception: {2}", this.BarcodeEngineSupplier, barcodeDiscoveryXmlPath, ex.Message));
                        }
                        // The stream is closed whether or not parsing succeeded. A parse failure
                        // leaves the document empty, so no passes run.
                        barcodeXMLStream.Close();
                    }
                    #endregion

                    if (filter.DocumentElement != null && filter.DocumentElement.HasChildNodes)
                    {
                        bcSettings = new BarcodeRecognitionSettings(this);
                        BarcodeRecognitionParameters discoverySettings = new BarcodeRecognitionParameters();
                        // One settings object and one parameter set are reused for every pass; the
                        // loop resets and reloads the parameters before each run.
                        bcSettings.SetPassSpecificBarcodeRecognitionParameters(0, discoverySettings);

                        // Passes run from 0 to the child count inclusive: pass 0 uses defaults and
                        // pass N uses child N-1. Three child elements give four passes.
                        int maxPasses = filter.DocumentElement.ChildNodes.Count;
                        int passInc = 0;

                        while (passInc <= maxPasses)
                        {
                            RecognitionResult oicErr = RecognitionResult.OK;

                            List<BarcodeToken> barcodeList = null;

                            //Default parameters
                            discoverySettings.SetDefaults();
                            // Casting UInt32.MaxValue sets every flag bit, so each pass searches
                            // for all barcode types unless the XML element narrows it.
                            discoverySettings.BarcodeType = (BarcodeType)System.UInt32.MaxValue;

                            string discoveryIdentifierKey = string.Empty;
                            if (passInc != 0)
                            {
                                discoverySettings.UseAdvancedParameters = true;

                                XmlNode discoveryNode = null;
                                if (passInc > 0)
                                {
                                    discoveryNode = filter.DocumentElement.ChildNodes[passInc - 1];
                                    if (discoveryNode == null)
                                        break;

                                    // The element's inner XML becomes the key that names this pass
                                    // in its result set.
                                    discoveryIdentifierKey = ((XmlElement)((XmlElement)discoveryNode)).InnerXml;
                                    discoverySettings.ImportSpecificsFromXmlElement(((XmlElement)((XmlElement)discoveryNode)));
                                }
                            }

                            BCResultSet resultSet = new BCResultSet(bcSettings, discoveryIdentifierKey);
                            try
                            {
                                // The synchronous engine call runs on a thread-pool thread so the
                                // UI thread stays free while each pass is awaited.
                                oicErr = await Task.Run(() => barcodeEngine.DoRecognizeBarCodes(this.ScanToPDFInstance.CancellationToken, page, bcSettings, out barcodeList));
                            }
                            catch (Exception ex)
                            {
                                if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                                    this.ScanToPDFInstance.WriteLine(this.InternalName, "Error performing barcode recognition " + ex.Message);
                                oicErr = RecognitionResult.Error;
                            }
                            if (oicErr == RecognitionResult.OK && barcodeList != null && barcodeList.Count > 0)
                            {
                                if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                                    this.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("{0} barcode returned", barcodeList.Count));
                                                                
                                // Only passes that succeeded with at least one barcode are kept.
                                resultSet.SetResult(barcodeList);

                                if (results == null)
                                    results = new List<BCResultSet>();

                                results.Add(resultSet);
                                                                
                            }
                            else if (this.ScanToPDFInstance.TraceSwitch.TraceError && oicErr != RecognitionResult.OK)
                                this.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("Error performing barcode recognition OICErr={0}", oicErr));
                            
                            passInc++;
                        }
                    }

                }
                // The engine is disposed after the last pass, and also when it reports itself
                // unavailable.
                barcodeEngine.Dispose();
            }
            else if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                this.ScanToPDFInstance.WriteLine(this.InternalName, "Engine is missing");

            return results;
        }

        /// <summary>
        /// Reuses the results form unless it was disposed. It shows whichever result set
        /// BCResultSetComparer sorts first, and docks the form to the top of the panel.
        /// </summary>
        private void DisplayOptimalResults(IClientAreaPanel clientAreaPanel, List<BCResultSet> results)
        {
            if (_DiscoveryResults == null || _DiscoveryResults.IsDisposed)
                _DiscoveryResults = new Forms.DiscoveryResults();


            if (results != null && results.Count > 0 && _DiscoveryResults != null)
            {
                results.Sort(new BCResultSetComparer());

                _DiscoveryResults.SetResult(this, results[0]);
            }

            if (clientAreaPanel != null && this._DiscoveryResults != null)
            {
                _DiscoveryResults.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                _DiscoveryResults.Dock = DockStyle.Top;

                clientAreaPanel.AddClientControls(_DiscoveryResults);
            }
        }

        /// <summary>
        /// Sets each entry's check state from a flags value. Entries hold
        /// KeyValuePair&lt;BarcodeType, string&gt;. With bcType = A|B, A becomes Checked, C
        /// Unchecked, and a type missing from bcTypes Indeterminate.
        /// </summary>
        internal static void SetComboBox(List<BarcodeType> bcTypes, CheckedListBoxEx checkedListBoxEx, BarcodeType bcType)
        {
            for (int inc = 0; inc < checkedListBoxEx.Items.Count; inc++)
            {
                KeyValuePair<BarcodeType, string> kvPair = (KeyValuePair<BarcodeType, string>)checkedListBoxEx.Items[inc];

                CheckState chkState = System.Windows.Forms.CheckState.Indeterminate;

                if (bcTypes.Contains(kvPair.Key))
                    chkState = (bcType & kvPair.Key) == 0 ? CheckState.Unchecked : CheckState.Checked;

                checkedListBoxEx.SetItemCheckState(inc, chkState);
            }
        }

        /// <summary>
        /// Copies a discovery result into the first-pass settings, saves them to the current
        /// settings file and reloads an open property page so it shows the new values.
        /// </summary>
        internal void ApplyDiscoverySettings(BCResultSet bcResultSet)
        {
            BarcodeRecognitionParameters captureSettings = this.PlugInSettings.GetPassSpecificBarcodeRecognitionSettings(0);
            if (captureSettings != null)
            {
                captureSettings.SetFrom(bcResultSet);

                string xmlPath = this.GetCurrentSettingsFilePath();
                this.PlugInSettings.SaveToXMLFile(xmlPath);

                if (this.PropertyPage != null)
                    PropertyPage.LoadData();
            }
        }

        #endregion

        #region UI Support
        
        /// <summary>
        /// Acts only on the view-building trigger. It adds the localised editing entry to the Pages
        /// menu and then re-applies the saved window setting so the window reappears if it was
        /// open.
        /// </summary>
        private void BuildUI(object sender, UIEventArgs e)
        {

            if (e.EventTriggerId == EventTriggerId.BuildUIView)
            {
                ToolStripMenuItem menuPages = this.ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.MenuPages) as ToolStripMenuItem;
                if (menuPages != null)
                {
                    menuPages.Visible = true;

                    menuManualEditBarcodes.Text = e.ScanToPDFInstance.Localiser.ResourceString(@"BarcodeRecognition.Menu.ManualEditBarcodes");
                    menuManualEditBarcodes.Checked = this.ShowBarcodeEdit;
                    menuManualEditBarcodes.Enabled = base.PlugInSettings.ShowEditBarcodesOnViewMenu;

                    try
                    {
                        // The Add is wrapped so a failure to add the entry does not stop the
                        // window setup below.
                        menuPages.DropDownItems.Add(menuManualEditBarcodes);
                    }
                    catch { }

                }

                this.ShowBarcodeEdit = base.PlugInSettings.ShowBarcodeEditFloatingWindow;

                SetupBarcodeEditing();
            }

        }

        bool _FreeMode = false;
        public bool FreeMode
        {
            get
            {
                return _FreeMode;
            }
            set
            {
                _FreeMode = value;

                // Free mode hides the manual-editing menu entry; leaving free mode shows it again.
                if (menuManualEditBarcodes != null)
                    menuManualEditBarcodes.Visible = !FreeMode;
            }
        }

        bool _MultiPassMode = false;
        public bool MultiPassMode
        {
            get
            {
                return _MultiPassMode;
            }
            set
            {
                _MultiPassMode = value;
            }
        }

        private ToolStripMenuItem menuBarcodeDiscovery = null;

        private void BuildThumbnailMenu(object sender, BuildMenuEventArgs e)
        {
            // Acts only when the page-thumbnail context menu is built. The Contains check stops
            // the discovery entry from being added twice when the menu is rebuilt.
            if (e.EventTriggerId != EventTriggerId.BuildMenuPageThumbnailPane)
                return;

            ContextMenuStrip menuPages = e.ContextMenu;

            if (menuPages != null)
            {
                e.ShowSelectDocument = true;

                if (!menuPages.Items.Contains(this.menuBarcodeDiscovery))
                    menuPages.Items.Add(this.menuBarcodeDiscovery);
            }
        }


        /// <summary>
        /// Toggles a manual document break on the page under the last hit point, then asks plug-ins
        /// to refresh the visualisation.
        /// </summary>
        private void ToggleManualDocumentBreak(object sender, EventArgs e)
        {
            ScanToPDFPage page = this.ScanToPDFInstance.ScanToPDFUI.MainView.GetHitPage();
            if (page != null)
            {
                page.ManualDocumentBreak = !page.ManualDocumentBreak;
                this.ScanToPDFInstance.TriggerPlugInMessage(@"RefreshVisualisation", null);
            }
        }


        /// <summary>
        /// Toggles the break-prevention flag on the page under the hit point, then triggers the
        /// same refresh message.
        /// </summary>
        private void TogglePreventDocumentBreak(object sender, EventArgs e)
        {
            ScanToPDFPage page = this.ScanToPDFInstance.ScanToPDFUI.MainView.GetHitPage();
            if (page != null)
            {
                page.PreventDocumentBreak = !page.PreventDocumentBreak;
                this.ScanToPDFInstance.TriggerPlugInMessage(@"RefreshVisualisation", null);
            }
        }


        /// <summary>
        /// Variable names taken from the capture regex; the host reads this instance through
        /// DynamicVariablesDictionary.
        /// </summary>
        internal List<string> DynamicVariables = new List<string>();

        private void ActualiseDynamicVariables()
        {
            DynamicVariables.Clear();

            // In free mode, or before settings exist, the list stays empty.
            if (this.PlugInSettings != null && !this.FreeMode)
                DynamicVariables.AddRange(this.PlugInSettings.GetDynamicVariablesFromCaptureRegex());


        }


        private void SetupBarcodeEditing()
        {
            if (floatingWindow != null)
                floatingWindow.RefreshCommandsEnableStatus();
        }

        /// <summary>
        /// True creates the window if needed and shows the current page; false disposes the window,
        /// so the next show builds a new one.
        /// </summary>
        private void ShowBarcodeEditWindow(bool flag)
        {
            if (flag)
            {
                if (floatingWindow == null || floatingWindow.IsDisposed)
                    floatingWindow = CreateFloatingWindow();

                if (floatingWindow != null)
                {
                    // Windows Forms controls must be touched on the thread that created them, so
                    // calls from other threads go through Invoke.
                    if (floatingWindow.InvokeRequired)
                        floatingWindow.Invoke((System.Windows.Forms.MethodInvoker)delegate ()
                        {
                            SetupBarcodeEditing();
                            floatingWindow.Page = FloatingWindowPage;
                        });
                    else
                    {
                        SetupBarcodeEditing();
                        floatingWindow.Page = FloatingWindowPage;
                    }
                }

            }
            else if (floatingWindow != null && !floatingWindow.IsDisposed)
                floatingWindow.Dispose();
        }

        private void SelectPage(object sender, ImageEventArgs e)
        {
            // The page change goes through the host's UI action so the floating-window updates run
            // in the UI context.
            e.ScanToPDFInstance.ScanToPDFUI.ExecuteUIAction(delegate ()
            {
                FloatingWindowPage = e.Page;
            });
        }

        /// <summary>
        /// The clone receives new token objects built from each source token. The loop casts every
        /// entry to BarcodeToken.
        /// </summary>
        private void ClonePage(object sender, ClonePageEventArgs e)
        {
            if (e.SourcePage != null && e.ClonePage != null && e.SourcePage.BarcodeList != null)
            {
                List<IBarcodeToken> cloneBarcodeTokenList = new List<IBarcodeToken>();
                foreach (BarcodeToken bc in e.SourcePage.BarcodeList)
                {
                    BarcodeToken clonedToken = new BarcodeToken(bc);
                    cloneBarcodeTokenList.Add(clonedToken);
                }

                e.ClonePage.AddBarcodeTokens(cloneBarcodeTokenList);

            }
        }

        /// <summary>
        /// Builds the editing window hidden, restores its saved bounds or falls back to 30,30 with
        /// size 300 by 200, and attaches it to the common instrument panel.
        /// </summary>
        private BarcodeEdit CreateFloatingWindow()
        {
            BarcodeEdit fltWindow = new BarcodeEdit(this);
            fltWindow.Visible = false;

            fltWindow.FormClosed += delegate (object sender, FormClosedEventArgs e)
            {
                // Closing the window by hand persists the off state and bounds, unticks the menu
                // entry and detaches the window from the host UI.
                this.PlugInSettings.ShowBarcodeEditFloatingWindow = false;

                if (this.menuManualEditBarcodes != null)
                    this.menuManualEditBarcodes.Checked = false;

                this.PlugInSettings.BarcodeEditFloatingWindowPosition = new Rectangle(fltWindow.Location, fltWindow.Size);

                this.ScanToPDFInstance.ScanToPDFUI.DetachFloatingObject(fltWindow);
            };

            if (this.PlugInSettings.BarcodeEditFloatingWindowPosition.IsEmpty)
            {
                fltWindow.Location = new Point(30, 30);
                fltWindow.Size = new Size(300, 200);
            }
            else
            {
                fltWindow.Location = this.PlugInSettings.BarcodeEditFloatingWindowPosition.Location;
                fltWindow.Size = this.PlugInSettings.BarcodeEditFloatingWindowPosition.Size;
            }

            this.ScanToPDFInstance.ScanToPDFUI.AttachFloatingObject(fltWindow, UIClientArea.CommonInstrumentPanel);
            fltWindow.Page = this.FloatingWindowPage;

            return fltWindow;
        }

        #endregion
        #region Engine mgmt processing

        /// <summary>
        /// Set in the constructor and Load from command-line flags and read by every engine
        /// creation.
        /// </summary>
        public BarcodeEngineType BarcodeEngineSupplier { get; private set; }

        /// <summary>
        /// Recognition runs inline whenever auto-orientation or barcode repetition is on. Those
        /// features read the page's barcodes right after recognition, or rely on the previous
        /// page's result, so they cannot wait for a background task.
        /// </summary>
        internal bool UseTasks
        {
            get
            {
                return this.PlugInSettings.AutoOrientationOnBarcodePage ||
                    this.PlugInSettings.AutoOrientationOnSubsequentPages ||
                   this.PlugInSettings.RepeatBarcodeOnSubsequentPages ?
                   false : this.ScanToPDFInstance.UseTasks;
            }
        }

        /// <summary>
        /// Last non-zero orientation found from a barcode in this capture, reused for later pages;
        /// CaptureStart resets it to 0.
        /// </summary>
        int currentAutoOrientationUsingBC = 0;
        const string __STR_PreProcessBarcodeRecognition = @"PreprocessBitmapBCRecognition";

        bool PreprocessBitmapBCRecognition = false;

        /// <summary>
        /// Runs recognition on preprocessed bitmaps only when the capture enabled it through the
        /// host global variable.
        /// </summary>
        private void PreprocessBitmapBCData(object sender, ImagesEventArgs e)
        {
            if (e.EventTriggerId == EventTriggerId.PreprocessBitmap)
            {
                if (PreprocessBitmapBCRecognition)
                {
                    PerformBCRecognition(e);
                }
            }
        }

        /// <summary>
        /// Main per-page handler for scanned bitmaps and captured files. It skips inactive plug-ins
        /// and pages already recognised, runs recognition inline or as a task, and then applies
        /// barcode-based rotation to captured files.
        /// </summary>
        private void ProcessBitmap(object sender, ImageEventArgs e)
        {
            if (!base.IsActive)
            {
                if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    this.ScanToPDFInstance.WriteLine(this.InternalName, string.Format(@"Plugin disabled -> Skip [{1}] ({0})",
                        e.ScanToPDFInstance.DocumentProfile, @"DocumentVisualisation"));

                return;
            }

            if (e.Page.BarcodeRecognitionHasBeenPerformed)
            {
                if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    this.ScanToPDFInstance.WriteLine(this.InternalName, "Recognition has already been performed (skip)");
            }
            else
            {

                bool performRecognition = true;

                // With the file-only setting or the BCOnFile flag, scanner bitmaps are skipped and
                // only the capture-file trigger runs recognition.
                if (this.PlugInSettings.ProcessOnlyFile || Convert.ToBoolean(this.ScanToPDFInstance.CommandLineArguments[@"BCOnFile"]))
                {
                    if (e.EventTriggerId != EventTriggerId.CaptureFile)
                        performRecognition = false;
                }

                if (performRecognition)
                {

                    currentPage = e.Page;

                    Action taskAction = delegate
                    {
                        PerformBCRecognition(e);
                    };

                    // The page is marked before recognition starts, so a second event for the same
                    // page is skipped even while its task is still queued.
                    e.Page.BarcodeRecognitionHasBeenPerformed = true;

                    if (UseTasks)
                    {
                        // No task is started once cancellation is requested, so that page gets no
                        // recognition.
                        if (!e.ScanToPDFInstance.CancellationToken.IsCancellationRequested)
                        {
                            Task recognitionTask = new Task(taskAction, e.ScanToPDFInstance.CancellationToken, TaskCreationOptions.None);
                            if (bcRecognitionTaskScheduler != null)
                                recognitionTask.Start(bcRecognitionTaskScheduler);
                            else
                                recognitionTask.Start();

                            bcTasks.Add(recognitionTask);
                        }
                    }
                    else
                        PerformBCRecognition(e);
                }
                else if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    this.ScanToPDFInstance.WriteLine(this.InternalName, "!RecognitionEnabled (skip)");
            }

            // Cleared for every page, so variable lookups outside this handler fall back to the
            // request's page or document.
            currentPage = null;

            // Rotation applies only to captured files outside free mode with barcode-page
            // auto-orientation on; recognition has already run inline there because UseTasks is
            // false.
            if (e.EventTriggerId == EventTriggerId.CaptureFile && !FreeMode && this.PlugInSettings.AutoOrientationOnBarcodePage)
            {
                int currentAutoOrientation = 0;
                currentAutoOrientation = WorkOutFromPage(e.Page);

                if (currentAutoOrientation != 0)
                {
                    currentAutoOrientationUsingBC = currentAutoOrientation;
                    if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                        this.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("Detected BC AutoOrientation = {0}", currentAutoOrientation));
                }

                if (currentAutoOrientationUsingBC != 0)
                {
                    // A page with its own orientation barcode is rotated by its own angle. A page
                    // without one reuses the remembered angle only if subsequent-page orientation
                    // is on. For example, page 1 detects 90 and page 2 has none, so page 2 is also
                    // rotated by 90.
                    if ((this.PlugInSettings.AutoOrientationOnBarcodePage && currentAutoOrientation != 0)
                        || this.PlugInSettings.AutoOrientationOnSubsequentPages && currentAutoOrientation == 0)
                    {

                        if (currentAutoOrientationUsingBC != 0)
                        {
                            RotateFlipType rotateFlipType = RotateFlipType.RotateNoneFlipNone;

                            // Only 90, 180 and 270 map to a rotation; any other remembered value
                            // gives no rotation.
                            if (currentAutoOrientationUsingBC == 90)
                                rotateFlipType = RotateFlipType.Rotate90FlipNone;
                            else if (currentAutoOrientationUsingBC == 270)
                                rotateFlipType = RotateFlipType.Rotate270FlipNone;
                            else if (currentAutoOrientationUsingBC == 180)
                                rotateFlipType = RotateFlipType.Rotate180FlipNone;

                            e.Page.Rotate(rotateFlipType);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Returns the rotation suggested by the first barcode that passes the type filter and the
        /// optional regex, or 0 when none passes.
        /// </summary>
        private int WorkOutFromPage(ScanToPDFPage page)
        {
            int detectedAutoOrientation = 0;

            if (page.HasBarcode)
            {
                Regex orientationRegex = null;
                if (!string.IsNullOrEmpty(this.PlugInSettings.RequiredRegexMatchForAutoOrientation))
                {
                    try
                    {
                        orientationRegex = new Regex(this.PlugInSettings.RequiredRegexMatchForAutoOrientation);
                    }
                    catch (Exception ex)
                    {
                        if (ScanToPDFInstance.TraceSwitch.TraceError)
                            ScanToPDFInstance.WriteLine(this.InternalName, string.Format("Exception raised building AutoOrientation regex '{0}'\n{1}", this.PlugInSettings.RequiredRegexMatchForAutoOrientation, ex.Message));
                    }
                }

                foreach (IBarcodeToken bct in page.BarcodeList)
                {
                    bool barcodeTypeAccepted = true;
                    // A zero type mask accepts every barcode type; otherwise the token's type must
                    // share at least one flag with the mask.
                    if (this.PlugInSettings.RequiredTypesForAutoOrientation != 0)
                    {
                        barcodeTypeAccepted = (bct.Type & this.PlugInSettings.RequiredTypesForAutoOrientation) != 0;
                    }

                    if (barcodeTypeAccepted)
                    {
                        if (orientationRegex != null)
                            barcodeTypeAccepted = orientationRegex.IsMatch(bct.Text);

                        if (barcodeTypeAccepted)
                        {
                            switch (bct.Direction)
                            {
                                // Read direction to correction angle: Forward gives 270,
                                // RightSideUp 180, Backwards 90, and UpsideDown or anything else
                                // 0.
                                case BarcodeDirection.Forward:
                                    {
                                        detectedAutoOrientation = 270;
                                    }
                                    break;
                                case BarcodeDirection.RightSideUp:
                                    {
                                        detectedAutoOrientation = 180;
                                    }
                                    break;
                                case BarcodeDirection.Backwards:
                                    {
                                        detectedAutoOrientation = 90;
                                    }
                                    break;
                                case BarcodeDirection.UpsideDown:
                                default:
                                    {
                                        detectedAutoOrientation = 0;
                                    }
                                    break;
                            }
                            // Leaves the loop after the first accepted barcode, so later barcodes
                            // cannot change the angle.
                            break;
                        }
                    }
                }


            }

            return detectedAutoOrientation;
        }

        /// <summary>
        /// Repetition state: how many pages in a row have reused the last found list, and that
        /// list; a page with its own barcodes resets both.
        /// </summary>
        int repeatCount = 0;
        List<BarcodeToken> repeatBarcodeList = null;

        internal IBarcodeToken CurrentBarcodeToken;

        /// <summary>
        /// Creates an engine for this call, recognises the page with the plug-in settings, stores
        /// any tokens on the page and runs the action script. On failure or an empty result it may
        /// repeat the previous list. Returns true only when barcodes were found.
        /// </summary>
        private bool PerformBCRecognition(ImageEventArgs e)
        {
            bool barcodeFoundAndAdded = false;
            if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                this.ScanToPDFInstance.WriteLine(this.InternalName, "ProcessBitmap -> PerformBarcodeRecognition");


            IBarcodeRecognitionEngine barcodeEngine = BarcodeEngineFactory.Create(this, this.BarcodeEngineSupplier);
            if (barcodeEngine != null)
            {
                if (barcodeEngine.IsEngineAvailable())
                {
                    RecognitionResult oicErr = RecognitionResult.OK;

                    List<BarcodeToken> barcodeList = null;
                    try
                    {
                        // Exceptions from the engine are traced and treated as an Error result, so
                        // the repeat logic below still runs.
                        oicErr = barcodeEngine.DoRecognizeBarCodes(e.ScanToPDFInstance.CancellationToken, e.Page, this.PlugInSettings, out barcodeList);
                    }
                    catch (Exception ex)
                    {
                        if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                            this.ScanToPDFInstance.WriteLine(this.InternalName, "Error performing barcode recognition " + ex.Message);
                        oicErr = RecognitionResult.Error;
                    }


                    if (oicErr == RecognitionResult.OK && barcodeList != null && barcodeList.Count > 0)
                    {
                        if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                            this.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("{0} barcode returned", barcodeList.Count));

                        barcodeFoundAndAdded = true;

                        e.Page.AddBarcodeTokens(barcodeList);

                        repeatCount = 0;
                        repeatBarcodeList = barcodeList;

                        // After the loop CurrentBarcodeToken is the last token found, which is
                        // what %Barcode% and the action-script trace see.
                        foreach (BarcodeToken bct in barcodeList)
                        {
                            this.CurrentBarcodeToken = bct;

                            if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                                this.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("bc={0} at pos={1}", bct.Text, bct.Coordinates));
                        }

                        // The action script is evaluated once per page, not once per barcode, with
                        // the page set as its context.
                        if (!string.IsNullOrEmpty(this.PlugInSettings.ActionScript))
                        {
                            if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                                this.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("Evaluating action script for {0}", this.CurrentBarcodeToken.Text));

                            ExpressionParser expParser = this.ScanToPDFInstance.GetExpressionParser(this.PlugInSettings.ActionScript);

                            if (expParser != null)
                            {
                                expParser.ContextualPage = e.Page;

                                expParser.TryParseScript();
                            }
                        }
                    }
                    else
                    {

                        if (this.ScanToPDFInstance.TraceSwitch.TraceError && oicErr != RecognitionResult.OK)
                            this.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("Error performing barcode recognition OICErr={0}", oicErr));

                        if (this.PlugInSettings.RepeatBarcodeOnSubsequentPages)
                        {
                            bool allowRepeat = true;

                            // A maximum of 0 means unlimited. With a maximum of 2, the two pages
                            // after the last successful one get the remembered list and the third
                            // gets none.
                            if (this.PlugInSettings.RepeatBarcodeOnSubsequentPagesMax != 0 && repeatCount >= this.PlugInSettings.RepeatBarcodeOnSubsequentPagesMax)
                                allowRepeat = false;

                            if (allowRepeat)
                            {
                                repeatCount++;

                                if (repeatBarcodeList != null && repeatBarcodeList.Count > 0)
                                    e.Page.AddBarcodeTokens(repeatBarcodeList);
                            }

                        }

                    }


                }

                // The engine is disposed on every path where it was created, including when it
                // reports itself unavailable.
                barcodeEngine.Dispose();

            }
            else if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                this.ScanToPDFInstance.WriteLine(this.InternalName, "Engine is missing");


            return barcodeFoundAndAdded;
        }

        private void GetTasksToWaitFor(object sender, GetTasksToWaitForEventArgs e)
        {
            // At PostCapture the queued tasks are handed to the host to wait on, with this
            // plug-in's error handler and AutoClear off.
            if (e.EventTriggerId == EventTriggerId.PostCapture)
            {
                if (bcTasks != null && bcTasks.Count > 0)
                {
                    if (e.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                        e.ScanToPDFInstance.WriteLine(this.Name, string.Format("Passing on {0} tasks", bcTasks.Count));

                    e.Tasks.AddRange(bcTasks);

                    e.AutoClear = false;

                    e.AsyncTaskErrorEventHandler = new EventHandler<AsyncTaskErrorEventArgs>(AsyncTaskError);

                    // A fresh list replaces the handed-over one, so those tasks are not passed on
                    // again.
                    bcTasks = new List<Task>();
                }

                // Repetition and the current token are reset at the end of each capture, so
                // nothing carries over into the next batch.
                repeatBarcodeList = null;

                this.CurrentBarcodeToken = null;
            }
        }

        /// <summary>
        /// Marks background recognition errors as handled and traces their message.
        /// </summary>
        private void AsyncTaskError(object sender, AsyncTaskErrorEventArgs e)
        {
            e.Handled = true;

            if (e.ScanToPDFInstance.TraceSwitch.TraceError)
                e.ScanToPDFInstance.WriteLine(this.Name, string.Format("Async BCException: {0}", e.Exception.Message));
        }

        #endregion
        #endregion


        /// <summary>
        /// Handles the discovery menu entry. It shows a blinking wait label in the status area,
        /// awaits discovery on the current page, then removes the label and shows the best result.
        /// </summary>
        async void Discovery(object sender, EventArgs e)
        {
            IClientAreaPanel statusAreaPanel = null;
            System.Windows.Forms.Label _WaitControl = new Label();
            _WaitControl.Font = new Font(FontFamily.GenericSansSerif, 18);

            // This is the Windows Forms timer, whose ticks run on the UI thread, so it can toggle
            // the label's visibility every 700 ms.
            Timer blinkTimer = new Timer();
            blinkTimer.Interval = 700;
            blinkTimer.Tick += delegate (object tsender, EventArgs te)
            {
                _WaitControl.Visible = !_WaitControl.Visible;
            };

            var sttUI = this.ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.StatusFileImageValidationAndBCRecognitionArea);
            if (sttUI != null)
            {
                if (sttUI is IClientAreaPanel)
                {
                    statusAreaPanel = (IClientAreaPanel)sttUI;
                    _WaitControl.Width = statusAreaPanel.Size.Width;
                    _WaitControl.Height = 150;
                    _WaitControl.Text = @"Processing - Please wait...";
                    statusAreaPanel.AddClientControls(_WaitControl);
                    blinkTimer.Start();
                }
            }

            // The await resumes on the UI thread, so the panel and label can be changed directly
            // afterwards.
            List<BCResultSet> results = await DetermineOptimalBCSettings(this.ScanToPDFInstance.ScanToPDFUI.MainView.GetCurrentPage());

            // Results are shown only if the status panel was found; without it discovery still
            // runs but nothing is displayed.
            if (statusAreaPanel != null)
            {
                blinkTimer.Stop();
                statusAreaPanel.RemoveClientControls(_WaitControl);
                _WaitControl.Dispose();
                _WaitControl = null;
                if (results != null && results.Count > 0)
                    DisplayOptimalResults(statusAreaPanel, results);
            }
        }


        #endregion

    }
}
