/*
 * Adds text recognition to captured pages: it picks an OCR engine at load time, runs one
 * background task per captured page on a small dedicated scheduler, and attaches the recognised
 * tokens to each page, turning the page upright when the engine reports a rotation. Captured pages
 * flow from FileCapture through OCRProcessPage, which prepares a file or a cropped bitmap for the
 * engine via GetFileToOCR, and then through the rotation and token-adding step. The queued tasks
 * collect in ocrTasks until the host asks for them through GetTasksToWaitFor; the job counters
 * feed the progress bar. EvaluateFunction serves three script functions: the document's recognised
 * text, a zone recognition with optional pan-and-scan retries, and per-character clean-up against
 * a format mask. The On/Off menu items and the window checkbox all hold the same OCROptionActive
 * state, so BuildUIObjects must run before that state is read or written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Vallator.Core;
using Vallator.Utility;
using Vallator.ToolKit.PDF;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using ScanToPDF.Plugin.OCRRecognition.Gibberish;
using static ScanToPDF.ScanToPDFModule;

namespace ScanToPDF.Plugin.OCRRecognition
{
	public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<OCRRecognitionSettings, OCRSettingsPage, PlugInMain>, IScanToPDFPlugInSettings, ScanToPDF.UI.IPlugIn<OCRRecognitionSettings>, IScanToPDFPlugIn
	{
		/// <summary>
		/// Smallest width, in pixels, that a pan-and-scan "w" command can shrink a zone to; the "h"
		/// command uses INT_MinZoneHeight the same way.
		/// </summary>
		private const int INT_MinZoneWidth = 100;
		private const int INT_MinZoneHeight = 100;

		/// <summary>
		/// These three names are registered with the host in Load, and EvaluateFunction matches
		/// them without regard to case.
		/// </summary>
		public static readonly string STR_Func_GetOCRText = "GetOCRText";
		public static readonly string STR_Func_EnhanceOCRData = "EnhanceOCRData";
		public static readonly string STR_Func_OCRZone = "OCRZone";

		/// <summary>
		/// Built in Load from the TokenAnalysis XML, with one entry per recognised
		/// IsGiberrishIf/IsNotGiberrishIf node; it stays null when no blueprint stream could be
		/// obtained.
		/// </summary>
		internal List<GibberishTest> GibberishTestBluePrint;
		/// <summary>
		/// Both job counters are written from worker threads through Interlocked, are reset by
		/// CaptureStart, and are read by InformScanToPDFofProgress.
		/// </summary>
		private int ctrJobsCompleted;
		private int ctrTotalJobs;
		private string activeString;
		private string inactiveString;
		private string statusBarMessage;
		/// <summary>
		/// The engine chosen by CreateOCREngine; it is shared by every scheduler thread and is the
		/// default engine for function calls.
		/// </summary>
		public IOCREngine ocrEngine;
		/// <summary>
		/// Created lazily on the first queued page and disposed in Unload; each of its threads sets
		/// up and tears down engine state through OnThreadInitialization/OnThreadTermination.
		/// </summary>
		private System.Threading.Tasks.Schedulers.QueuedTaskScheduler ocrTaskScheduler;
		/// <summary>
		/// Tasks queued since the last hand-off; GetTasksToWaitFor passes them to the host and
		/// replaces the list, so no task is handed over twice.
		/// </summary>
		private List<Task> ocrTasks;
		private CheckBox uiWindowCheckBox;
		private ToolStripMenuItem PlugInMainMenuItem;
		private ToolStripMenuItem ocrOptionOnMenuItem;
		private ToolStripMenuItem ocrOptionOffMenuItem;

		#region Class constructor/Destructors

		#region PlugIn Definition

		public PlugInMain() : base(System.Reflection.Assembly.GetExecutingAssembly(), "OCRRecognition", "OCR Recognition", ScanToPDFModuleID.OCR, true, true) { }

		#endregion

		#region PlugIn Events

		/// <summary>
		/// Runs each set-up step in its own try block, so a failure is only traced and the later
		/// steps still run. The order matters: settings come before CreateOCREngine (Initialise
		/// reads the Silent flag), and BuildUIObjects comes before EnableMe and OCROptionActive,
		/// which use the controls it creates.
		/// </summary>
		public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
		{
			base.Load(sender, plugInLoadEventArgs);

			// plugin settings
			try
			{
				base.PlugInSettings = new OCRRecognitionSettings(this);
			}
			catch (Exception ex)
			{
				if (plugInLoadEventArgs.ScanToPDFInstance.TraceSwitch.TraceVerbose)
					plugInLoadEventArgs.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("1 -Error loading\n {0}", ex.Message));
			}

			// OCR initialization

			try
			{
				// A false result, or an Initialise result other than OK, leaves the plug-in loaded
				// without a working engine; HasEngine then decides whether the UI is enabled.
				if (this.CreateOCREngine())
				{
					if (plugInLoadEventArgs.ScanToPDFInstance.TraceSwitch.TraceVerbose)
						plugInLoadEventArgs.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("OCR Engine {0} v{1}", ocrEngine.Name, ocrEngine.Version));

					if (ocrEngine.Initialise(this.PlugInSettings.IsFlagSet(OCRRecognitionFlag.Silent)) == OCREngineExitCode.OK)
						this.ocrTasks = new List<Task>();
					else
					{
						if (plugInLoadEventArgs.ScanToPDFInstance.TraceSwitch.TraceVerbose)
							plugInLoadEventArgs.ScanToPDFInstance.WriteLine(this.InternalName, "4 -Error on ocrEngine.Initialise");
					}
				}
				else
				{
					if (plugInLoadEventArgs.ScanToPDFInstance.TraceSwitch.TraceVerbose)
						plugInLoadEventArgs.ScanToPDFInstance.WriteLine(this.InternalName, "4 -Error on CreateOCREngine");
				}
			}
			catch (Exception ex)
			{
				if (plugInLoadEventArgs.ScanToPDFInstance.TraceSwitch.TraceVerbose)
					plugInLoadEventArgs.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("4 -Error loading\n {0}", ex.Message));
			}

			// language files
			try
			{
				LoadLanguageStrings(plugInLoadEventArgs.ScanToPDFInstance.Localiser);
			}
			catch (Exception ex)
			{
				if (plugInLoadEventArgs.ScanToPDFInstance.TraceSwitch.TraceVerbose)
					plugInLoadEventArgs.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("2 -Error loading\n {0}", ex.Message));
			}

			// visual objects initialization
			try
			{
				BuildUIObjects();
			}
			catch (Exception ex)
			{
				if (plugInLoadEventArgs.ScanToPDFInstance.TraceSwitch.TraceVerbose)
					plugInLoadEventArgs.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("2.1 -Error loading\n {0}", ex.Message));
			}

			// Load TokenAnalysis blue print
			try
			{
				// A TokenAnalysis.xml in the plug-in folder takes precedence over the copy
				// embedded in the assembly. If that file exists but cannot be opened, the stream
				// stays null, the embedded copy is not used, and GibberishTestBluePrint stays
				// null.
				System.IO.Stream tokenAnalysisBluePrintStream = null;
				string tokenAnalysisFilePath = System.IO.Path.Combine(PlugInFolder, "TokenAnalysis.xml");

				if (!string.IsNullOrEmpty(tokenAnalysisFilePath) && System.IO.File.Exists(tokenAnalysisFilePath))
				{
					try
					{
						tokenAnalysisBluePrintStream = new System.IO.FileStream(tokenAnalysisFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
					}
					catch (Exception ex)
					{
						if (plugInLoadEventArgs.ScanToPDFInstance.TraceSwitch.TraceError)
							plugInLoadEventArgs.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("{0} Cannot open (TokenAnalysisBluePrint) stream onto {1}\n Exception: {2}", this.OCREngineSupplier, tokenAnalysisFilePath, ex.Message));
					}
				}
				else
				{
					tokenAnalysisBluePrintStream = this.GetType().Assembly.GetManifestResourceStream("ScanToPDF.Plugin.OCRRecognition.Resources.TokenAnalysis.xml");
				}

				XmlDocument tokenAnalysisBluePrintDocument = new XmlDocument();

				if (tokenAnalysisBluePrintStream != null)
				{
					try
					{
						tokenAnalysisBluePrintDocument.Load(tokenAnalysisBluePrintStream);
					}
					catch (Exception ex)
					{
						if (plugInLoadEventArgs.ScanToPDFInstance.TraceSwitch.TraceError)
							plugInLoadEventArgs.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("{0} Cannot load TokenAnalysisBluePrint xml from {1}\n Exception: {2}", this.OCREngineSupplier, tokenAnalysisFilePath, ex.Message));
					}
					// Closed even when Load threw, because that exception is caught above; a
					// document that failed to load has no DocumentElement, so the list stays
					// empty.
					tokenAnalysisBluePrintStream.Close();
					this.GibberishTestBluePrint = new List<GibberishTest>();

					XmlElement rootnode = tokenAnalysisBluePrintDocument.DocumentElement;
					if (rootnode != null)
					{
						foreach (XmlNode node in rootnode)
						{
							if (node.Name == "IsGiberrishIf" || node.Name == "IsNotGiberrishIf")
							{
								bool isCheckForGiberrish = node.Name == "IsGiberrishIf";
								GibberishTest gibberishTest = null;
								// Every child of a test node is examined, but each recognised
								// child replaces gibberishTest, so only the last recognised child
								// becomes the stored test.
								if (node.HasChildNodes)
								{
									foreach (XmlNode nd in node.ChildNodes)
									{
										if (nd.Name == "TokenProportion")
										{
											if (nd.HasChildNodes)
											{
												string gibberishRegex = null;
												// Defaults used when the Comparison or Value child
												// is missing. A Value that is present but unparsable
												// sets proportion to 0, because float.TryParse
												// writes 0 on failure. Enum.Parse is case-sensitive
												// here, so an unknown comparison name keeps GTE.
												ComparisonPredicate gibberishProportionComparison = ComparisonPredicate.GTE;
												float proportion = 0.5f;
												foreach (XmlNode tokenChildNode in nd.ChildNodes)
												{
													if (tokenChildNode.Name == "Regex")
													{
														try
														{
															gibberishRegex = tokenChildNode.InnerXml;
														}
														catch { }
													}
													else if (tokenChildNode.Name == "Value")
													{
														float.TryParse(tokenChildNode.InnerXml, out proportion);
													}
													else if (tokenChildNode.Name == "Comparison")
													{
														try
														{
															gibberishProportionComparison = (ComparisonPredicate)Enum.Parse(typeof(ComparisonPredicate), tokenChildNode.InnerXml);
														}
														catch { }
													}
												}
												gibberishTest = new GibberishTest(isCheckForGiberrish, gibberishRegex, gibberishProportionComparison, proportion);
											}
										}
										else if (nd.Name == "DoesInclude" || nd.Name == "DoesNotInclude")
										{
											if (nd.HasChildNodes)
											{
												var gTokens = new List<string>();
												foreach (XmlNode tokenChildNode in nd.ChildNodes)
												{
													if (tokenChildNode.Name == "Token")
													{
														try
														{
															gTokens.Add(tokenChildNode.InnerXml);
														}
														catch { }
													}
												}
												// Only the Token children are collected; the last
												// argument is true for DoesInclude and false for
												// DoesNotInclude.
												gibberishTest = new GibberishTest(isCheckForGiberrish, gTokens, nd.Name == "DoesInclude");
											}
										}
										else if (nd.Name == "DoesMatchPattern" || nd.Name == "DoesNotMatchPattern")
										{
											// The pattern text is taken verbatim from InnerXml, so
											// escaped XML characters in it reach GibberishTest in
											// their escaped form.
											gibberishTest = new GibberishTest(isCheckForGiberrish, nd.InnerXml, nd.Name == "DoesMatchPattern");
										}
									}
								}
								if (gibberishTest != null)
									this.GibberishTestBluePrint.Add(gibberishTest);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (plugInLoadEventArgs.ScanToPDFInstance.TraceSwitch.TraceVerbose)
					plugInLoadEventArgs.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("3 -Error loading\n {0}", ex.Message));
			}

			// additional functions
			try
			{
				plugInLoadEventArgs.ScanToPDFInstance.AddFunction(STR_Func_GetOCRText, 0, 0);
				plugInLoadEventArgs.ScanToPDFInstance.AddFunction(STR_Func_EnhanceOCRData, 2, 2);
				plugInLoadEventArgs.ScanToPDFInstance.AddFunction(STR_Func_OCRZone, 1, 4);
			}
			catch (Exception ex)
			{
				if (plugInLoadEventArgs.ScanToPDFInstance.TraceSwitch.TraceVerbose)
					plugInLoadEventArgs.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("5 -Error loading\n {0}", ex.Message));
			}

			try
			{
				// Enables the controls on engine availability alone; DocumentProfileChanged later
				// narrows this to HasEngine && IsActive.
				EnableMe(this.HasEngine);
			}
			catch (Exception ex)
			{
				if (plugInLoadEventArgs.ScanToPDFInstance.TraceSwitch.TraceVerbose)
					plugInLoadEventArgs.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("6 -Error loading\n {0}", ex.Message));
			}

			try
			{
				// A command-line "ocr" value of "0" turns recognition off and any other value
				// turns it on. If the value is not a string, the cast fails and the plug-in's own
				// IsActive state is kept.
				bool initialFlagState = this.IsActive;
				object commandLineOptionValue = plugInLoadEventArgs.ScanToPDFInstance.CommandLineArguments["ocr"];
				if (commandLineOptionValue != null)
				{
					try
					{
						if ((string)commandLineOptionValue == "0")
							initialFlagState = false;
						else
							initialFlagState = true;
					}
					catch { }
				}
				OCROptionActive = initialFlagState;
			}
			catch (Exception ex)
			{
				if (plugInLoadEventArgs.ScanToPDFInstance.TraceSwitch.TraceVerbose)
					plugInLoadEventArgs.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("7 -Error loading\n {0}", ex.Message));
			}

			// events subscription
			plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentProfileChanged += DocumentProfileChanged;
			// Unload detaches exactly this set of handlers; keep the two lists in step.
			plugInLoadEventArgs.ScanToPDFInstance.plugInBuildUI += BuildUI;
			plugInLoadEventArgs.ScanToPDFInstance.plugInCaptureStart += CaptureStart;
			plugInLoadEventArgs.ScanToPDFInstance.plugInFileCapture += FileCapture;
			plugInLoadEventArgs.ScanToPDFInstance.plugInGetTasksToWaitFor += GetTasksToWaitFor;
			plugInLoadEventArgs.ScanToPDFInstance.plugInEvaluateFunction += EvaluateFunction;
			plugInLoadEventArgs.ScanToPDFInstance.plugInClonePage += ClonePage;
		}

		public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
		{
			// The scheduler is disposed before the engine is terminated, so that the worker
			// threads can still call WorkerThreadTerminate on a live engine while they shut down.
			base.Unload(sender, plugInUnloadEventArgs);

			// event unsubscriptions
			plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentProfileChanged -= DocumentProfileChanged;
			plugInUnloadEventArgs.ScanToPDFInstance.plugInBuildUI -= BuildUI;
			plugInUnloadEventArgs.ScanToPDFInstance.plugInCaptureStart -= CaptureStart;
			plugInUnloadEventArgs.ScanToPDFInstance.plugInFileCapture -= FileCapture;
			plugInUnloadEventArgs.ScanToPDFInstance.plugInGetTasksToWaitFor -= GetTasksToWaitFor;
			plugInUnloadEventArgs.ScanToPDFInstance.plugInEvaluateFunction -= EvaluateFunction;
			plugInUnloadEventArgs.ScanToPDFInstance.plugInClonePage -= ClonePage;

			// clean up thread pool if any
			TerminateThreadPool();

			if (HasEngine)
				ocrEngine.Terminate();
		}

		#endregion

		#endregion

		#region Overrides

		/// <summary>
		/// Re-applies every localised text when the language changes; the engine comment is set
		/// only when an engine is available, since it shows the engine version.
		/// </summary>
		protected override void LoadLanguageDependentResources(object sender, LanguageEventArgs e)
		{
			base.LoadLanguageDependentResources(sender, e);

			if (e.Localiser != null)
			{
				// comment
				if (ocrEngine != null && ocrEngine.IsEngineAvailable)
					Comment = e.Localiser.ResourceString("OCRRecognition.Engine.Comment", new object[] { ocrEngine.Version });

				// strings
				LoadLanguageStrings(e.Localiser);

				// visual objects
				if (uiWindowCheckBox != null)
					uiWindowCheckBox.Text = e.Localiser.ResourceString("OCRRecognition.OcrCheckBox.Text");

				if (PlugInMainMenuItem != null)
					PlugInMainMenuItem.Text = e.Localiser.ResourceString("OCRRecognition.OcrMenuItem.Text");

				if (ocrOptionOnMenuItem != null)
					ocrOptionOnMenuItem.Text = e.Localiser.ResourceString("Standard.OnText");

				if (ocrOptionOffMenuItem != null)
					ocrOptionOffMenuItem.Text = e.Localiser.ResourceString("Standard.OffText");
			}
		}

		private void LoadLanguageStrings(Vallator.Core.Localisation.ILocaliser localiser)
		{
			if (localiser != null)
			{
				activeString = localiser.ResourceString("Standard.OnText");
				inactiveString = localiser.ResourceString("Standard.OffText");
				statusBarMessage = localiser.ResourceString("OCR.StatusBar.Message");
			}
		}

		/// <summary>
		/// Wraps the base handler so that a failure in it is only traced.
		/// </summary>
		protected override void ParametersManagement(object sender, ParametersManagementEventArgs evArgs)
		{
			try
			{
				base.ParametersManagement(sender, evArgs);
			}
			catch (Exception ex)
			{
				if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
					this.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("Parameters management error\n {0}", ex.Message));
			}
		}

		public override void SaveEditSettings(OCRRecognitionSettings editSettings)
		{
			SetUIFieldsVisibility();
			base.SaveEditSettings(editSettings);
		}

		/// <summary>
		/// Visibility follows the VisibleOnUI flag for both the menu and the checkbox; the rebuild
		/// command makes the host recreate the plug-in tabs that hold the checkbox.
		/// </summary>
		private void SetUIFieldsVisibility()
		{
			bool fieldActivated = this.PlugInSettings.IsFlagSet(OCRRecognitionFlag.VisibleOnUI);

			PlugInMainMenuItem.Visible = fieldActivated;
			uiWindowCheckBox.Visible = fieldActivated;

			// force rebuild PlugIns tabs
			this.ScanToPDFInstance.ScanToPDFUI.ExecuteCommand(UICommand.RebuildPlugInsTabs);
		}

		#endregion

		#region Eventhandlers

		/// <summary>
		/// Gives the clone its own token objects, building a new OCRToken from each source token,
		/// so that rotating or editing one page's tokens does not touch the other page's tokens.
		/// </summary>
		void ClonePage(object sender, ClonePageEventArgs e)
		{
			if (e.SourcePage != null && e.ClonePage != null && e.SourcePage.OCRTokenList != null)
			{
				IList<IOCRToken> clonedTokens = new List<IOCRToken>();
				foreach (OCRToken token in e.SourcePage.OCRTokenList)
					clonedTokens.Add(new OCRToken(token));
				e.ClonePage.AddOCRTokens(clonedTokens);
			}
		}

		/// <summary>
		/// Dispatches on the function name. For GetOCRText, HasValue is left unset when the
		/// document is missing or empty, so the host sees no value instead of an empty string.
		/// </summary>
		private void EvaluateFunction(object sender, EvaluateFunctionEventArgs e)
		{
			if (string.Compare(e.FunctionName, STR_Func_GetOCRText, true) == 0)
			{
				if (e.Document != null && e.Document.Count > 0)
				{
					e.HasValue = true;
					e.Value = e.Document.GetOCRPlainText();
				}
			}
			else if (string.Compare(e.FunctionName, STR_Func_OCRZone, true) == 0)
			{
				// process parameters: zone, language, charset/flags, pattern restriction, pattern match
				string language = null;
				string ocrEngineToUseString = null;
				Rectangle ocrRectangleArea = Rectangle.Empty;
				string restrictionCharSet = null;
				string patternMatch = null;

				// Parameter 1 is the zone: a Rectangle is taken as pixels, and a RectangleF is
				// converted from inches through the current page. Without a current page, a
				// RectangleF leaves the zone empty, which makes GetFileToOCR recognise the whole
				// page.
				object ru = e.FunctionParameters.GetParameter(1);
				if (ru != null)
				{
					if (ru is Rectangle)
						ocrRectangleArea = (Rectangle)ru;
					else if (ru is RectangleF && e.CurrentPage != null)
					{
						ocrRectangleArea = e.CurrentPage.PixelFromInchesCoordinates((RectangleF)ru);
					}
				}

				language = e.FunctionParameters.GetStringParameter(2);
				restrictionCharSet = e.FunctionParameters.GetStringParameter(3);
				patternMatch = e.FunctionParameters.GetStringParameter(4);

				IOCREngine engine = null;

				// load preferred engine if any
				OCREngineType ocrEngineType = OCREngineType.TOCR5;
				// ocrEngineToUseString is never assigned in this method, so the loaded engine type
				// is always selected here.
				if (!string.IsNullOrEmpty(ocrEngineToUseString))
					ocrEngineType = (OCREngineType)Enum.Parse(typeof(OCREngineType), ocrEngineToUseString);
				else
					ocrEngineType = OCREngineSupplier;

				// create new engine if needed
				if (ocrEngineType != OCREngineSupplier)
				{
					try
					{
						// If creating a different engine type throws, the loaded engine is used
						// instead.
						engine = new OCREngineFactory().Create(this, ocrEngineType);
					}
					catch (Exception ex)
					{
						if (ScanToPDFInstance.TraceSwitch.TraceError)
							ScanToPDFInstance.WriteLine(this.InternalName, string.Format("{0} OCREngine creation Exception: {1}", this.OCREngineSupplier, ex.Message));
						engine = ocrEngine;
					}
				}
				else
					engine = ocrEngine;

				// initialize engine if a new engine was created
				if (engine != ocrEngine)
					engine.Initialise();

				// Function calls run on the caller's thread and not on a scheduler thread, so
				// per-thread engine state is set up here and torn down after processing.
				engine.WorkerThreadInitialise();
				try
				{
				if (e.CurrentPage == null)
				{
					// process all pages if function is called outside OCR plugin page tokenisation

					// allow a page index to be specified
					int pageCountOneBased = this.GetIntParam(e, 5);
					// Parameter 5 selects a page; 0, which is also what GetIntParam returns when
					// the parameter is absent or unreadable, processes every page in the document.
					if (pageCountOneBased == 0)
					{
						foreach (ScanToPDFPage page in e.Document)
						{
							this.OCRProcessPage(engine, page, ocrRectangleArea, language, restrictionCharSet, patternMatch, true);
						}
					}
					else
					{
						ScanToPDFPage page = e.Document[pageCountOneBased - 1];
						this.OCRProcessPage(engine, page, ocrRectangleArea, language, restrictionCharSet, patternMatch, true);
					}
				}
				else
				{
					// process current page before passing it back to the main instance which should add the OCR tokens
					OCRProcessPage(engine, e.CurrentPage, ocrRectangleArea, language, restrictionCharSet, patternMatch, true);
				}
				}
				finally
				{
					engine.WorkerThreadTerminate();

					if (engine != ocrEngine)
						engine.Terminate();
				}
			}
			else if (string.Compare(e.FunctionName, STR_Func_EnhanceOCRData, true) == 0)
			{
				// Per-character clean-up against a format mask. Characters past the end of the
				// mask, and positions with any other mask character, pass through unchanged.
				// Trace: str "l5O1" with fmt "nnaX": 'l' under n becomes '1', '5' stays, 'O' under
				// a stays, and '1' under X becomes 'l', then 'I', giving "15OI".
				var str = e.FunctionParameters.GetStringParameter(1);
				if (str == null)
				{
					e.HasValue = true;
					e.Value = null;
					return;
				}

				var fmt = e.FunctionParameters.GetStringParameter(2);
				if (fmt == null)
					fmt = string.Empty;

				char[] chrs = str.ToCharArray();
				StringBuilder sw = new StringBuilder();
				for (int i = 0; i < chrs.Length; i++)
				{
					char chr = chrs[i];
					string fmtchr = i < fmt.Length ? fmt.Substring(i, 1) : string.Empty;
					switch (fmtchr)
					{
						case "X":  // Alpha uppercase
						case "x":  // Alpha lowercase
						case "A":  // Alpha
						case "a":  // Alpha
							{
								// For alphabetic positions, digits that look like letters are
								// swapped first; X then maps 'l' to 'I' before upper-casing, and x
								// lower-cases.
								if (chr == '1')
									chr = 'l';
								if (chr == '0')
									chr = 'O';
								if (fmtchr == "X")
								{
									if (chr == 'l')
										chr = 'I';
									chr = char.ToUpper(chr);
								}
								else if (fmtchr == "x")
									chr = char.ToLower(chr);
							}
							break;
						case "N":  // Numeric
						case "n":  // Numeric
							{
								// For numeric positions, 'l', '!', '|', 'i' and 'I' all become
								// '1', and 'O' becomes '0'; lower-case 'o' is left as it is.
								if (chr == 'l')
									chr = '1';
								if (chr == '!')
									chr = '1';
								if (chr == '|')
									chr = '1';
								if (chr == 'i')
									chr = '1';
								if (chr == 'I')
									chr = '1';
								if (chr == 'O')
									chr = '0';
							}
							break;
					}
					sw.Append(chr);
				}

				e.HasValue = true;
				e.Value = sw.ToString();
			}
		}

		/// <summary>
		/// Returns 0 when the parameter is missing or Convert.ToInt32 rejects it, so callers cannot
		/// tell an explicit 0 apart from an absent value.
		/// </summary>
		int GetIntParam(EvaluateFunctionEventArgs e, int index)
		{
			int pageCountOneBased = 0;

			object ru = e.FunctionParameters.GetParameter(index);
			if (ru != null)
			{
				try
				{
					pageCountOneBased = Convert.ToInt32(ru);
				}
				catch
				{
					// don't worry
				}
			}
			return pageCountOneBased;
		}

		private void DocumentProfileChanged(object sender, DocumentProfileEventArgs e)
		{
			// Enables the controls only when an engine exists and the plug-in is active for the
			// new profile, then re-applies visibility.
			EnableMe(this.HasEngine && this.IsActive);
			SetUIFieldsVisibility();
		}

		#endregion

		#region Internal use properties

		/// <summary>
		/// Returns the plugin detected engine type
		/// </summary>
		public OCREngineType OCREngineSupplier { get; private set; }

		/// <summary>
		/// Returns true if there is an OCR engine available and the OCR recognition is turned on.
		/// </summary>
		private bool ShouldPerformOCR { get { return this.HasEngine && OCROptionActive; } }

		/// <summary>
		/// The On menu item's Checked state is the single store for this option. The setter keeps
		/// the Off item and the checkbox in step, and the getter throws if BuildUIObjects has not
		/// created the menu items.
		/// </summary>
		internal bool OCROptionActive
		{
			get { return ocrOptionOnMenuItem.Checked; }
			set
			{
				ocrOptionOnMenuItem.Checked = value;
				ocrOptionOffMenuItem.Checked = !value;
				if (uiWindowCheckBox != null)
					uiWindowCheckBox.Checked = value;
			}
		}

		public bool HasEngine { get { return ocrEngine != null && ocrEngine.IsEngineAvailable; } }

		/// <summary>
		/// Returns -1 when the setting is zero or negative, and otherwise the setting converted
		/// with an int cast; the value goes into OCRProcessEventArgs as the per-page time limit.
		/// </summary>
		private int SecondsMaxTimeToOCROnePageTimeout
		{
			get
			{
				int secondsMaxTimeToOCROnePageTimeout = -1;
				if (this.PlugInSettings.MaxTimeToOCROnePage > 0) secondsMaxTimeToOCROnePageTimeout = (int)this.PlugInSettings.MaxTimeToOCROnePage;
				return secondsMaxTimeToOCROnePageTimeout;
			}
		}

		#endregion

		#region Implementation details

		/// <summary>
		/// Determine which OCrEngine plugin to use TOCR5 then TOCR4 then DTK
		/// </summary>
		private bool CreateOCREngine()
		{
			// initialize OCR engine
			// default is TOCR5

			string pluginSubFolder = System.IO.Path.Combine(PlugInFolder, "TOCR");

			// TOCR5: ENGINE_DATA_FileName = TOCR50.teh x86
			//       : ENGINE_DATADEMO_FileName
			// TOCR4: ENGINE_DATA_FileName = TOCR40.teh x86
			//  	  : ENGINE_DATADEMO_FileName
			// Check for TOCR models and executable in "PlugIns\OCR-Recognition\TOCR" folder
			var tocr5File = new System.IO.FileInfo(System.IO.Path.Combine(pluginSubFolder, "TOCR50.teh"));
			// Engines are probed in a fixed order: a non-empty TOCR50.teh, then a non-empty
			// TOCR40.teh in the TOCR sub-folder, then a DTKOCR.dll larger than 1000 bytes; if none
			// is found, the GdPicture type is used.
			if (tocr5File.Exists && tocr5File.Length > 0)
				OCREngineSupplier = OCREngineType.TOCR5;
			else
			{
				var tocr4File = new System.IO.FileInfo(System.IO.Path.Combine(pluginSubFolder, "TOCR40.teh"));
				if (tocr4File.Exists && tocr4File.Length > 0)
					OCREngineSupplier = OCREngineType.TOCR4;
				else
				{
					var dtkOcrDllFile = new System.IO.FileInfo(System.IO.Path.Combine(PlugInFolder, "DTKOCR.dll"));
					if (dtkOcrDllFile.Exists && dtkOcrDllFile.Length > 1000)
						OCREngineSupplier = OCREngineType.DTK;
					else
						OCREngineSupplier = OCREngineType.GdPicture;
				}
			}

			// Command line arguments override
			if (Convert.ToBoolean(this.ScanToPDFInstance.CommandLineArguments["DTKOCR"]))
				OCREngineSupplier = OCREngineType.DTK;
			// Command-line switches override the probe and are checked in sequence, so a later
			// switch wins; with both DTKOCR and TOCR5 set, the engine type ends as TOCR5. A
			// missing switch gives Convert.ToBoolean a null, which reads as false.
			if (Convert.ToBoolean(this.ScanToPDFInstance.CommandLineArguments["Tesseract"]))
				OCREngineSupplier = OCREngineType.GdPicture;
			if (Convert.ToBoolean(this.ScanToPDFInstance.CommandLineArguments["Tessnet"]))
				OCREngineSupplier = OCREngineType.Tesseract;
			if (Convert.ToBoolean(this.ScanToPDFInstance.CommandLineArguments["TOCR4"]))
				OCREngineSupplier = OCREngineType.TOCR4;
			if (Convert.ToBoolean(this.ScanToPDFInstance.CommandLineArguments["TOCR5"]))
				OCREngineSupplier = OCREngineType.TOCR5;

			// Create the OCR engine
			try
			{
				// A factory exception leaves ocrEngine null, so the method returns false and Load
				// skips initialisation.
				ocrEngine = new OCREngineFactory().Create(this, OCREngineSupplier);
			}
			catch (Exception ex)
			{
				if (ScanToPDFInstance.TraceSwitch.TraceError)
					ScanToPDFInstance.WriteLine(this.InternalName, string.Format("{0} OCrEngine creation Exception: {1}", this.OCREngineSupplier, ex.Message));
			}

			return (ocrEngine != null);
		}

		/// <summary>
		/// Thread count is the smaller of the engine's limit and 5; an engine reporting 8 workers
		/// gets 5 threads, and one reporting 2 gets 2.
		/// </summary>
		private bool InitializeThreadPool()
		{
			const int maxNumberOfOcrThreads = 5;
			ocrTaskScheduler = new System.Threading.Tasks.Schedulers.QueuedTaskScheduler(Math.Min(ocrEngine.MaxNumberOfWorkerThreads, maxNumberOfOcrThreads), "", threadHaveOwnSTA: false, threadPriority: ThreadPriority.Normal, apartmentState: ApartmentState.MTA, maxItemsPerTask: 0
				, onThreadInitialization: this.OnThreadInitialization, onThreadTermination: this.OnThreadTermination);
			return true;
		}

		private void TerminateThreadPool()
		{
			// Setting the field to null lets the next FileCapture build a fresh scheduler.
			if (ocrTaskScheduler != null)
			{
				ocrTaskScheduler.Dispose(); // wait for remaining threads to complete (if early termination is on, these should be pretty fast)
				ocrTaskScheduler = null;
			}
		}

		/// <summary>
		/// Runs on each scheduler thread as it starts, so per-thread engine state exists before any
		/// page task runs on that thread.
		/// </summary>
		private void OnThreadInitialization()
		{
			if (ocrEngine != null)
				ocrEngine.WorkerThreadInitialise();
		}

		private void OnThreadTermination()
		{
			if (ocrEngine != null)
				ocrEngine.WorkerThreadTerminate();
		}

		#endregion

		#region Visual objects management

		/// <summary>
		/// The checkbox and both menu items share one click handler, which flips OCROptionActive.
		/// Clicking "On" while already on therefore turns recognition off.
		/// </summary>
		private void BuildUIObjects()
		{
			bool flagState = this.PlugInSettings.IsFlagSet(OCRRecognitionFlag.VisibleOnUI);

			// checkbox
			uiWindowCheckBox = new CheckBox();
			uiWindowCheckBox.Name = "uiWindowCheckBox";
			uiWindowCheckBox.Dock = DockStyle.Bottom;
			uiWindowCheckBox.Size = new Size(536, 20);
			// set text after checking that localiser found
			uiWindowCheckBox.Visible = flagState;
			uiWindowCheckBox.Click += ocrOptionMenuItem_Click;

			// menu item
			PlugInMainMenuItem = new ToolStripMenuItem("OCR");

			ocrOptionOnMenuItem = new ToolStripMenuItem("On");
			ocrOptionOnMenuItem.Click += ocrOptionMenuItem_Click;

			ocrOptionOffMenuItem = new ToolStripMenuItem("Off");
			ocrOptionOffMenuItem.Click += ocrOptionMenuItem_Click;

			PlugInMainMenuItem.DropDownItems.AddRange(new ToolStripItem[] { ocrOptionOnMenuItem, ocrOptionOffMenuItem });
		}

		private void ocrOptionMenuItem_Click(object sender, System.EventArgs e)
		{
			if (sender == ocrOptionOnMenuItem)
				OCROptionActive = true;
			else if (sender == ocrOptionOffMenuItem)
				OCROptionActive = false;
			else
				OCROptionActive = !OCROptionActive;
		}

		/// <summary>
		/// Enabled state only; visibility is handled separately by SetUIFieldsVisibility and
		/// BuildUI.
		/// </summary>
		private void EnableMe(bool flag)
		{
			PlugInMainMenuItem.Enabled = flag;
			uiWindowCheckBox.Enabled = flag;
		}

		private void BuildUI(object sender, UIEventArgs e)
		{
			// Controls are added only when a document is opened for scanning. The menu goes in at
			// index 2, and any insertion or panel failure is swallowed, leaving the controls out
			// of the UI.
			if (e.EventTriggerId == EventTriggerId.DocumentOpenedForScanning)
			{
				MenuStrip toolStripMenu = e.ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.MenuStrip) as MenuStrip;
				if (toolStripMenu != null)
				{
					try
					{
						toolStripMenu.Items.Insert(2, this.PlugInMainMenuItem);
					}
					catch { }
				}

				if (PlugInMainMenuItem != null)
				{
					try
					{
						PlugInMainMenuItem.Visible = PlugInSettings.IsFlagSet(OCRRecognitionFlag.VisibleOnUI);
					}
					catch { }
				}

				try
				{
					IClientAreaPanel clientAreaPanel = e.ClientAreaPanel;
					clientAreaPanel.AddClientControls(new Control[] { uiWindowCheckBox });
				}
				catch { }
			}
		}

		#endregion

		#region Events Handlers

		/// <summary>
		/// The scanning/capture has started so let's reset the counters
		/// </summary>
		private void CaptureStart(object sender, ImageCaptureEventArgs e)
		{
			// Replacing the list drops any tasks from an earlier capture that were never handed
			// off; those tasks still run, but nothing waits for them.
			ctrTotalJobs = 0;
			ctrJobsCompleted = 0;
			ocrTasks = new List<Task>();
		}

		private void FileCapture(object sender, ImageEventArgs e)
		{
			// Skips pages when the plug-in is inactive for this profile. The OCR option and engine
			// are checked next, and with IgnorePagesWithText set, pages that already carry tokens
			// are skipped too.
			if (!this.IsActive)
			{
				if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
					ScanToPDFInstance.WriteLine(this.InternalName, string.Format("Plugin disabled -> Skip [{1}] ({0})", e.ScanToPDFInstance.DocumentProfile, "FileCapture"));
				return;
			}

			if (this.ShouldPerformOCR)
			{
				if (!PlugInSettings.IsFlagSet(OCRRecognitionFlag.IgnorePagesWithText) || !e.Page.HasTokens)
				{
					try
					{
						if (this.ocrTaskScheduler == null) InitializeThreadPool();

						if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
							ScanToPDFInstance.WriteLine(this.InternalName, "Queuing task (filePath" + e.Page.FilePath + ")");


						// Doing the work in seperate thread
						Task ocrTask = new Task(() =>
						{
							OCRProcessPage(ocrEngine, e.Page, Rectangle.Empty, null, null, null, false);
							Interlocked.Increment(ref ctrJobsCompleted);
						}
						, e.ScanToPDFInstance.CancellationToken);

						// not very informative when service (command line OCR)
						if (!this.ScanToPDFInstance.IsService)  
							ocrTask.ContinueWith(antecedent => { if (antecedent.IsCompleted) InformScanToPDFofProgress(); }, TaskContinuationOptions.OnlyOnRanToCompletion);

						// The total is incremented before the task starts, so a progress report
						// never sees more completed jobs than queued ones.
						Interlocked.Increment(ref ctrTotalJobs);

						ocrTask.Start(ocrTaskScheduler);

						ocrTasks.Add(ocrTask);
					}
					catch (Exception ex)
					{
						if (ScanToPDFInstance.TraceSwitch.TraceError)
							ScanToPDFInstance.WriteLine(this.InternalName, "Exception: " + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Sends End when either counter is zero or less; otherwise it sends Resume with the total
		/// and the completed count (for example 3 done of 10). The report goes through
		/// ThreadHelper.CallDelegate together with the UI object.
		/// </summary>
		private void InformScanToPDFofProgress()
		{
			// create the delegate
			System.EventHandler<PDFProgressEventArgs> progressEventHandler = ScanToPDFInstance.ScanToPDFUI.GetProgressEventHandler(UIEvent.OCRStart);
			if (progressEventHandler != null)
			{
				PDFProgressEventArgs pdfProgressEventArgs = null;
				if (ctrJobsCompleted <= 0 || ctrTotalJobs <= 0)
				{
					pdfProgressEventArgs = new PDFProgressEventArgs(ScanToPDFInstance, PDFProgressEventArgs.ActionType.End);
					pdfProgressEventArgs.Message = string.Empty;
				}
				else if (ctrJobsCompleted == 0)
				{
					pdfProgressEventArgs = new PDFProgressEventArgs(ScanToPDFInstance, PDFProgressEventArgs.ActionType.Start, statusBarMessage, 0, ctrJobsCompleted, 0, 1);
				}
				else
				{
					pdfProgressEventArgs = new PDFProgressEventArgs(ScanToPDFInstance, PDFProgressEventArgs.ActionType.Resume, statusBarMessage, 0, ctrTotalJobs, 1, ctrJobsCompleted);
				}
				ThreadHelper.CallDelegate(progressEventHandler, this, pdfProgressEventArgs, ScanToPDFInstance.ScanToPDFUI);
			}
		}

		// GetTasksToWaitFor is a synchronous event called either:
		// 1. from CAPTURESTART to wait for each OCR task and finish OCRing before saving the file
		// 2. from SAVECOMPLETED to let OCR tasks be performed while continuing saving.
		private void GetTasksToWaitFor(object sender, GetTasksToWaitForEventArgs e)
		{
			// Early termination, or running as a service, makes the host wait for the tasks during
			// capture; otherwise the tasks are handed over at save time and run on while the save
			// continues.
			EventTriggerId triggerEvent = this.PlugInSettings.IsFlagSet(OCRRecognitionFlag.EarlyTermination) || e.ScanToPDFInstance.IsService ?
											EventTriggerId.OnCapturing : EventTriggerId.OnSaving;

			if (e.EventTriggerId == triggerEvent)
			{
				if (ocrTasks != null && ocrTasks.Count > 0)
				{
					if (e.ScanToPDFInstance.TraceSwitch.TraceVerbose)
						e.ScanToPDFInstance.WriteLine(this.Name, string.Format("[{1}] Passing on {0} tasks", ocrTasks.Count, e.EventTriggerId));
						
					// (first) pass these tasks to the handler to wait for them to be performed by threads
					e.Tasks.AddRange(ocrTasks);
					e.AutoClear = false;
					e.AsyncTaskErrorEventHandler = AsyncTaskError;
					ocrTasks = new List<Task>(); // a new collection
				}
			}
		}

		private void AsyncTaskError(object sender, AsyncTaskErrorEventArgs e)
		{
			// Marks the task failure as handled so that the host goes on; the failure is only
			// traced.
			e.Handled = true;
			if (e.ScanToPDFInstance.TraceSwitch.TraceError)
				e.ScanToPDFInstance.WriteLine(this.Name, string.Format("Async OCRException: {0}", e.Exception.Message));
		}

		/// <summary>
		/// OCR a page (on page saving) which can be the source of the call (uses the page bitmap which will be saved when tokens, but only tokens, will be added)
		/// or triggered from an additional function evaluation when tokens are not present (then fromFunction should be true).
		/// </summary>
		/// <param name="pageToOCR">a page which bitmap will be OCRd (either from Function evaluation or plugin task threadpool since all threads read locked the page bitmap)</param>
		/// <param name="fromFunction">True if this OCR processing is triggered from a function evaluation, false otherwise</param>
		private void OCRProcessPage(IOCREngine useThisEngine, ScanToPDFPage pageToOCR, Rectangle zone, string restrictionCharSet, string patternMatch, string panAndScanScript, bool fromFunction)
		{
			// Throws OperationCanceledException when the capture was cancelled, before any file is
			// made.
			ScanToPDFInstance.CancellationToken.ThrowIfCancellationRequested();
			{
				if (pageToOCR != null)
				{
					// With no engine given, the loaded engine is used. The regex is built only
					// when both a pattern and pan-and-scan scripts are given, and an invalid
					// pattern leaves it null, which disables matching and retries.
					if (useThisEngine == null) useThisEngine = this.ocrEngine;
					System.Text.RegularExpressions.Regex rx = null;
					if (!string.IsNullOrEmpty(patternMatch) && !string.IsNullOrEmpty(panAndScanScript))
					{
						// will be verified in loop
						try
						{
							// is not going to be shared and so can be used
							rx = new System.Text.RegularExpressions.Regex(patternMatch);
						}
						catch { }
					}
					if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
						this.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("OcrWorkTask DoWork on {0}", pageToOCR.FilePath));

					List<string> panAndScanScripts = null;
					// Scripts are separated by ';' and used one per attempt: script i runs after
					// attempt i fails to match.
					if (!string.IsNullOrEmpty(panAndScanScript))
						panAndScanScripts = SplitElements(panAndScanScript, ';');

					// Bundles the engine, page, zone and settings for the engine call; the engine
					// writes the results (TokenList, RequiredAutoRotation) back into this same
					// object, which the rest of the method reads.
					var ocrData = new OCRProcessEventArgs(useThisEngine, fromFunction, pageToOCR, null, false, zone, this.PlugInSettings.OCRProcessFlags, this.SecondsMaxTimeToOCROnePageTimeout, this.PlugInSettings.CCAlgorithm, this.PlugInSettings.Threshold
																, null
																, new ConvertCoordinatesDelegate(pageToOCR.InchesFromPixelCoordinates)
																, restrictionCharSet
																, patternMatch
																, panAndScanScripts);

					bool patternMatched = false;
					int attemptCount = 0;
					OCREngineExitCode ocrResult = OCREngineExitCode.OK;
					bool performScript;
					do
					{
						// GetFileToOCR always returns true in the code shown, so the
						// OCRInvalidImage branch is not reached.
						if (GetFileToOCR(ocrData, attemptCount))
						{
							ocrResult = useThisEngine.GetOCRFromFile(this, ocrData);
							// If there were tokens, already perform the function's requested parameters verification
							if (ocrResult == OCREngineExitCode.OK && ocrData.IsFunction && rx != null && ocrData.TokenList != null && ocrData.TokenList.Count > 0)
							{
								foreach (OCRToken token in ocrData.TokenList)
								{
									token.DEBUG = "###";
									if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
										ScanToPDFInstance.WriteLine(this.InternalName, string.Format("{0} found token: {1}", STR_Func_OCRZone, token.Text));

									patternMatched = rx.IsMatch(token.Text);
									if (patternMatched) break;
								}
							}
						}
						else
							ocrResult = OCREngineExitCode.OCRInvalidImage;

						string currentPanAndScanScript = null;
						if (panAndScanScripts != null && attemptCount < panAndScanScripts.Count)
							currentPanAndScanScript = panAndScanScripts[attemptCount];
						// Retries only while a script exists for this attempt, the OCR succeeded,
						// and the pattern is still unmatched. With scripts "x-50;y-50" there are
						// at most three OCR passes: the original zone, the zone shifted left, and
						// then the zone shifted up as well.
						performScript = !string.IsNullOrEmpty(currentPanAndScanScript)
							&& ocrResult == OCREngineExitCode.OK
							&& rx != null
							&& !patternMatched;
						// when we have a pattern to match and that pattern was not matched then we may execute one of the PanAndScan scripts if any
						if (performScript)
						{
							// Each script holds commands separated by '|': a letter followed by an
							// integer. Changes build on the current zone, except "c", which
							// restores the zone passed in. A command needs at least three
							// characters to carry a parameter, so "x5" fails TryParse and is
							// ignored, while "x-5" and "c00" are applied.
							var panAndScanCommands = SplitElements(currentPanAndScanScript, '|');
							foreach (string panAndScanCommand in panAndScanCommands)
							{
								if (!string.IsNullOrEmpty(panAndScanCommand))
								{
									var panAndScanAction = panAndScanCommand.Substring(0, 1).ToLower();
									string actionParamString = null;
									int actionParam = 0;
									if (panAndScanCommand.Length > 2)
										actionParamString = panAndScanCommand.Substring(1);
									if (int.TryParse(actionParamString, out actionParam))
									{
										int zx = ocrData.Zone.X;
										int zy = ocrData.Zone.Y;
										int zw = ocrData.Zone.Width;
										int zh = ocrData.Zone.Height;
										switch (panAndScanAction)
										{
											case "c":
												zx = zone.X;
												zy = zone.Y;
												zw = zone.Width;
												zh = zone.Height;
												break;
											case "x":
												zx += actionParam;
												// X and Y are clamped at 0, while W and H have
												// floors of INT_MinZoneWidth/INT_MinZoneHeight. For
												// example, "w-400" on a 300-pixel-wide zone gives
												// 100.
												if (zx < 0)
													zx = 0;
												break;
											case "y":
												zy += actionParam;
												if (zy < 0)
													zy = 0;
												break;
											case "w":
												zw += actionParam;
												if (zw < INT_MinZoneWidth)
													zw = INT_MinZoneWidth;
												break;
											case "h":
												zh += actionParam;
												if (zh < INT_MinZoneHeight)
													zh = INT_MinZoneHeight;
												break;
										}
										try
										{
											ocrData.Zone = new System.Drawing.Rectangle(zx, zy, zw, zh);
										}
										catch { }
									}
								}
							}
						}

						attemptCount++;
					} while (performScript);

					// Add tokens if no error and some tokens were found
					if (ocrResult == OCREngineExitCode.OK && ocrData.TokenList != null && ocrData.TokenList.Count > 0)
					{
						pageToOCR.EmbedTokens = !this.PlugInSettings.IsFlagSet(OCRRecognitionFlag.DoNotEmbedTextInOutputDocument);
						// Auto-rotation applies only to capture-time recognition and never to
						// function calls, which leave page geometry alone.
						if (!ocrData.IsFunction && this.PlugInSettings.IsFlagSet(OCRRecognitionFlag.PageAutoRotation)
							&& (ocrData.RequiredAutoRotation != System.Drawing.RotateFlipType.RotateNoneFlipNone))
						{
							// The OCR engine is reporting that the page is not horizontal, we should rotate it processing the tokens coordinates
							// * Calculate Center of image (which might be different from center of page)
							// * Rotate each token based on center & angle
							//    --note, this is geometical rotation, not changing the 'Angle' of the token as the token coordinates are in geometry space & not in image space.
							// * Swap token height & width if engine requested a 90 or 270 degree rotation
							//
							// WARNING
							// We are assuming that the OCR took into account the top/left shift  ImageTopLeftShiftInches
							// so that the token are relative to the image and not to the page.

							double angle = 0;
							switch (ocrData.RequiredAutoRotation)
							{
								case System.Drawing.RotateFlipType.Rotate180FlipNone:
									angle = 180;
									break;
								case System.Drawing.RotateFlipType.Rotate90FlipNone:
									angle = 90;
									break;
								case System.Drawing.RotateFlipType.Rotate270FlipNone:
									angle = 270;
									break;
							}

							// Rotate each token
							System.Drawing.PointF centerPt = ocrData.Page.CenterPoint;
							// Each token's box is turned about the page centre (onto the turned
							// page for quarter turns), and its Angle is reset, because the tokens
							// now describe an upright page.
							// A quarter turn swaps the page's sides, which moves its centre.
							bool quarterTurn = ocrData.RequiredAutoRotation == System.Drawing.RotateFlipType.Rotate90FlipNone
								|| ocrData.RequiredAutoRotation == System.Drawing.RotateFlipType.Rotate270FlipNone;
							System.Drawing.SizeF centreShift = quarterTurn ? new System.Drawing.SizeF(centerPt.Y - centerPt.X, centerPt.X - centerPt.Y) : System.Drawing.SizeF.Empty;
							foreach (OCRToken token in ocrData.TokenList)
							{
								// Rotate two opposite corners of the rectangle
								System.Drawing.PointF ret = RotatePoint(token.Coordinates.Location, centerPt, angle) + centreShift;
								System.Drawing.PointF opposite = RotatePoint(new System.Drawing.PointF(token.Coordinates.Right, token.Coordinates.Bottom), centerPt, angle) + centreShift;

								token.Coordinates = System.Drawing.RectangleF.FromLTRB(Math.Min(ret.X, opposite.X), Math.Min(ret.Y, opposite.Y), Math.Max(ret.X, opposite.X), Math.Max(ret.Y, opposite.Y));

								//reset the angle
								token.Angle = 0;
							}

							// add the now horizontal tokens to the page
							pageToOCR.AddOCRTokens(ocrData.TokenList);

							// rotate the page so the tokens are on a horizontal page
							pageToOCR.Rotate(ocrData.RequiredAutoRotation, false);

							// now the page image is not rotated but the token geometry represent the new "rotated" page and NOT the "not-rotated-but-tokens-new-geometry" page
							// the thumbnails need to be updated when the page is already in the mainform.pages collection -> call to update all thumbnails (done at ocr process start event (if not, just the displayed one is corrected) 
							object nullResult;
							// Refreshes every page view, since the page may already be shown in
							// the main window with its old orientation.
							ScanToPDFInstance.ScanToPDFUI.ExecuteCommand(UICommand.RefreshAllPages, out nullResult, pageToOCR);
						}
						else
						{
							// if the engine did not request a rotation then just add the OCR tokens rendering (handle dual function existence)
							pageToOCR.AddOCRTokens(ocrData.TokenList);
						}
					}
					// Only temporary files made by GetFileToOCR carry this flag; a page's own file
					// is never deleted here.
					if (ocrData.DeleteSourceFileAfterProcess)
						GlobalHelper.DeleteFile(ocrData.FileName);
				}
			}
		}

		/// <summary>
		/// Standard 2D rotation about centerPoint, with angle in degrees. Rotating (10, 0) about
		/// (0, 0) by 90 gives roughly (0, 10), because cos is near 0 and sin is 1.
		/// </summary>
		PointF RotatePoint(PointF pointToRotate, PointF centerPoint, double angleInDegrees)
		{
			double angleInRadians = angleInDegrees * (Math.PI / 180);
			double cosTheta = Math.Cos(angleInRadians);
			double sinTheta = Math.Sin(angleInRadians);
			return new PointF(
				(float)(
					cosTheta * (pointToRotate.X - centerPoint.X) -
					sinTheta * (pointToRotate.Y - centerPoint.Y) +
					centerPoint.X),
				(float)
				(
					sinTheta * (pointToRotate.X - centerPoint.X) +
					cosTheta * (pointToRotate.Y - centerPoint.Y) +
					centerPoint.Y)
				);
		}

		/// <summary>
		/// Splits on the delimiter while keeping delimiters that sit inside the reserved bracket
		/// characters. With ',', the outermost parenthesis is treated as the wrapper of the list:
		/// its opener is skipped, and its closer ends the last item. Shown with ( ) for the
		/// reserved parentheses, "(a,f(b,c))" yields "a" and "f(b,c)", and "()" yields null. With
		/// ';' or '|', any open bracket keeps delimiters, and the text after the last delimiter
		/// becomes the final item.
		/// </summary>
		List<string> SplitElements(string parametersToParse, char parameterDelimiterChar)
		{
			bool doubleQuoted = false;
			bool splitOnOpenBracket = parameterDelimiterChar == ',';
			if (splitOnOpenBracket)
			{
				if (parametersToParse == ((char)ReservedChar.Parenth_Open).ToString() + (char)ReservedChar.Parenth_Close) return null;
			}

			List<string> parameters = new List<string>();

			// A null or empty input gives an empty list (except the "()" case above), so callers
			// can iterate without a null check.
			if (string.IsNullOrEmpty(parametersToParse))
				return parameters;

			StringBuilder param = new StringBuilder();
			char[] charArray = parametersToParse.ToCharArray();
			Stack<char> surroundings = new Stack<char>();

			int parentheses = 0;
			int accolade = 0;
			char quoted = '\0';
			for (int i = 0; i < parametersToParse.Length; i++)
			{
				char caractere = charArray[i];
				if (caractere == parameterDelimiterChar)
				{
					if ((((splitOnOpenBracket && surroundings.Count > 1) || (!splitOnOpenBracket && surroundings.Count > 0)
						|| (quoted != '\0') || doubleQuoted)))
					{
						param.Append(caractere);
					}
					else
					{
						parameters.Add(param.ToString());
						param = new StringBuilder();
					}
					continue;
				}

				// Exclusive quotation marks
				if (caractere == '"' || caractere == '\'')
				{
					// Quotes only protect delimiters inside brackets; at top level a quote is
					// copied as text, so ";" inside quotes still splits.
					if (surroundings.Count > 0)
					{
						if (quoted == caractere)
							quoted = '\0';
						else if (quoted == '\0')
							quoted = caractere;
					}
					param.Append(caractere);
					continue;
				}

				if (caractere == (char)ReservedChar.CurlyBracket_Open)
				{
					if (quoted == '\0')
					{
						surroundings.Push(caractere);
						accolade++;
					}
					param.Append(caractere);
					continue;
				}

				if (caractere == (char)ReservedChar.CurlyBracket_Close)
				{
					if (quoted == '\0')
					{
						// A closing curly bracket with no matching opener, outside quotes, is left
						// out of the output; unmatched closing parentheses are treated the same
						// way below.
						if (surroundings.Count > 0 && surroundings.Peek() == (char)ReservedChar.CurlyBracket_Open)
						{
							accolade--;
							surroundings.Pop();
							param.Append(caractere);
						}
					}
					else
						param.Append(caractere);
					continue;
				}

				if (caractere == (char)ReservedChar.Parenth_Open)
				{
					if (quoted == '\0')
					{
						surroundings.Push(caractere);
						parentheses++;
						if ((caractere == (char)ReservedChar.Parenth_Open && surroundings.Count == 1))
							if (splitOnOpenBracket)
								continue;
					}
					param.Append(caractere);
					continue;
				}

				if (caractere == (char)ReservedChar.Parenth_Close)
				{
					if (quoted == '\0')
					{
						if (surroundings.Count > 0 && surroundings.Peek() == (char)ReservedChar.Parenth_Open)
						{
							parentheses--;
							surroundings.Pop();

							if (splitOnOpenBracket)
							{
								if (surroundings.Count != 0)
								{
									param.Append(caractere);
									continue;
								}
								else
								{
									parameters.Add(param.ToString());
									param = new StringBuilder();
									continue;
								}
							}
							else
							{
								param.Append(caractere);
								continue;
							}
						}
					}
					else
						param.Append(caractere);
					continue;
				}

				param.Append(caractere);
			}
			if (!splitOnOpenBracket && param != null && param.Length > 0)
			{
				parameters.Add(param.ToString());
			}
			return parameters;
		}

		private bool GetFileToOCR(OCRProcessEventArgs evArgs, int attemptCount)
		{
			// Reset on every attempt, so that only a file made during this call is deleted
			// afterwards.
			if (evArgs.DeleteSourceFileAfterProcess)
				GlobalHelper.DeleteFile(evArgs.FileName);
			evArgs.DeleteSourceFileAfterProcess = false;

			// Whole-page case: a monochrome page's own file is sent unchanged. A colour page is
			// written to a temporary 1-bpp TIFF; if that fails it is written as a PDF, and if that
			// also fails the UsePDFFormat flag is set on the request.
			if (evArgs.Zone.IsEmpty)
			{
				// On a first attempt, consider the full image
				// other attempts use page tokens if any, try not to break image since not sure it has any OCr tokens
				evArgs.FileName = evArgs.Page.FilePath;
				if (evArgs.Page.HasFile)
				{
					if (evArgs.IsFlagSet(OCRRecognitionFlag.UsePDFFormat))
					{
						evArgs.FileName = ConvertFileForOCRAsPDF(evArgs.Page);
						evArgs.DeleteSourceFileAfterProcess = evArgs.FileName != null && System.IO.File.Exists(evArgs.FileName);
					}
					else if (!evArgs.Page.IsMonochrome)
					{
						evArgs.FileName = this.ConvertFileForOCR(evArgs.Page, true);

						if (string.IsNullOrEmpty(evArgs.FileName)) // must have failed, try PDF
						{
							evArgs.FileName = ConvertFileForOCRAsPDF(evArgs.Page);
							if (!string.IsNullOrEmpty(evArgs.FileName))
								evArgs.OCRRecognitionFlags |= OCRRecognitionFlag.UsePDFFormat;
						}
						evArgs.DeleteSourceFileAfterProcess = evArgs.FileName != null && System.IO.File.Exists(evArgs.FileName);
					}
				}
			}
			else
			{
				// Extract a zone of the image
				int width = evArgs.Zone.Width;
				Rectangle rect = evArgs.Zone;
				// Zone case: the zone is copied out of the page bitmap under its read lock,
				// binarised when the page is not monochrome, and saved as a temporary TIFF that is
				// deleted after recognition.
				using (Bitmap bitmap = new Bitmap(width, rect.Height))
				{
					Rectangle destRect = new Rectangle(0, 0, evArgs.Zone.Width, evArgs.Zone.Height);

					bool success = false;
					try
					{
						if (evArgs.Page.BitmapReaderWriterLockSlim != null)
							evArgs.Page.BitmapReaderWriterLockSlim.EnterReadLock();

						Bitmap srcBitmap = evArgs.Page.Bitmap;
						if (srcBitmap != null)
						{
							try
							{
								CopyImage(srcBitmap, bitmap, evArgs.Zone, destRect);
								// Copies the source resolution so that the engine can still
								// convert pixel coordinates to physical size for the cropped
								// image.
								bitmap.SetResolution(srcBitmap.HorizontalResolution, srcBitmap.VerticalResolution);
								success = true;
								srcBitmap = null;
							}
							catch (Exception ex)
							{
								if (this.ScanToPDFInstance.TraceSwitch.TraceError)
									this.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("Error extraction {0} zone from image\n{1}", evArgs.Zone, ex.Message));
							}
						}
					}
					catch (Exception ex)
					{
						if (this.ScanToPDFInstance.TraceSwitch.TraceError)
							this.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("Error converting image to IsMonochrome {0}", ex.Message));
					}
					finally
					{
						if (evArgs.Page.BitmapReaderWriterLockSlim != null)
							evArgs.Page.BitmapReaderWriterLockSlim.ExitReadLock();
					}
					if (success)
					{
						evArgs.FileName = System.IO.Path.ChangeExtension(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName()), ".tif");
						if (!evArgs.Page.IsMonochrome)
						{
							using (Bitmap bwBitmap = FaqCopyTo1Bpp(bitmap, this.PlugInSettings.Threshold))
								ScanToPDFPage.SaveToTiffFormat(bwBitmap, evArgs.FileName);
						}
						else
							ScanToPDFPage.SaveToTiffFormat(bitmap, evArgs.FileName);
						evArgs.DeleteSourceFileAfterProcess = true;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// The destination rectangle has the zone's size, so DrawImage copies pixels one to one,
		/// with no scaling.
		/// </summary>
		private void CopyImage(Bitmap srcBitmap, Bitmap destBitmap, Rectangle srcRectangle, Rectangle destRectangle)
		{
			// Copy the region of interest to the new bitmap
			using (Graphics destGraphics = Graphics.FromImage(destBitmap))
			{
				destGraphics.DrawImage(srcBitmap, destRectangle, srcRectangle, GraphicsUnit.Pixel);
			}
		}

		/// <summary>
		/// Writes the page bitmap as a temporary single-page PDF sized to the page in points. It
		/// returns null when there is no bitmap or the save fails; when the save throws, the
		/// temporary file is deleted as well.
		/// </summary>
		private string ConvertFileForOCRAsPDF(ScanToPDFPage pageToOCR)
		{
			string convertedFilePath = null;
			string tmpFile = System.IO.Path.ChangeExtension(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName()), ".pdf");
			Bitmap srcBmp = null;
			try
			{
				// The read lock is held only while the bitmap reference is fetched; the PDF save
				// below runs after the lock is released.
				if (pageToOCR.BitmapReaderWriterLockSlim != null)
					pageToOCR.BitmapReaderWriterLockSlim.EnterReadLock();

				srcBmp = pageToOCR.Bitmap;
			}
			finally
			{
				if (pageToOCR.BitmapReaderWriterLockSlim != null)
					pageToOCR.BitmapReaderWriterLockSlim.ExitReadLock();
			}
			if (srcBmp != null)
			{
				bool fileCreated = false;
				try
				{
					if (PDFEngine.SaveBitmapAsPDFSync(srcBmp, tmpFile, pageToOCR.PageWidthInPoints, pageToOCR.PageHeightInPoints))
					{
						fileCreated = System.IO.File.Exists(tmpFile);
					}
				}
				catch 
				{
					GlobalHelper.DeleteFile(tmpFile);
					tmpFile = null;
				}
				if (fileCreated) convertedFilePath = tmpFile;
			}
			return convertedFilePath;
		}

		/// <summary>
		/// Writes the page to a temporary TIFF, binarising it first with the settings threshold
		/// when the page is colour and convert is true. It returns null on any failure.
		/// </summary>
		private string ConvertFileForOCR(ScanToPDFPage pageToOCR, bool convert)
		{
			string convertedFilePath = null;
			if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose) this.ScanToPDFInstance.WriteLine(this.InternalName, "ConvertingToTiff");

			string tmpFile = System.IO.Path.ChangeExtension(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName()), ".tif");
			Bitmap srcBmp = null;
			try
			{
				if (pageToOCR.BitmapReaderWriterLockSlim != null)
					pageToOCR.BitmapReaderWriterLockSlim.EnterReadLock();

				// Binarisation happens under the read lock because it reads the page pixels; a
				// monochrome page, or convert false, uses the page's own bitmap without copying.
				srcBmp = pageToOCR.IsMonochrome || !convert ? pageToOCR.Bitmap : FaqCopyTo1Bpp(pageToOCR.Bitmap, this.PlugInSettings.Threshold);
			}
			finally
			{
				if (pageToOCR.BitmapReaderWriterLockSlim != null)
					pageToOCR.BitmapReaderWriterLockSlim.ExitReadLock();
			}
			if (srcBmp != null)
			{
				bool fileCreated = false;
				try
				{
					fileCreated = ScanToPDFPage.SaveToTiffFormat(srcBmp, tmpFile);
				}
				catch 
				{
					GlobalHelper.DeleteFile(tmpFile);
					tmpFile = null;
				}

				// Dispose the bitmap if we generated one
				if (!pageToOCR.IsMonochrome && convert)
					srcBmp.Dispose();

				if (fileCreated) convertedFilePath = tmpFile;
			}
			return convertedFilePath;
		}

		/// <summary>
		/// Function copied from http://support.microsoft.com/?kbid=319061
		/// This function optimises bitmap copy to only one bit per pixel
		/// </summary>
		/// <param name="sourceBitmap">The bitmap to copy to 1Bpp</param>
		/// <returns>A 1Bpp bitmap</returns>
		private Bitmap CopyTo1Bpp(Bitmap sourceBitmap, int bpp)
		{
			// Builds a 1- or 8-bit DIB through GDI and copies the source into it with BitBlt,
			// letting GDI do the colour reduction; any other bit depth is rejected.
			if (bpp != 1 && bpp != 8)
				throw new ArgumentException("1 or 8", "bpp");

			// Get width and height of bitmap
			int width = sourceBitmap.Width;
			int height = sourceBitmap.Height;

			// Width rounded up to a multiple of 8 (1001 becomes 1008); multiplied by the height
			// and divided by 8, this gives the byte size of a 1-bpp image.
			int stride = sourceBitmap.Width + 7 & ~7;
			int scanlineStride = (stride * height / 8);

			// GetHbitmap creates a GDI copy of the source, which must be freed with DeleteObject;
			// that is done below.
			IntPtr m_hBitmap = sourceBitmap.GetHbitmap();

			BITMAPINFO pbmi;
			pbmi = new BITMAPINFO();
			pbmi.biSize = 40;
			pbmi.biWidth = width;
			pbmi.biHeight = height;
			pbmi.biPlanes = 1;
			pbmi.biBitCount = (short)bpp;
			pbmi.biCompression = BI_RGB;
			pbmi.biSizeImage = (uint)scanlineStride;
			pbmi.biXPelsPerMeter = 1000000;
			pbmi.biYPelsPerMeter = 1000000;

			// Palette size is 2 for 1 bpp and 256 for 8 bpp; the 8-bpp palette is a grey ramp from
			// 0 to 255.
			uint numberOfColorsInPalette = (uint)1 << bpp;
			pbmi.biClrUsed = numberOfColorsInPalette;
			pbmi.biClrImportant = numberOfColorsInPalette;
			pbmi.cols = new uint[256];

			if (bpp == 1)
			{
				// black and white colors
				pbmi.cols[0] = MAKERGB(0, 0, 0);
				pbmi.cols[1] = MAKERGB(255, 255, 255);
			}
			else
			{
				for (int i = 0; i < numberOfColorsInPalette; i++)
				{
					// grey scale palette
					pbmi.cols[i] = MAKERGB(i, i, i);
				}
			}

			IntPtr pvBits;
			// pvBits receives the DIB's pixel pointer, which is not used here; BitBlt fills the
			// DIB through the destination DC.
			IntPtr m_hDIB = CreateDIBSection(IntPtr.Zero, ref pbmi, DIB_RGB_COLORS, out pvBits, IntPtr.Zero, 0);

			IntPtr dc = GetDC(IntPtr.Zero);
			IntPtr sourceHdc = CreateCompatibleDC(dc);

			SelectObject(sourceHdc, m_hBitmap);

			IntPtr destHdc = CreateCompatibleDC(dc);

			SelectObject(destHdc, m_hDIB);
			BitBlt(destHdc, 0, 0, width, height, sourceHdc, 0, 0, SRCCOPY);
			// Bitmap.FromHbitmap makes a managed copy, which is why the DIB and the DCs can be
			// released straight afterwards.
			Bitmap destbitmap = Bitmap.FromHbitmap(m_hDIB);
			destbitmap.SetResolution(sourceBitmap.HorizontalResolution, sourceBitmap.VerticalResolution);

			DeleteDC(sourceHdc);
			DeleteDC(destHdc);
			ReleaseDC(IntPtr.Zero, dc);
			DeleteObject(m_hBitmap);
			DeleteObject(m_hDIB);

			return destbitmap;
		}

		private static int SRCCOPY = 0xcc0020;
		/// <summary>
		/// Laid out field for field as the native bitmap info header, followed by a 256-entry
		/// inline palette, so CreateDIBSection can read it through ref marshalling.
		/// </summary>
		public struct BITMAPINFO
		{
			public uint biSize;
			public int biWidth, biHeight;
			public short biPlanes, biBitCount;
			public uint biCompression, biSizeImage;
			public int biXPelsPerMeter, biYPelsPerMeter;
			public uint biClrUsed, biClrImportant;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
			public uint[] cols;
		}

		static uint BI_RGB = 0;
		static uint DIB_RGB_COLORS = 0;

		/// <summary>
		/// Packs three components into one palette entry; every call in this class passes equal
		/// components (black, white or a grey level).
		/// </summary>
		static uint MAKERGB(int r, int g, int b)
		{
			return ((uint)((((byte)(b) | ((ushort)((byte)(r)) << 8)) | (((uint)(byte)(g)) << 16))));
		}

		[DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Unicode)]
		public static extern uint GetPrivateProfileString(
			string lpAppName,
			string lpKeyName,
			string lpDefault,
			StringBuilder lpReturnedString,
			uint nSize,
			string lpFileName);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		[DllImport("user32.dll")]
		public static extern int InvalidateRect(IntPtr hwnd, IntPtr rect, int bErase);

		[DllImport("user32.dll")]
		public static extern IntPtr GetDC(IntPtr hwnd);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

		[DllImport("gdi32.dll")]
		public static extern int DeleteDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

		[DllImport("gdi32.dll")]
		public static extern int BitBlt(IntPtr hdcDst, int xDst, int yDst, int w, int h, IntPtr hdcSrc, int xSrc, int ySrc, int rop);

		/// <summary>
		/// Creates the DIB described by bmi and returns its handle; the caller frees it with
		/// DeleteObject.
		/// </summary>
		[DllImport("gdi32.dll")]
		static extern IntPtr CreateDIBSection(
		   IntPtr hdc,
		   [In] ref BITMAPINFO bmi,
		   uint Usage,
		   out IntPtr bits,
		   IntPtr hSection,
		   uint dwOffset);

		// http://stackoverflow.com/questions/1619154/converting-a-colored-bitmap-image-to-1-bit-bitonal-with-specific-color-dither
		private Bitmap FaqCopyTo1Bpp(Bitmap b, float threshold)
		{
			// Converts to 1 bpp by thresholding brightness, pixel by pixel. Pixels brighter than
			// threshold set their bit, and all other bits stay 0 from the freshly created bitmap.
			if (ScanToPDFInstance.TraceSwitch.TraceVerbose) ScanToPDFInstance.WriteLine(this.InternalName, "FaqCopyTo1Bpp");

			int h = b.Height;
			int w = b.Width;
			Rectangle cloneRect = new Rectangle(0, 0, w, h);

			// Redraws other formats into 32bppPArgb so that every pixel is 4 bytes in blue, green,
			// red, alpha order, which the index arithmetic below relies on. The caller's bitmap is
			// never modified.
			Bitmap brg = null;
			if (b.PixelFormat != PixelFormat.Format32bppPArgb)
			{
				brg = new Bitmap(w, h, PixelFormat.Format32bppPArgb);
				Graphics g = Graphics.FromImage(brg);
				g.DrawImage(b, cloneRect, 0, 0, w, h, GraphicsUnit.Pixel);
				g.Dispose();

				b = brg;
			}

			System.Drawing.Imaging.BitmapData data = b.LockBits(cloneRect, System.Drawing.Imaging.ImageLockMode.ReadOnly, b.PixelFormat);

			Bitmap bwimg = new Bitmap(w, h, PixelFormat.Format1bppIndexed);
			System.Drawing.Imaging.BitmapData data2 = bwimg.LockBits(cloneRect, System.Drawing.Imaging.ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);

			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					// Byte offset of pixel x in row y: the row stride plus 4 bytes per pixel.
					int index = y * data.Stride + x * 4;
					byte blue = System.Runtime.InteropServices.Marshal.ReadByte(data.Scan0, index + 0);
					byte green = System.Runtime.InteropServices.Marshal.ReadByte(data.Scan0, index + 1);
					byte red = System.Runtime.InteropServices.Marshal.ReadByte(data.Scan0, index + 2);
					// GetBrightness is (max + min) / 2 over the 0..1 components; a grey of 200
					// gives 400/510, about 0.78, which passes a 0.5 threshold.
					float brightness = Color.FromArgb((int)red, (int)green, (int)blue).GetBrightness();

					if (brightness > threshold)
					{
						// Eight pixels per byte, most significant bit first: x = 10 lands in byte
						// 1 with mask 0x80 >> 2 = 0x20.
						int index2 = y * data2.Stride + (x >> 3);
						byte b_xy = System.Runtime.InteropServices.Marshal.ReadByte(data2.Scan0, index2);
						byte newbit = (byte)(0x80 >> (x & 0x7));
						System.Runtime.InteropServices.Marshal.WriteByte(data2.Scan0, index2, (byte)(b_xy | newbit));
					}
				}
			}
			bwimg.UnlockBits(data2);
			b.UnlockBits(data);
			if (brg != null)
				brg.Dispose();
			return bwimg;
		}

		#endregion


		#region IPlugIn<OCRRecognitionSettings> Members

		/// <summary>
		/// Explicit members that forward to the base class's members, so that the settings UI can
		/// reach this plug-in's instance, settings, folders and flags through the IPlugIn
		/// interface.
		/// </summary>
		IScanToPDF ScanToPDF.UI.IPlugIn<OCRRecognitionSettings>.ScanToPDFInstance { get { return this.ScanToPDFInstance; } }
		OCRRecognitionSettings ScanToPDF.UI.IPlugIn<OCRRecognitionSettings>.PlugInSettings { get { return this.PlugInSettings; } }
		string ScanToPDF.UI.IPlugIn<OCRRecognitionSettings>.PlugInDataFolder { get { return this.PlugInDataFolder; } }
		bool ScanToPDF.UI.IPlugIn<OCRRecognitionSettings>.CanBeDocumentDependent { get { return this.CanBeDocumentDependent; } }
		bool ScanToPDF.UI.IPlugIn<OCRRecognitionSettings>.IsDocumentProfileDependent { get { return this.IsDocumentProfileDependent; } set { this.IsDocumentProfileDependent = value; } }
		System.IO.Stream ScanToPDF.UI.IPlugIn<OCRRecognitionSettings>.HelpTableResourceStream { get { return this.HelpTableResourceStream; } }
		void ScanToPDF.UI.IPlugIn<OCRRecognitionSettings>.ChangeGlobalFlag(bool isDocumentProfileDependent) { this.ChangeGlobalFlag(isDocumentProfileDependent); }

		#endregion
	}
}
