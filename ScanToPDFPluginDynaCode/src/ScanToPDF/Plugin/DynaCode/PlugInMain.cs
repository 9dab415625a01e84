/*
 * Hosts a user-written script as a ScanToPDF plugin: it compiles the script text kept in the
 * plugin settings and connects each script method whose name matches a host event to that event.
 * ParametersLoad calls ActOnCodeScriptObject, which rebuilds the script only when the stored text
 * differs from the loaded code; ActualizeCode always recompiles and reactivates. HookEvent binds a
 * method by name through reflection, HookEvents attaches the bound delegates to the host instance,
 * and UnhookEvents detaches them. TriggerMethod calls lifecycle methods such as
 * InitializeProfileChange and FinalizeProfileChange by name. The oScript field and the delegate
 * fields are shared state, so delegates must be detached before oScript is replaced or recompiled.
 */
#region
using System;
using System.Data.SqlClient;
using System.Runtime.Remoting.Messaging;
using System.Reflection;
using System.Windows.Forms;
using System.IO;

using Vallator.Win32;
using Vallator.ToolKit.DynaCode;
using ScanToPDF.UI;

using Vallator.Gui.CodeIDE;
#endregion

namespace ScanToPDF.Plugin.DynaCode {
	/// <summary>
	/// Plugin entry point: settings handling comes from the generic base, and the
	/// IPlugIn&lt;DynaCodeSettings&gt; members at the end expose the same base values to UI code
	/// typed against that interface.
	/// </summary>
	public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<DynaCodeSettings,
                                                                    DynaCodeSettingsPage,
                                                                    PlugInMain>,
                                     IScanToPDFPlugInSettings,
                                     ScanToPDF.UI.IPlugIn<DynaCodeSettings> {
        #region Present Instance
        /// <summary>
        /// Current script object, null until ActOnCodeScriptObject or ActualizeCode creates it;
        /// every delegate held in the fields below targets its Instance, so those delegates are
        /// stale once this object is recompiled or replaced.
        /// </summary>
        internal VallatorScript oScript = null;
		#endregion

		#region External event automatic variables
#pragma warning disable 67
		// Triggered to allow plugins to cancel application startup
		private EventHandler<ScanToPDFCancelBaseEventArgs> plugInApplicationStartup = null;

		// Triggered to allow plugins to cancel application termination
		private EventHandler<ScanToPDFCancelBaseEventArgs> plugInApplicationTermination = null;

		/// <summary>
		/// Each field holds the delegate bound to the script method of the matching name, or null
		/// when the script lacks it; HookEvents fills them and UnhookEvents removes these same
		/// stored instances from the host.
		/// </summary>
		private EventHandler<UIEventArgs> plugInBuildUI = null;
		private EventHandler<BuildMenuEventArgs> plugInBuildMenu = null;
		private EventHandler<UIEventArgs> plugInUpdateUIState = null;
		private EventHandler<ParametersManagementEventArgs> plugInParametersManagement = null;
		private EventHandler<DocumentJobEventArgs> plugInDocumentSaved = null;
		private EventHandler<SaveCancelledEventArgs> plugInSaveCancelled = null;

		// Triggered every time an image is imported written
		private EventHandler<ImportFileEventArgs> plugInFileImport = null;

		// Triggered when a raw image is received from scanner infrastructure (preprocessing can be asked here.
		private EventHandler<ImageEventArgs> plugInScannedDib = null;

		// Triggered when preprocessing is to be performed
		private EventHandler<ImagesEventArgs> plugInPreprocessBitmap = null;

		// Triggered when an image for a capture has been assembled from scanners and preprocessing
		private EventHandler<ImageEventArgs> plugInBitmapCapture = null;

		// Triggered when file importer has split imported file into images
		private EventHandler<ImageEventArgs> plugInFileCapture = null;
		/// <summary>
		/// These fields follow the same rule: a null value means the compiled script defines no
		/// usable method for that event.
		/// </summary>
		private EventHandler<ImageEventArgs> plugInDeleteImage = null;
		private EventHandler<ImageCaptureEventArgs> plugInCaptureStart = null;
		private EventHandler<StatusDocumentJobEventArgs> plugInCaptureComplete = null;
		private EventHandler<ImageEventArgs> plugInPageAnalysis = null;
		private EventHandler<DocumentJobEventArgs> plugInBatchSeparation = null;
		private EventHandler<DocumentJobEventArgs> plugInClearBatch = null;
		private EventHandler<ButtonClickEventArgs> plugInButtonClick = null;
		private EventHandler<StartOfSaveBatchEventArgs> plugInStartOfSaveBatch = null;
		private EventHandler<EndOfSaveBatchEventArgs> plugInEndOfSaveBatch = null;
		private EventHandler<DocumentJobEventArgs> plugInDocumentSupervision = null;
		private EventHandler<DecideOnDocumentProfileEventArgs> plugInDecideOnDocumentProfile = null;
		private EventHandler<GetTasksToWaitForEventArgs> plugInGetTasksToWaitFor = null;

		// Triggered when metadata has to be computed at the time of persistence
		private EventHandler<DocumentJobEventArgs> plugInSetMetaData = null;

		// Triggered when metadata has to be acquired from user
		private EventHandler<DocumentDialogEventArgs> plugInShowMetaDataDialog = null;

		// Triggered when a new output path is required
		private EventHandler<OutputPathEventArgs> plugInGetOutputPath = null;

		// Triggered when document is being built in memory
		private EventHandler<BuildOutputDocumentEventArgs> plugInBuildOutputDocument = null;

		private EventHandler<LanguageEventArgs> plugInLoadLanguageDependentResources = null;

		/// <summary>
		/// Defines an event used to broadcast on document profile changes
		/// </summary>
		private EventHandler<DocumentProfileEventArgs> plugInDocumentProfileChanged = null;

		/// <summary>
		/// Provides PDF PageStamping when available
		/// </summary>
		private EventHandler<PDFStampingEventArgs> plugInPDFPageStamping = null;

		/// <summary>
		/// Provides PDF bookmarking
		/// </summary>
		private EventHandler<BookmarkingEventArgs> plugInPDFPageBookmarking = null;
		/// <summary>
		/// HookEvents binds these fields by literal names for GetNextPageToDisplay, DocumentSend
		/// and GetVariableValue, and by EventTriggerId names for the rest.
		/// </summary>
		private EventHandler<GetNextPageToDisplayEventArgs> plugInGetNextPageToDisplay = null;
		private EventHandler<DocumentProductionEventArgs> plugInResolveAppendSituation = null;
		private EventHandler<DocumentDialogEventArgs> plugInDocumentSend = null;
		private EventHandler<GetVariableValueEventArgs> plugInGetVariableValue = null;
		private EventHandler<EvaluateFunctionEventArgs> plugInEvaluateFunction = null;
		private EventHandler<LoadLanguageResourceManagersEventArgs> plugInLoadLanguageResourceManagers = null;
#pragma warning restore 67
		#endregion
		
		/// <summary>
		/// The base receives the plugin assembly, its internal and display names, its module id and
		/// two flags whose meaning lives in the base class.
		/// </summary>
		public PlugInMain()
			: base(Assembly.GetExecutingAssembly(),
			       "DynaCode",
			       "Dyna code",
			       ScanToPDFModule.ScanToPDFModuleID.flDynaCodePlugIn,
			       true, true) {
			// The resolve handler is registered on the whole AppDomain, so it is consulted for any
			// assembly load that fails in the process, not only for loads from this plugin.
			AppDomain currentDomain = AppDomain.CurrentDomain;
			currentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
		}

		/// <summary>
		/// Supplies the code editor libraries from resources embedded in this plugin. Only the
		/// short name is compared, ignoring case, so "Vallator.Gui.CodeIDE, Version=...,
		/// Culture=neutral" maps to the Lib.Vallator.Gui.CodeIDE.dll resource whatever version is
		/// asked for. A null return tells the runtime this handler could not supply the assembly,
		/// which happens for any other name, a missing resource, bytes that are not a valid image,
		/// or any exception.
		/// </summary>
		private static Assembly CurrentDomain_AssemblyResolve(object sender,
		                                                      ResolveEventArgs args) {
			// Stays null unless one of the four known names matches, which sends control to the
			// final null return.
			string resourceName = null;
			AssemblyName assemblyName = new AssemblyName(args.Name);
			string assemblyShortName = assemblyName.Name;
			// The true argument makes the comparison case-insensitive, so "vallator.gui.codeide"
			// matches as well.
			if (String.Compare(assemblyShortName, "Vallator.Gui.CodeIDE", true) == 0) {
				resourceName = "ScanToPDF.Plugin.DynaCode.Lib.Vallator.Gui.CodeIDE.dll";
			} else if (String.Compare(assemblyShortName,
			                          "ActiproSoftware.SyntaxEditor.Net20",
			                          true) == 0) {
				resourceName =
				    "ScanToPDF.Plugin.DynaCode.Lib.ActiproSoftware.SyntaxEditor.Net20.dll";
			} else if (String.Compare(assemblyShortName,
			                          "ActiproSoftware.Shared.Net20",
			                          true) == 0) {
				resourceName =
				    "ScanToPDF.Plugin.DynaCode.Lib.ActiproSoftware.Shared.Net20.dll";
			} else if (String.Compare(assemblyShortName,
			                          "ActiproSoftware.WinUICore.Net20",
			                          true) == 0) {
				resourceName =
				    "ScanToPDF.Plugin.DynaCode.Lib.ActiproSoftware.WinUICore.Net20.dll";
			}
			// A name with no mapped resource is declined at once, leaving resolution to other
			// handlers or the normal failure.
			if (!String.IsNullOrEmpty(resourceName)) {
				try {
					// Resource names are looked up in the plugin's own assembly; a missing one
					// yields a null stream, handled just below.
					using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName)) {
						if (stream == null) {
							return null;
						}
						// The buffer is sized from the full stream length so the whole image is
						// loaded in one call.
						byte[] assemblyData = new byte[stream.Length];
						int toRead = assemblyData.Length;
						int pos = 0;
						// Stream.Read may return fewer bytes than requested, so reading loops
						// until the buffer is full: for a 1000-byte resource returning 600 then
						// 400, pos goes 0, 600, 1000 and toRead goes 1000, 400, 0. A zero read
						// means end of stream and stops the loop early.
						while (toRead > 0) {
							int read = stream.Read(assemblyData, pos, toRead);
							if (read == 0) {
								break;
							}
							pos += read;
							toRead -= read;
						}
						// Stays null when the bytes are not a valid assembly image, so the caller
						// receives null rather than an exception.
						Assembly sharedAssembly = null;
						try {
							// Loading from a byte array gives an assembly with no file location on
							// disk.
							sharedAssembly = Assembly.Load(assemblyData);
						} catch (BadImageFormatException) {
						}
						return sharedAssembly;
					}
				} catch {
					// Nothing to do
					return null;
				}
			} else {
				// Names outside the four mapped libraries are not handled here.
				return null;
			}
		}

		/// <summary>
		/// Base loading runs first, then a fresh settings object bound to this plugin replaces any
		/// earlier one.
		/// </summary>
		public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs) {
			base.Load(sender, plugInLoadEventArgs);
			this.PlugInSettings = new DynaCodeSettings(this);
			// Script execution requests from the host reach the script only when a script object
			// already exists at this point; otherwise no handler is attached here.
			if (oScript != null) {
				plugInLoadEventArgs.ScanToPDFInstance.plugInRunDynamicCode +=
				    new EventHandler<RunScriptEventArgs>(oScript.RunDynamicCode);
			}
		}

		/// <summary>
		/// Tears down in reverse of setup: base unload, removal of the script-runner handler,
		/// detaching of script event handlers, then a final call into the script.
		/// </summary>
		public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs) {
			base.Unload(sender, plugInUnloadEventArgs);
			// Removing a newly built delegate works because delegate equality compares the target
			// and the method, and here both match the one added in Load.
			if (oScript != null) {
				plugInUnloadEventArgs.ScanToPDFInstance.plugInRunDynamicCode -=
				    new EventHandler<RunScriptEventArgs>(oScript.RunDynamicCode);
			}
			// Detaching before FinalizeProfileChange means the host no longer routes events into
			// the script while it shuts down.
			this.UnhookEvents();
			// will unload code and update UI accordingly
			this.TriggerMethod(EventTriggerId.FinalizeProfileChange,
			                   sender,
			                   plugInUnloadEventArgs);
		}

		/// <summary>
		/// Rebuilds the script only when the text in the settings differs from the code already
		/// loaded; identical text leaves the existing script, its hooked events and its state
		/// untouched, and skips InitializeProfileChange.
		/// </summary>
		private void ActOnCodeScriptObject() {
			bool reactivate = true;
			// String.Compare with no options is case-sensitive, so a change in letter case alone
			// forces a rebuild.
			if ((oScript != null) && (this.PlugInSettings != null) &&
			    (String.Compare(oScript.Code, this.PlugInSettings.MainScript) == 0)) {
				reactivate = false;
			}
			if (reactivate) {
				// Old delegates target the previous script instance, so they are detached before a
				// new script object takes its place.
				this.UnhookEvents();
				// The script starts with empty code and receives the settings text through Code
				// before compiling.
				oScript = new VallatorScript(ScanToPDFInstance, String.Empty, this.PlugInFolder);
				if (oScript != null) {
					oScript.Code = this.PlugInSettings.MainScript;
					// Events are hooked only after a successful compile and activation of the
					// instance that the delegates will target.
					if (oScript.CompileCode()) {
						// will not be in load procedure so that details can be setup
						// in document details
						oScript.ActivateInstance();
						this.HookEvents();
					}
				}
				// Called even when compiling failed; TriggerMethod then does nothing because it
				// requires a compiled script.
				this.TriggerMethod(EventTriggerId.InitializeProfileChange,
				                   ScanToPDFInstance,
				                   new PlugInLoadEventArgs(ScanToPDFInstance));
			}
		}
		
		/// <summary>
		/// Replaces the running script with the given code and reports whether both compiling and
		/// activation succeeded. The old script finishes first, handlers are detached, the same
		/// script object is reused when one exists, and events are rehooked and the script
		/// reinitialised at the end, whether or not the new code worked.
		/// </summary>
		internal bool ActualizeCode(string code) {
			// Runs FinalizeProfileChange on the code being replaced, while that compiled instance
			// still exists.
			TriggerMethod(EventTriggerId.FinalizeProfileChange,
			              ScanToPDFInstance,
			              new PlugInLoadEventArgs(ScanToPDFInstance));
			this.UnhookEvents();
			bool returnValue = false;
			// The first call creates the script object; later calls only swap its code, so the
			// object identity stays the same.
			if (oScript == null) {
				oScript = new VallatorScript(ScanToPDFInstance, code, PlugInFolder);
			} else {
				oScript.Code = code;
			}
			// A compile exception is logged when error tracing is on and leaves the result false,
			// which skips activation.
			try {
				returnValue = oScript.CompileCode();
			} catch (Exception ex) {
				if (ScanToPDFInstance.TraceSwitch.TraceError) {
					ScanToPDFInstance.WriteLine(this.InternalName,
					                            "Exception is raised when invoking CompileCode\n" +
					                            ex.Message);
				}
			}
			// A successful compile alone is not enough: activation must also succeed for the
			// method to return true.
			if (returnValue) {
				// Forces a new instance to be created from the freshly compiled code rather than
				// keeping one built from earlier code.
				oScript.ForceReactivation();
				try {
					returnValue = oScript.ActivateInstance();
				} catch (Exception ex) {
					if (ScanToPDFInstance.TraceSwitch.TraceError) {
						ScanToPDFInstance.WriteLine(this.InternalName,
						                            "Exception is raised when invokin ActivateInstance\n" +
						                            ex.Message);
					}
				}
			}
			// Runs even after a failure; HookEvent returns null whenever the script is not
			// compiled, which then leaves the fields null and attaches nothing.
			HookEvents();
			// Gives the new code its InitializeProfileChange call, which TriggerMethod skips if
			// the script is not compiled.
			TriggerMethod(EventTriggerId.InitializeProfileChange,
			              ScanToPDFInstance,
			              new PlugInLoadEventArgs(ScanToPDFInstance));
			// False when compiling failed, threw, or activation threw or reported failure.
			return returnValue;
		}

		/// <summary>
		/// Binds every known host event to the script method of the expected name, then attaches
		/// the bound ones to the host. The expected name is either an EventTriggerId name or a
		/// literal string, and it can differ from the field name: the save-cancelled handler must
		/// be named DocumentCanceled, the start-of-save handler StartOfSave, and the stamping and
		/// bookmarking handlers StampingPDFPages and BookmarkingPDFPages.
		/// </summary>
		private void HookEvents() {
			plugInDocumentProfileChanged =
			    (EventHandler<DocumentProfileEventArgs>)this.HookEvent(typeof(EventHandler<DocumentProfileEventArgs>),
			                                                           EventTriggerId.DocumentProfileChanged.ToString());
			// Names bound by literal strings rather than EventTriggerId must match the script
			// method exactly, for example ParametersManagement, BuildUI, UpdateUIState,
			// EndOfSaveBatch and GetTasksToWaitFor.
			plugInParametersManagement =
			    (EventHandler<ParametersManagementEventArgs>)this.HookEvent(typeof(EventHandler<ParametersManagementEventArgs>),
			                                                                "ParametersManagement");
			plugInApplicationStartup =
			    (EventHandler<ScanToPDFCancelBaseEventArgs>)this.HookEvent(typeof(EventHandler<ScanToPDFCancelBaseEventArgs>),
			                                                               EventTriggerId.ApplicationStartup.ToString());
			plugInApplicationTermination =
			    (EventHandler<ScanToPDFCancelBaseEventArgs>)this.HookEvent(typeof(EventHandler<ScanToPDFCancelBaseEventArgs>),
			                                                               EventTriggerId.ApplicationTermination.ToString());
			plugInBuildUI =
			    (EventHandler<UIEventArgs>)this.HookEvent(typeof(EventHandler<UIEventArgs>),
			                                              "BuildUI");
			plugInBuildMenu =
			    (EventHandler<BuildMenuEventArgs>)this.HookEvent(typeof(EventHandler<BuildMenuEventArgs>),
			                                                     EventTriggerId.BuildMenu.ToString());
			plugInUpdateUIState =
			    (EventHandler<UIEventArgs>)this.HookEvent(typeof(EventHandler<UIEventArgs>),
			                                              "UpdateUIState");
			plugInDocumentSaved =
			    (EventHandler<DocumentJobEventArgs>)this.HookEvent(typeof(EventHandler<DocumentJobEventArgs>),
			                                                       EventTriggerId.DocumentSaved.ToString());
			// The script method for this event must be named after
			// EventTriggerId.DocumentCanceled, not SaveCancelled.
			plugInSaveCancelled =
			    (EventHandler<SaveCancelledEventArgs>)this.HookEvent(typeof(EventHandler<SaveCancelledEventArgs>),
			                                                         EventTriggerId.DocumentCanceled.ToString());
			plugInFileImport =
			    (EventHandler<ImportFileEventArgs>)this.HookEvent(typeof(EventHandler<ImportFileEventArgs>),
			                                                      EventTriggerId.FileImport.ToString());
			plugInScannedDib =
			    (EventHandler<ImageEventArgs>)this.HookEvent(typeof(EventHandler<ImageEventArgs>),
			                                                 EventTriggerId.ScannedDib.ToString());
			plugInPreprocessBitmap =
			    (EventHandler<ImagesEventArgs>)this.HookEvent(typeof(EventHandler<ImagesEventArgs>),
			                                                  EventTriggerId.PreprocessBitmap.ToString());
			plugInBitmapCapture =
			    (EventHandler<ImageEventArgs>)this.HookEvent(typeof(EventHandler<ImageEventArgs>),
			                                                 EventTriggerId.BitmapCapture.ToString());
			plugInFileCapture =
			    (EventHandler<ImageEventArgs>)this.HookEvent(typeof(EventHandler<ImageEventArgs>),
			                                                 EventTriggerId.FileCapture.ToString());
			plugInPageAnalysis =
			    (EventHandler<ImageEventArgs>)this.HookEvent(typeof(EventHandler<ImageEventArgs>),
			                                                 EventTriggerId.PageAnalysis.ToString());
			plugInClearBatch =
			    (EventHandler<DocumentJobEventArgs>)this.HookEvent(typeof(EventHandler<DocumentJobEventArgs>),
			                                                       EventTriggerId.ClearBatch.ToString());
			plugInButtonClick =
			    (EventHandler<ButtonClickEventArgs>)this.HookEvent(typeof(EventHandler<ButtonClickEventArgs>),
			                                                       EventTriggerId.ButtonClick.ToString());
			plugInDeleteImage =
			    (EventHandler<ImageEventArgs>)this.HookEvent(typeof(EventHandler<ImageEventArgs>),
			                                                 EventTriggerId.DeleteImage.ToString());
			plugInCaptureStart =
			    (EventHandler<ImageCaptureEventArgs>)this.HookEvent(typeof(EventHandler<ImageCaptureEventArgs>),
			                                                        EventTriggerId.CaptureStart.ToString());
			plugInCaptureComplete =
			    (EventHandler<StatusDocumentJobEventArgs>)this.HookEvent(typeof(EventHandler<StatusDocumentJobEventArgs>),
			                                                             EventTriggerId.CaptureComplete.ToString());
			// The script method for this event must be named after EventTriggerId.StartOfSave.
			plugInStartOfSaveBatch =
			    (EventHandler<StartOfSaveBatchEventArgs>)this.HookEvent(typeof(EventHandler<StartOfSaveBatchEventArgs>),
			                                                            EventTriggerId.StartOfSave.ToString());
			plugInEndOfSaveBatch =
			    (EventHandler<EndOfSaveBatchEventArgs>)this.HookEvent(typeof(EventHandler<EndOfSaveBatchEventArgs>),
			                                                          "EndOfSaveBatch");
			plugInDocumentSupervision =
			    (EventHandler<DocumentJobEventArgs>)this.HookEvent(typeof(EventHandler<DocumentJobEventArgs>),
			                                                       EventTriggerId.DocumentSupervision.ToString());
			plugInDecideOnDocumentProfile =
			    (EventHandler<DecideOnDocumentProfileEventArgs>)this.HookEvent(typeof(EventHandler<DecideOnDocumentProfileEventArgs>),
			                                                                   EventTriggerId.DecideOnDocumentProfile.ToString());
			plugInGetTasksToWaitFor =
			    (EventHandler<GetTasksToWaitForEventArgs>)this.HookEvent(typeof(EventHandler<GetTasksToWaitForEventArgs>),
			                                                             "GetTasksToWaitFor");
			plugInSetMetaData =
			    (EventHandler<DocumentJobEventArgs>)this.HookEvent(typeof(EventHandler<DocumentJobEventArgs>),
			                                                       EventTriggerId.SetMetaData.ToString());
			plugInShowMetaDataDialog =
			    (EventHandler<DocumentDialogEventArgs>)this.HookEvent(typeof(EventHandler<DocumentDialogEventArgs>),
			                                                          EventTriggerId.ShowMetaDataDialog.ToString());
			plugInGetOutputPath =
			    (EventHandler<OutputPathEventArgs>)this.HookEvent(typeof(EventHandler<OutputPathEventArgs>),
			                                                      EventTriggerId.GetOutputPath.ToString());
			plugInBuildOutputDocument =
			    (EventHandler<BuildOutputDocumentEventArgs>)this.HookEvent(typeof(EventHandler<BuildOutputDocumentEventArgs>),
			                                                               EventTriggerId.BuildOutputDocument.ToString());
			// The stamping and bookmarking handlers bind to the StampingPDFPages and
			// BookmarkingPDFPages trigger names.
			plugInPDFPageStamping =
			    (EventHandler<PDFStampingEventArgs>)this.HookEvent(typeof(EventHandler<PDFStampingEventArgs>),
			                                                       EventTriggerId.StampingPDFPages.ToString());
			plugInPDFPageBookmarking =
			    (EventHandler<BookmarkingEventArgs>)this.HookEvent(typeof(EventHandler<BookmarkingEventArgs>),
			                                                       EventTriggerId.BookmarkingPDFPages.ToString());
			plugInBatchSeparation =
			    (EventHandler<DocumentJobEventArgs>)this.HookEvent(typeof(EventHandler<DocumentJobEventArgs>),
			                                                       EventTriggerId.BatchSeparation.ToString());
			plugInResolveAppendSituation =
			    (EventHandler<DocumentProductionEventArgs>)this.HookEvent(typeof(EventHandler<DocumentProductionEventArgs>),
			                                                              EventTriggerId.ResolveAppendSituation.ToString());
			plugInGetNextPageToDisplay =
			    (EventHandler<GetNextPageToDisplayEventArgs>)this.HookEvent(typeof(EventHandler<GetNextPageToDisplayEventArgs>),
			                                                                "GetNextPageToDisplay");
			plugInDocumentSend =
			    (EventHandler<DocumentDialogEventArgs>)this.HookEvent(typeof(EventHandler<DocumentDialogEventArgs>),
			                                                          "DocumentSend");
			plugInGetVariableValue =
			    (EventHandler<GetVariableValueEventArgs>)this.HookEvent(typeof(EventHandler<GetVariableValueEventArgs>),
			                                                            "GetVariableValue");
			plugInEvaluateFunction =
			    (EventHandler<EvaluateFunctionEventArgs>)this.HookEvent(typeof(EventHandler<EvaluateFunctionEventArgs>),
			                                                            EventTriggerId.EvaluateFunction.ToString());
			plugInLoadLanguageResourceManagers =
			    (EventHandler<LoadLanguageResourceManagersEventArgs>)this.HookEvent(typeof(EventHandler<LoadLanguageResourceManagersEventArgs>),
			                                                                        EventTriggerId.LoadLanguageResourceManagers.ToString());
			plugInLoadLanguageDependentResources =
			    (EventHandler<LanguageEventArgs>)this.HookEvent(typeof(EventHandler<LanguageEventArgs>),
			                                                    "LoadLanguageDependentResources");

			// Attachment happens only while a host instance is present, and each handler only when
			// the script defines it, so a script receives just the events it implements.
			if (this.ScanToPDFInstance != null) {
				if (plugInDocumentProfileChanged != null) {
					ScanToPDFInstance.plugInDocumentProfileChanged += plugInDocumentProfileChanged;
				}
				if (plugInLoadLanguageDependentResources != null) {
					ScanToPDFInstance.plugInLoadLanguageDependentResources +=
					    plugInLoadLanguageDependentResources;
				}
				if (plugInParametersManagement != null) {
					ScanToPDFInstance.plugInParametersManagement +=
					    plugInParametersManagement;
				}
				if (plugInApplicationStartup != null) {
					ScanToPDFInstance.plugInApplicationStartup +=
					    plugInApplicationStartup;
				}
				if (plugInApplicationTermination != null) {
					ScanToPDFInstance.plugInApplicationTermination +=
					    plugInApplicationTermination;
				}
				if (plugInBuildUI != null) {
					ScanToPDFInstance.plugInBuildUI += plugInBuildUI;
				}
				if (plugInBuildMenu != null) {
					ScanToPDFInstance.plugInBuildMenu += plugInBuildMenu;
				}
				if (plugInUpdateUIState != null) {
					this.ScanToPDFInstance.plugInUpdateUIState += this.plugInUpdateUIState;
				}
				if (plugInDocumentSaved != null) {
					ScanToPDFInstance.plugInDocumentSaved += plugInDocumentSaved;
				}
				if (plugInSaveCancelled != null) {
					ScanToPDFInstance.plugInSaveCancelled += plugInSaveCancelled;
				}
				if (plugInFileImport != null) {
					ScanToPDFInstance.plugInFileImport += plugInFileImport;
				}
				if (plugInScannedDib != null) {
					ScanToPDFInstance.plugInScannedDib += plugInScannedDib;
				}
				if (plugInPreprocessBitmap != null) {
					ScanToPDFInstance.plugInPreprocessBitmap += plugInPreprocessBitmap;
				}
				if (plugInBitmapCapture != null) {
					ScanToPDFInstance.plugInBitmapCapture += plugInBitmapCapture;
				}
				if (plugInFileCapture != null) {
					ScanToPDFInstance.plugInFileCapture += plugInFileCapture;
				}
				if (plugInPageAnalysis != null) {
					ScanToPDFInstance.plugInPageAnalysis += plugInPageAnalysis;
				}
				if (plugInClearBatch != null) {
					ScanToPDFInstance.plugInClearBatch += plugInClearBatch;
				}
				if (plugInButtonClick != null) {
					ScanToPDFInstance.plugInButtonClick += plugInButtonClick;
				}
				if (plugInDeleteImage != null) {
					ScanToPDFInstance.plugInDeleteImage += plugInDeleteImage;
				}
				if (plugInCaptureStart != null) {
					ScanToPDFInstance.plugInCaptureStart += plugInCaptureStart;
				}
				if (plugInCaptureComplete != null) {
					ScanToPDFInstance.plugInCaptureComplete += plugInCaptureComplete;
				}
				if (plugInStartOfSaveBatch != null) {
					ScanToPDFInstance.plugInStartOfSaveBatch += plugInStartOfSaveBatch;
				}
				if (plugInEndOfSaveBatch != null) {
					ScanToPDFInstance.plugInEndOfSaveBatch += plugInEndOfSaveBatch;
				}
				if (plugInDocumentSupervision != null) {
					ScanToPDFInstance.plugInDocumentSupervision += plugInDocumentSupervision;
				}
				if (plugInDecideOnDocumentProfile != null) {
					ScanToPDFInstance.plugInDecideOnDocumentProfile +=
					    plugInDecideOnDocumentProfile;
				}
				if (plugInGetTasksToWaitFor != null) {
					ScanToPDFInstance.plugInGetTasksToWaitFor += plugInGetTasksToWaitFor;
				}
				if (plugInSetMetaData != null) {
					ScanToPDFInstance.plugInSetMetaData += plugInSetMetaData;
				}
				if (plugInShowMetaDataDialog != null) {
					ScanToPDFInstance.plugInShowMetaDataDialog += plugInShowMetaDataDialog;
				}
				if (plugInGetOutputPath != null) {
					ScanToPDFInstance.plugInGetOutputPath += plugInGetOutputPath;
				}
				if (plugInBuildOutputDocument != null) {
					ScanToPDFInstance.plugInBuildOutputDocument += plugInBuildOutputDocument;
				}
				if (plugInPDFPageStamping != null) {
					ScanToPDFInstance.plugInPDFPageStamping += plugInPDFPageStamping;
				}
				if (plugInPDFPageBookmarking != null) {
					ScanToPDFInstance.plugInPDFPageBookmarking += plugInPDFPageBookmarking;
				}
				if (plugInResolveAppendSituation != null) {
					ScanToPDFInstance.plugInResolveAppendSituation +=
					    plugInResolveAppendSituation;
				}
				if (plugInGetNextPageToDisplay != null) {
					ScanToPDFInstance.plugInGetNextPageToDisplay += plugInGetNextPageToDisplay;
				}
				if (plugInDocumentSend != null) {
					ScanToPDFInstance.plugInDocumentSend += plugInDocumentSend;
				}
				if (plugInGetVariableValue != null) {
					ScanToPDFInstance.plugInGetVariableValue += plugInGetVariableValue;
				}
				if (plugInEvaluateFunction != null) {
					ScanToPDFInstance.plugInEvaluateFunction += plugInEvaluateFunction;
				}
				if (plugInLoadLanguageResourceManagers != null) {
					ScanToPDFInstance.plugInLoadLanguageResourceManagers +=
					    plugInLoadLanguageResourceManagers;
				}
			}
		}

		/// <summary>
		/// Returns a delegate of the given type bound to the script instance method called
		/// eventName, or null. The method is looked up first so that absent methods are skipped
		/// quietly; when the name exists but its signature does not fit the delegate type,
		/// CreateDelegate throws, the error is logged, and null is returned so that event stays
		/// unhooked. For example, a script method BuildMenu(object, BuildMenuEventArgs) binds to
		/// EventHandler&lt;BuildMenuEventArgs&gt;.
		/// </summary>
		private Delegate HookEvent(Type type, string eventName) {
			Delegate returnValue = null;
			// An uncompiled script yields null for every name.
			if ((oScript != null) && oScript.Compiled) {
				try {
					if (oScript.FindInstanciatedMethod(eventName) != null) {
						returnValue = Delegate.CreateDelegate(type, oScript.Instance, eventName);
					}
				} catch (Exception ex) {
					if (ScanToPDFInstance.TraceSwitch.TraceError) {
						ScanToPDFInstance.WriteLine(this.InternalName,
						                            "Exception is raised matching event " +
						                            eventName + "\n" + ex.Message);
					}
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Detaches the delegates stored by the last HookEvents call; removal succeeds because the
		/// same delegate objects are passed back. The fields keep their values afterwards, and the
		/// next HookEvents overwrites them.
		/// </summary>
		private void UnhookEvents() {
			if (plugInDocumentProfileChanged != null) {
				ScanToPDFInstance.plugInDocumentProfileChanged -=
				    plugInDocumentProfileChanged;
			}
			if (plugInLoadLanguageDependentResources != null) {
				ScanToPDFInstance.plugInLoadLanguageDependentResources -=
				    plugInLoadLanguageDependentResources;
			}
			if (plugInParametersManagement != null) {
				ScanToPDFInstance.plugInParametersManagement -= plugInParametersManagement;
			}
			if (plugInApplicationStartup != null) {
				ScanToPDFInstance.plugInApplicationStartup -= plugInApplicationStartup;
			}
			if (plugInApplicationTermination != null) {
				ScanToPDFInstance.plugInApplicationTermination -= plugInApplicationTermination;
			}
			if (plugInBuildUI != null) {
				ScanToPDFInstance.plugInBuildUI -= plugInBuildUI;
			}
			if (plugInBuildMenu != null) {
				ScanToPDFInstance.plugInBuildMenu -= plugInBuildMenu;
			}
			if (plugInUpdateUIState != null) {
				this.ScanToPDFInstance.plugInUpdateUIState -= this.plugInUpdateUIState;
			}
			if (plugInDocumentSaved != null) {
				ScanToPDFInstance.plugInDocumentSaved -= plugInDocumentSaved;
			}
			if (plugInSaveCancelled != null) {
				ScanToPDFInstance.plugInSaveCancelled -= plugInSaveCancelled;
			}
			if (plugInFileImport != null) {
				ScanToPDFInstance.plugInFileImport -= plugInFileImport;
			}
			if (plugInScannedDib != null) {
				ScanToPDFInstance.plugInScannedDib -= plugInScannedDib;
			}
			if (plugInPreprocessBitmap != null) {
				ScanToPDFInstance.plugInPreprocessBitmap -= plugInPreprocessBitmap;
			}
			if (plugInBitmapCapture != null) {
				ScanToPDFInstance.plugInBitmapCapture -= plugInBitmapCapture;
			}
			if (plugInFileCapture != null) {
				ScanToPDFInstance.plugInFileCapture -= plugInFileCapture;
			}
			if (plugInPageAnalysis != null) {
				ScanToPDFInstance.plugInPageAnalysis -= plugInPageAnalysis;
			}
			if (plugInClearBatch != null) {
				ScanToPDFInstance.plugInClearBatch -= plugInClearBatch;
			}
			if (plugInButtonClick != null) {
				ScanToPDFInstance.plugInButtonClick -= plugInButtonClick;
			}
			if (plugInDeleteImage != null) {
				ScanToPDFInstance.plugInDeleteImage -= plugInDeleteImage;
			}
			if (plugInCaptureStart != null) {
				ScanToPDFInstance.plugInCaptureStart -= plugInCaptureStart;
			}
			if (plugInCaptureComplete != null) {
				ScanToPDFInstance.plugInCaptureComplete -= plugInCaptureComplete;
			}
			if (plugInStartOfSaveBatch != null) {
				ScanToPDFInstance.plugInStartOfSaveBatch -= plugInStartOfSaveBatch;
			}
			if (plugInEndOfSaveBatch != null) {
				ScanToPDFInstance.plugInEndOfSaveBatch -= plugInEndOfSaveBatch;
			}
			if (plugInDocumentSupervision != null) {
				ScanToPDFInstance.plugInDocumentSupervision -= plugInDocumentSupervision;
			}
			if (plugInDecideOnDocumentProfile != null) {
				ScanToPDFInstance.plugInDecideOnDocumentProfile -=
				    plugInDecideOnDocumentProfile;
			}
			if (plugInGetTasksToWaitFor != null) {
				ScanToPDFInstance.plugInGetTasksToWaitFor -= plugInGetTasksToWaitFor;
			}
			if (plugInSetMetaData != null) {
				ScanToPDFInstance.plugInSetMetaData -= plugInSetMetaData;
			}
			if (plugInShowMetaDataDialog != null) {
				ScanToPDFInstance.plugInShowMetaDataDialog -= plugInShowMetaDataDialog;
			}
			if (plugInGetOutputPath != null) {
				ScanToPDFInstance.plugInGetOutputPath -= plugInGetOutputPath;
			}
			if (plugInBuildOutputDocument != null) {
				ScanToPDFInstance.plugInBuildOutputDocument -= plugInBuildOutputDocument;
			}
			if (plugInPDFPageStamping != null) {
				ScanToPDFInstance.plugInPDFPageStamping -= plugInPDFPageStamping;
			}
			if (plugInPDFPageBookmarking != null) {
				ScanToPDFInstance.plugInPDFPageBookmarking -= plugInPDFPageBookmarking;
			}
			if (plugInResolveAppendSituation != null) {
				ScanToPDFInstance.plugInResolveAppendSituation -=
				    plugInResolveAppendSituation;
			}
			if (plugInGetNextPageToDisplay != null) {
				ScanToPDFInstance.plugInGetNextPageToDisplay -= plugInGetNextPageToDisplay;
			}
			if (plugInDocumentSend != null) {
				ScanToPDFInstance.plugInDocumentSend -= plugInDocumentSend;
			}
			if (plugInGetVariableValue != null) {
				ScanToPDFInstance.plugInGetVariableValue -= plugInGetVariableValue;
			}
			if (plugInEvaluateFunction != null) {
				ScanToPDFInstance.plugInEvaluateFunction -= plugInEvaluateFunction;
			}
			if (plugInLoadLanguageResourceManagers != null) {
				ScanToPDFInstance.plugInLoadLanguageResourceManagers -=
				    plugInLoadLanguageResourceManagers;
			}
		}

		/// <summary>
		/// Calls the script method named after the trigger id with the given sender and arguments
		/// through reflection, for lifecycle calls that are not host events. It returns true only
		/// when the method exists and runs without throwing. Exceptions from inside the script
		/// reach the catch wrapped by MethodInfo.Invoke in a TargetInvocationException, so the
		/// logged message is the wrapper's.
		/// </summary>
		private bool TriggerMethod(EventTriggerId eventTriggerId,
		                           object sender,
		                           EventArgs eventArgs) {
			var returnValue = false;
			// Nothing is invoked and false is returned when there is no compiled script.
			if ((oScript != null) && oScript.Compiled) {
				try {
					MethodInfo methodInfo =
					    oScript.FindInstanciatedMethod(eventTriggerId.ToString());
					// The script must have a live instance, because the method is called as an
					// instance method.
					if ((methodInfo != null) && (oScript.Instance != null)) {
						methodInfo.Invoke(oScript.Instance, new object[]{sender, eventArgs});
						returnValue = true;
					}
				} catch (Exception ex) {
					if (ScanToPDFInstance.TraceSwitch.TraceError) {
						ScanToPDFInstance.WriteLine(this.InternalName,
						                            "Exception is raised when invoking " +
						                            eventTriggerId.ToString() + "\n" +
						                            ex.Message);
					}
				}
			}
			return returnValue;
		}
		
		/// <summary>
		/// Once the base has loaded the settings successfully, the script is rebuilt when its
		/// stored text has changed; a failed load leaves the current script and its hooks as they
		/// are.
		/// </summary>
		protected override bool ParametersLoad(ParametersManagementEventArgs evArgs, string currentSettingsPath) {
			bool returnValue = base.ParametersLoad(evArgs, currentSettingsPath);
			if (returnValue) {
				this.ActOnCodeScriptObject();
			}
			return returnValue;
		}
		
		#region IPlugIn<T> Members
		/// <summary>
		/// The explicit IPlugIn&lt;DynaCodeSettings&gt; members below forward to the base class, so
		/// both views of the plugin return the same objects.
		/// </summary>
		IScanToPDF ScanToPDF.UI.IPlugIn<DynaCodeSettings>.ScanToPDFInstance {
			get {
				return this.ScanToPDFInstance;
			}
		}

		DynaCodeSettings ScanToPDF.UI.IPlugIn<DynaCodeSettings>.PlugInSettings {
			get {
				return this.PlugInSettings;
			}
		}

		/// <summary>
		/// Reads the base class value directly.
		/// </summary>
		string ScanToPDF.UI.IPlugIn<DynaCodeSettings>.PlugInDataFolder {
			get {
				return base.PlugInDataFolder;
			}
		}

		bool ScanToPDF.UI.IPlugIn<DynaCodeSettings>.CanBeDocumentDependent {
			get {
				return this.CanBeDocumentDependent;
			}
		}

		/// <summary>
		/// The setter writes through to the base property, so a change made via the interface is
		/// seen by the plugin itself.
		/// </summary>
		bool ScanToPDF.UI.IPlugIn<DynaCodeSettings>.IsDocumentProfileDependent {
			get {
				return this.IsDocumentProfileDependent;
			}
			set {
				this.IsDocumentProfileDependent = value;
			}
		}

		System.IO.Stream ScanToPDF.UI.IPlugIn<DynaCodeSettings>.HelpTableResourceStream {
			get {
				return this.HelpTableResourceStream;
			}
		}

		/// <summary>
		/// Forwards to the base implementation with the same flag.
		/// </summary>
		void ScanToPDF.UI.IPlugIn<DynaCodeSettings>.ChangeGlobalFlag(bool isDocumentProfileDependent) {
			this.ChangeGlobalFlag(isDocumentProfileDependent);
		}
		#endregion
	}
}
