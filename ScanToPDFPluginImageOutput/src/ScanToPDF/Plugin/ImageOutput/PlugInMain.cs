/*
 * Hooks the host's variable, output-format and build events so scanned documents can be saved as
 * per-page image files or per-page PDFs. Load attaches three handlers, defines three variables and
 * initialises FreeImage, and Unload detaches the handlers. BuildOutputDocument branches on the
 * trigger id: secondary exports, per-page PDFs, a TIFF producer handed back to the host, or
 * per-page images. GetSuggestionFilePath builds file names from a pattern, raising %increment% and
 * %version% until the name is free. _ImageIncrement is the shared page counter, read back as the
 * ImageIncrement variable and reset to zero around each page loop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Text;
using FreeImageAPI;
using Vallator;
using Vallator.Core;
using Vallator.Images;
using Vallator.Parsers;
using Vallator.ToolKit.PDF;
using Vallator.ToolKit.TIF;
using ScanToPDF;
using ScanToPDF.Plugin;
using ScanToPDF.UI;

namespace ScanToPDF.Plugin.ImageOutput
{
	public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<ImageOutputSettings, ImageOutputSettingsPage, PlugInMain>, IScanToPDFPlugInSettings, IPlugIn<ImageOutputSettings>, IScanToPDFPlugIn
	{
		/// <summary>
		/// Page counter for the current save loop: 1-based while a loop runs, zero otherwise.
		/// </summary>
		long _ImageIncrement;

		public static readonly String STR_ImageExtension = "ImageExtension";
		public static readonly String STR_ImportedImageExtension = "ImportedImageExtension";
		public static readonly String STR_ImageIncrement = "ImageIncrement";
		/// <summary>
		/// Placeholders that DoIncrement and DoVersion look for; GetSuggestionFilePath writes their
		/// current values into GlobalVars before each parse.
		/// </summary>
		public static readonly String STR_Increment = "%increment%";
		public static readonly String STR_Version = "%version%";

		/// <summary>
		/// {0} is the left padding that indents continuation lines; {1} is the optional version
		/// line built in Load.
		/// </summary>
		const string FreeImageCopyright =
			"This plugin uses the FreeImage open source image library.\r\n" +
			"{0}See http://freeimage.sourceforge.net for details.\r\n" +
			"{0}FreeImage is used under the GNU GPL version.{1}";

		public PlugInMain()
			: base(Assembly.GetExecutingAssembly(), "ImageOutput", "Image Output", ScanToPDFModule.ScanToPDFModuleID.ImageOutput, true, true)
		{ }

		public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
		{
			base.Load(sender, plugInLoadEventArgs);

			// Created before the handlers are attached because GetVariableValue and
			// BuildOutputDocument read PlugInSettings.
			PlugInSettings = new ImageOutputSettings(this);

			// Unload removes the same three handlers; an event handler added twice without removal
			// would run twice per event.
			plugInLoadEventArgs.ScanToPDFInstance.plugInGetVariableValue += new EventHandler<GetVariableValueEventArgs>(GetVariableValue);
			plugInLoadEventArgs.ScanToPDFInstance.plugInGetPossibleOutputFileFormats += new EventHandler<DocumentJobEventArgs>(GetPossibleOutputFileFormats);
			plugInLoadEventArgs.ScanToPDFInstance.plugInBuildOutputDocument += new EventHandler<BuildOutputDocumentEventArgs>(BuildOutputDocument);

			plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_ImageExtension] = new VariableDefinition(STR_ImageExtension, VariableDataType.String);
			plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_ImportedImageExtension] = new VariableDefinition(STR_ImportedImageExtension, VariableDataType.String);
			plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_ImageIncrement] = new VariableDefinition(STR_ImageIncrement, VariableDataType.Number);

			Version freeImageVersion = null;
			string version = string.Empty;
			FreeImage.Initialise(PlugInFolder, out freeImageVersion);

			// Padding one space out to a width of 23 gives a string of 23 spaces.
			string leftPad = " ".PadRight(23);
			// If Initialise reports no version, the version line stays empty and {1} prints
			// nothing.
			if (freeImageVersion != null)
			{
				version = string.Format("\r\n{0}FreeImage v{1}", leftPad, freeImageVersion);
			}
			Comment = string.Format(FreeImageCopyright.ToString(), leftPad, version);

			List<string> psKeywords = new List<string>();
			psKeywords.Add(STR_Increment);
			psKeywords.Add(STR_Version);
		}

		public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
		{
			base.Unload(sender, plugInUnloadEventArgs);
			// A new delegate instance still removes the handler because delegate equality compares
			// the target and the method.
			plugInUnloadEventArgs.ScanToPDFInstance.plugInGetVariableValue -= new EventHandler<GetVariableValueEventArgs>(GetVariableValue);
			plugInUnloadEventArgs.ScanToPDFInstance.plugInGetPossibleOutputFileFormats -= new EventHandler<DocumentJobEventArgs>(GetPossibleOutputFileFormats);
			plugInUnloadEventArgs.ScanToPDFInstance.plugInBuildOutputDocument -= new EventHandler<BuildOutputDocumentEventArgs>(BuildOutputDocument);
		}

		/// <summary>
		/// Variable names compare case-insensitively; any other name leaves HasValue untouched so
		/// another handler can answer.
		/// </summary>
		private void GetVariableValue(object sender, GetVariableValueEventArgs e)
		{
			if (String.Compare(e.VariableName, STR_ImageExtension, true) == 0)
			{
				if (PlugInSettings != null)
				{
					// The extension is reported without its leading dot, e.g. ".jpg" becomes
					// "jpg"; when PlugInSettings is null HasValue stays false.
					string extension = e.Document.OutputFileExtension;
					if (extension.StartsWith(".")) extension = extension.Substring(1);
					e.Value = extension;
					e.HasValue = true;
				}
			}
			else if (String.Compare(e.VariableName, STR_ImportedImageExtension, true) == 0)
			{
				// Uses the first imported path that has an extension and keeps the dot, unlike
				// ImageExtension; with no document, no imports or no extension it falls back to
				// ".pdf".
				string extension = null;
				if (e.Document != null)
				{
					List<string> filePathList = e.Document.GetImportedFilePathList();
					if (filePathList != null && filePathList.Count > 0)
					{
						foreach (string path in filePathList)
						{
							extension = Path.GetExtension(path);
							if (!string.IsNullOrEmpty(extension))
							{
								break;
							}
						}
					}
				}

				if (string.IsNullOrEmpty(extension))
				{
					extension = ".pdf";
				}

				e.Value = extension;
				e.HasValue = true;
			}
			else if (String.Compare(e.VariableName, STR_ImageIncrement, true) == 0)
			{
				e.Value = _ImageIncrement;
				e.HasValue = true;
			}
		}

		private void GetPossibleOutputFileFormats(object sender, DocumentJobEventArgs e)
		{
			// Rebuilds the allowed set from NotSet on every call, so formats disabled since the
			// last call drop out.
			e.Document.AllowedOutputFormats = OutputFormat.NotSet;
			CheckOutputFormat(e, OutputFormat.Pdf);
			CheckOutputFormat(e, OutputFormat.Tiff);
			CheckOutputFormat(e, OutputFormat.Jpeg);
			CheckOutputFormat(e, OutputFormat.Png);
			CheckOutputFormat(e, OutputFormat.Bmp);
		}

		private void CheckOutputFormat(DocumentJobEventArgs e, OutputFormat format)
		{
			// Adds a format only if the settings enable it, e.g. AvailableFormats of Pdf|Png gives
			// AllowedOutputFormats of Pdf|Png; the second test only skips bits already set.
			if ((PlugInSettings.AvailableFormats & format) != 0 &&
				(e.Document.AllowedOutputFormats & format) == 0)
			{
				e.Document.AllowedOutputFormats |= format;
			}
		}

		/// <summary>
		/// Handle the BuidOutputDocument event here.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BuildOutputDocument(object sender, BuildOutputDocumentEventArgs e)
		{
			// When the plug-in is inactive nothing is changed and JobDoneByPlugIn keeps the host's
			// value.
			if (!IsActive)
			{
				if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
				{
					((ITracer)ScanToPDFInstance).WriteLine(InternalName, string.Format(
						"Plugin disabled -> Skip [{1}] ({0})",
						e.ScanToPDFInstance.DocumentProfile,
						"BuildOutputDocument"));
				}
				return;
			}

			// Exceptions from any branch are swallowed, so the ProducePDFFile check below still
			// runs.
			try
			{
				switch (e.EventTriggerId)
				{
					case EventTriggerId.FormatPages:
						if (PlugInSettings.SecondaryImageExportEnabled)
						{
							SaveSecondaryImages(sender, e);
						}
						break;
					case EventTriggerId.SinglePagePDF:
						if (PlugInSettings.SinglePagePDF)
						{
							// The called method first resets JobDoneByPlugIn to false, so it is
							// set to true only after it returns; page failures show up in e.Cancel
							// instead.
							SaveDocumentUsingSinglePagePDFFormat(sender, e, e.Document, PlugInSettings.PageFileNameSyntax, false);
							e.JobDoneByPlugIn = true;
						}
						break;
					case EventTriggerId.SaveFileWorkerTIF:
						// For TIFF the plug-in only supplies the producer and leaves
						// JobDoneByPlugIn false so the host builds the file; without FreeImage the
						// producer is left unset.
						TifDocumentProducer producer = new TifDocumentProducer(PlugInFolder);
						if (producer.IsEngineAvailable == false)
						{
							producer.Dispose();
							if (ScanToPDFInstance.TraceSwitch.TraceError)
							{
								((ITracer)ScanToPDFInstance).WriteLine(InternalName, "FreeImage.dll seems to be missing. Aborting.");
							}
						}
						else
						{
							e.DocumentProducer = producer;
						}
						e.JobDoneByPlugIn = false;
						break;
					case EventTriggerId.SaveFileWorkerImages:
						// JobDoneByPlugIn is decided inside the called method.
						SaveDocumentUsingSinglePageImageFormat(sender, e, e.Document, PlugInSettings.PageFileNameSyntax, false);
						break;
				}
			}
			catch (Exception ex)
			{
				if (ScanToPDFInstance.TraceSwitch.TraceError)
				{
					((ITracer)ScanToPDFInstance).WriteLine(InternalName, "Exception in BuildOutputDocument:\n" + ex.Message);
				}
			}

			// if an option to save as pdf is enabled then don't end the job
			if (PlugInSettings.ProducePDFFile && !PlugInSettings.SinglePagePDF)
			{
				// Overrides any true set above, e.g. by the image branch, so the host still
				// produces its own PDF.
				e.JobDoneByPlugIn = false;
			}
		}

		/// <summary>
		/// Exports an extra copy named by SecondaryFileNameFormat, working on a clone so the main
		/// document's OutputFilePath is unchanged. incrementValue starts at 0, so %increment%
		/// begins at 1. The clone's format picks the writer: TIFF through TifDocumentProducer,
		/// JPEG, PNG and BMP page by page, and any other format writes nothing. A failed folder
		/// creation is ignored, and the existence check below then skips the export.
		/// </summary>
		private void SaveSecondaryImages(object sender, BuildOutputDocumentEventArgs e)
		{
			ScanToPDFDocument outputDocument = e.Document.Clone();
			long incrementValue = 0L;
			outputDocument.OutputFilePath = GetSuggestionFilePath(e.Document.OutputFolder, outputDocument, ref incrementValue, PlugInSettings.SecondaryFileNameFormat);

			// if the suggested file path has a valid directory and there is a setting on to 
			// autocreate folders, then don't sweat it -- add the folders.
			if (PlugInSettings.AutoCreateFolder &&
				!string.IsNullOrEmpty(outputDocument.OutputFilePath) &&
				!Directory.Exists(outputDocument.OutputFolder))
			{
				try
				{
					Directory.CreateDirectory(outputDocument.OutputFolder);
				}
				catch
				{
				}
			}

			// if the folder exists
			if (Directory.Exists(outputDocument.OutputFolder))
			{
				try
				{
					switch (outputDocument.OutputFormat)
					{
						case OutputFormat.Tiff:
							using (TifDocumentProducer producer = new TifDocumentProducer(PlugInFolder))
							{
								producer.Initialize(e);
								if (producer.IsEngineAvailable == false)
								{
									if (ScanToPDFInstance.TraceSwitch.TraceError)
									{
										((ITracer)ScanToPDFInstance).WriteLine(InternalName, "FreeImage.dll seems to be missing. Aborting.");
									}
								}
								else
								{
									SaveCancellationReason reason;
									producer.BuildTheDocument(outputDocument, e.ScanToPDFInstance.CoreSettings.PDFPreferences, out reason);
								}
							}
							break;
						case OutputFormat.Jpeg:
						case OutputFormat.Png:
						case OutputFormat.Bmp:
							// secondary = true makes later page names use the original document as
							// the pattern context.
							SaveDocumentUsingSinglePageImageFormat(sender, e, outputDocument, PlugInSettings.SecondaryFileNameFormat, true);
							break;
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Returns the page's own bitmap unless stamping is on; the stamp is then drawn on a copy
		/// so the page bitmap stays unmarked. Bitmap's copy constructor does not keep the source
		/// resolution, so the saved DPI is set back on the copy.
		/// </summary>
		private Bitmap GrabBitmap(BuildOutputDocumentEventArgs e, ScanToPDFPage pageToAdd)
		{
			Bitmap bm = pageToAdd.Bitmap;
			if (e.StampIt && bm != null)
			{
				PixelFormat format = bm.PixelFormat;
				float horzRes = bm.HorizontalResolution;
				float vertRes = bm.VerticalResolution;
				Bitmap copy = new Bitmap(bm);
				WatermarkBitmap(e, copy);
				copy.SetResolution(horzRes, vertRes);
				bm = copy;
			}
			return bm;
		}

		/// <summary>
		/// Writes each page marked IncludeInOutputDocument to its own one-page PDF. With an empty
		/// syntax every page targets OutputFilePath with overwriting allowed. For primary output
		/// the first page keeps OutputFilePath when ApplyOnlyToSubsequentPages is set, and so does
		/// every page when ApplyOnlyIfFileAlreadyExists is set and that file is missing; otherwise
		/// the pattern is used. incrementValue is shared across pages, e.g. "scan_%increment%.pdf"
		/// over three pages gives scan_1, scan_2 and scan_3 when none exist. A conflict or bad name
		/// sets Cancel but the loop continues.
		/// </summary>
		private void SaveDocumentUsingSinglePagePDFFormat(object sender,
			BuildOutputDocumentEventArgs buildEvArgs, ScanToPDFDocument outputDocument, string syntax, bool secondary)
		{
			buildEvArgs.JobDoneByPlugIn = false;

			// An empty document writes nothing and leaves the job to the host.
			if (outputDocument.Count == 0) return;

			long incrementValue = 0L;
			_ImageIncrement = 0;

			foreach (ScanToPDFPage page in outputDocument)
			{
				if (page.IncludeInOutputDocument)
				{
					_ImageIncrement++;

					bool forceOverWrite = false;
					string filePath;
					if (string.IsNullOrEmpty(syntax))
					{
						filePath = outputDocument.OutputFilePath;
						forceOverWrite = true;
					}
					else if (!secondary)
					{
						if ((PlugInSettings.ApplyOnlyIfFileAlreadyExists &&
							!File.Exists(outputDocument.OutputFilePath)) ||
							(PlugInSettings.ApplyOnlyToSubsequentPages &&
								_ImageIncrement == 1))
						{
							filePath = outputDocument.OutputFilePath;
						}
						else
						{
							filePath = GetSuggestionFilePath(outputDocument.OutputFolder,
								outputDocument, ref incrementValue, syntax);
						}
					}
					else
					{
						filePath = GetSuggestionFilePath(outputDocument.OutputFolder,
							buildEvArgs.Document, ref incrementValue, syntax);
					}
					// An empty path, or one GlobalHelper rejects with '?' and '*' passed in, shows
					// an error box and cancels.
					if (!string.IsNullOrEmpty(filePath) && GlobalHelper.IsValidFileName(filePath, new char[] { '?', '*' }))
					{
						// An existing file is never replaced unless the empty-syntax case forced
						// overwriting; otherwise it is reported as a conflict.
						if (!File.Exists(filePath) || forceOverWrite)
						{
							if (!SavePageAsPDFFile(buildEvArgs, page, filePath, false))
							{
								if (ScanToPDFInstance.TraceSwitch.TraceError)
								{
									((ITracer)ScanToPDFInstance).WriteLine(InternalName, string.Format("Error save PDF page file {0}", filePath));
								}
								buildEvArgs.Cancel = true;
							}
						}
						else
						{
							if (ScanToPDFInstance.TraceSwitch.TraceError)
							{
								((ITracer)ScanToPDFInstance).WriteLine(InternalName, string.Format("Error save PDF page file {0}", filePath));
							}
							buildEvArgs.ScanToPDFInstance.ScanToPDFUI
								.MessageBox(MessageBoxType.Error,
								buildEvArgs.ScanToPDFInstance.Localiser.ResourceString("ImageOutput.FileNameAlreadyExists", filePath), null);
							buildEvArgs.Cancel = true;
						}
					}
					else
					{
						if (ScanToPDFInstance.TraceSwitch.TraceError)
						{
							((ITracer)ScanToPDFInstance).WriteLine(InternalName, string.Format("Error page file name {0} is invalid!", syntax));
						}
						buildEvArgs.ScanToPDFInstance.ScanToPDFUI
								.MessageBox(MessageBoxType.Error,
								buildEvArgs.ScanToPDFInstance.Localiser.ResourceString("Error.InvalidFileName", filePath), null);
						buildEvArgs.Cancel = true;
					}
				}
			}
			_ImageIncrement = 0;
		}

		/// <summary>
		/// Wraps the single page in a new document for filePath and runs a fresh PDFEngine on a
		/// copy of the event args, so the outer args keep their Document. If the target already
		/// exists, CreateAppendDoc is called first with the outer document. Returns true only when
		/// BuildTheDocument reports success; exceptions are traced and shown in a message box.
		/// </summary>
		private bool SavePageAsPDFFile(BuildOutputDocumentEventArgs buildEvArgs, ScanToPDFPage page, string filePath, bool forceOverWrite)
		{
			bool success = false;

			SaveCancellationReason reason = SaveCancellationReason.None;
			ScanToPDFDocument outputDocument = ScanToPDFInstance.CreateEmptyDocument();
			outputDocument.OutputFilePath = filePath;
			outputDocument.Add(page);
			BuildOutputDocumentEventArgs innerEventArgs = buildEvArgs.Copy();
			innerEventArgs.Document = outputDocument;

			IDocumentProducer producer = new PDFEngine();
			if (producer != null)
			{
				try
				{
					producer.Initialize(innerEventArgs);
					if (System.IO.File.Exists(innerEventArgs.Document.OutputFilePath))
					{
						producer.CreateAppendDoc(buildEvArgs.Document, buildEvArgs.ScanToPDFInstance.CoreSettings.PDFPreferences, out reason);
					}
					if (producer.BuildTheDocument(outputDocument, innerEventArgs.ScanToPDFInstance.CoreSettings.PDFPreferences, out reason))
					{
						success = true;
					}
				}
				catch (Exception ex)
				{
					if (ScanToPDFInstance.TraceSwitch.TraceError)
					{
						((ITracer)ScanToPDFInstance).WriteLine(InternalName, string.Format("Exception building PDF document\n{0}", ex.Message));
					}
					string msg = ex.Message;
					innerEventArgs.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Error, msg, null);
				}
				finally
				{
					producer.Dispose();
					// Runs after an exception too, so a cancel raised by the inner build reaches
					// the caller.
					buildEvArgs.Cancel = innerEventArgs.Cancel;
				}
			}

			return success;
		}

		/// <summary>
		/// BMP and PNG map to their own codecs; every other format, TIFF included, is saved as
		/// JPEG. A single page whose target is free, or set to Overwrite, either reuses the
		/// imported source file (RetainSourceFile) or saves its bitmap. Several pages, or an
		/// existing target without Overwrite, go to WritePagesToUniqueFileNames.
		/// </summary>
		private void SaveDocumentUsingSinglePageImageFormat(object sender, BuildOutputDocumentEventArgs e,
			ScanToPDFDocument outputDocument, string syntax, bool secondary)
		{
			e.JobDoneByPlugIn = false;

			if (outputDocument.Count == 0) return;

			ImageFormat imageFormat = ImageFormat.Jpeg;
			if (outputDocument.OutputFormat == OutputFormat.Bmp)
			{
				imageFormat = ImageFormat.Bmp;
			}
			else if (outputDocument.OutputFormat == OutputFormat.Png)
			{
				imageFormat = ImageFormat.Png;
			}

			// IF the OutputFilePath doesn't exist OR
			// the append choice was overwrite existing file
			if (!System.IO.File.Exists(outputDocument.OutputFilePath) ||
				outputDocument.AppendChoice == AppendChoice.OverWrite)
			{
				// if there is only one page
				if (outputDocument.Count == 1)
				{
					// and if the option to Retain Source File is on
					// and a import file path is acceptable
					ScanToPDFPage page = outputDocument[0];
					if (PlugInSettings.RetainSourceFile &&
						!string.IsNullOrEmpty(page.ImportFilePath))
					{
						bool result = false;
						// then simply copy the source file to the destination file path
						try
						{
							// Paths compare case-insensitively, and the target is e.Document's
							// path, not outputDocument's.
							if (String.Compare(page.ImportFilePath, e.Document.OutputFilePath, true) == 0)
							{
								// The source file already sits at the target path, so it is kept as is.
								result = System.IO.File.Exists(e.Document.OutputFilePath);
							}
							else
							{
								// File.Copy does not overwrite, so an existing target throws here
								// and result stays false.
								System.IO.File.Copy(page.ImportFilePath, e.Document.OutputFilePath);
								result = true;
							}
						}
						catch (Exception)
						{
							// if there was an exeption don't call it resolved
						}
						// True only when the move or copy finished; otherwise the host handles the
						// document.
						e.JobDoneByPlugIn = result;
						return;
					}
					else
					{
						Image image = GrabBitmap(e, page);
						bool saved = SaveImageToFile(image, outputDocument.OutputFilePath, imageFormat, true);
						if (e.StampIt && image != null) image.Dispose();
						// If saving fails, JobDoneByPlugIn stays false from the top of the method
						// and the host takes over.
						if (saved)
						{
							e.JobDoneByPlugIn = true;
							return;
						}
					}
				}
				else
				{
					// Set before writing, so it stays true even if pages fail; those failures set
					// e.Cancel instead.
					e.JobDoneByPlugIn = true;
					WritePagesToUniqueFileNames(e, outputDocument, imageFormat, syntax, secondary);
					return;
				}
			}
			else
			{
				e.JobDoneByPlugIn = true;
				WritePagesToUniqueFileNames(e, outputDocument, imageFormat, syntax, secondary);
			}
		}

		/// <summary>
		/// Same naming rules as the per-page PDF loop, but every page is written, including those
		/// not marked IncludeInOutputDocument.
		/// </summary>
		private void WritePagesToUniqueFileNames(BuildOutputDocumentEventArgs e, ScanToPDFDocument outputDocument, ImageFormat imageFormat, string syntax, bool secondary)
		{
			long incrementValue = 0L;
			_ImageIncrement = 0;

			// For each ScanToPDFPage in the ScanToPDFDocument array
			foreach (ScanToPDFPage page in outputDocument)
			{
				Image image = GrabBitmap(e, page);
				_ImageIncrement++;

				bool forceOverWrite = false;
				string filePath;
				if (string.IsNullOrEmpty(syntax))
				{
					filePath = outputDocument.OutputFilePath;
					forceOverWrite = true;
				}
				else if (!secondary)
				{
					if ((PlugInSettings.ApplyOnlyIfFileAlreadyExists &&
						!System.IO.File.Exists(outputDocument.OutputFilePath)) ||
						(PlugInSettings.ApplyOnlyToSubsequentPages &&
							_ImageIncrement == 1))
					{
						filePath = outputDocument.OutputFilePath;
					}
					else
					{
						filePath = GetSuggestionFilePath(outputDocument.OutputFolder,
							outputDocument, ref incrementValue, syntax);
					}
				}
				else
				{
					filePath = GetSuggestionFilePath(outputDocument.OutputFolder,
						e.Document, ref incrementValue, syntax);
				}
				if (!string.IsNullOrEmpty(filePath) && GlobalHelper.IsValidFileName(filePath, new char[] { '?', '*' }))
				{
					if (!File.Exists(filePath) || forceOverWrite)
					{
						if (!SaveImageToFile(image, filePath, imageFormat, false))
						{
							if (ScanToPDFInstance.TraceSwitch.TraceError)
							{
								((ITracer)ScanToPDFInstance).WriteLine(InternalName, string.Format("Error save page file {0}", filePath));
							}
							e.Cancel = true;
						}
					}
					else
					{
						if (ScanToPDFInstance.TraceSwitch.TraceError)
						{
							((ITracer)ScanToPDFInstance).WriteLine(InternalName, string.Format("Error save page file {0}", filePath));
						}
						e.ScanToPDFInstance.ScanToPDFUI
							.MessageBox(MessageBoxType.Error,
							e.ScanToPDFInstance.Localiser.ResourceString("ImageOutput.FileNameAlreadyExists", filePath), null);
						e.Cancel = true;
					}
				}
				else
				{
					if (ScanToPDFInstance.TraceSwitch.TraceError)
					{
						((ITracer)ScanToPDFInstance).WriteLine(InternalName, string.Format("Error page file name {0} is invalid!", syntax));
					}
					e.ScanToPDFInstance.ScanToPDFUI
							.MessageBox(MessageBoxType.Error,
							e.ScanToPDFInstance.Localiser.ResourceString("Error.InvalidFileName", filePath), null);
					e.Cancel = true;
				}
				if (e.StampIt && image != null) image.Dispose();
			}
			_ImageIncrement = 0;
		}

		/// <summary>
		/// Returns false when saving throws; the exception is only traced.
		/// </summary>
		private bool SaveImageToFile(Image image, string filePath, ImageFormat imageFormat, bool forceOverWrite)
		{
			bool success = false;

			if (imageFormat == ImageFormat.Tiff)
			{
				EncoderParameters encoderParams = new EncoderParameters(1);
				// For Encoder.Compression, 2 is EncoderValue.CompressionLZW and 4 is
				// CompressionCCITT4, so 1-bit images get CCITT4 and all others LZW.
				long compressionValue = 2L;
				if (image.PixelFormat == PixelFormat.Format1bppIndexed)
				{
					compressionValue = 4L;
				}
				encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, compressionValue);
				ImageCodecInfo ImageCodecInfo = ImageHelper.GetEncoderInfo("image/tiff");
				try
				{
					image.Save(filePath, ImageCodecInfo, encoderParams);
					success = true;
				}
				catch (Exception ex)
				{
					if (ScanToPDFInstance.TraceSwitch.TraceError)
					{
						((ITracer)ScanToPDFInstance).WriteLine(InternalName, "Exception in save operation:\n" + ex.Message);
					}
				}
				// Reached on both paths because the catch does not rethrow.
				encoderParams.Dispose();
			}
			else
			{
				try
				{
					image.Save(filePath, imageFormat);
					success = true;
				}
				catch (Exception ex)
				{
					if (ScanToPDFInstance.TraceSwitch.TraceError)
					{
						((ITracer)ScanToPDFInstance).WriteLine(InternalName, "Exception in save operation:\n" + ex.Message);
					}
				}
			}
			return success;
		}

		/// <summary>
		/// RotateTransform turns the coordinate system about the origin, so the start point rotates
		/// too: on a 2480-pixel-wide page, (826, 10) lands near (577, 591) and the text runs
		/// diagonally down and to the right. Drawing errors are swallowed and can leave the copy
		/// unstamped.
		/// </summary>
		private void WatermarkBitmap(BuildOutputDocumentEventArgs e, Bitmap bm)
		{
			Point textPos = new Point(bm.Width / 3, 10);
			try
			{
				using (Graphics g = Graphics.FromImage(bm))
				{
					using (Font f = new Font("Arial", 44, FontStyle.Bold))
					{
						g.RotateTransform(45.0f);
						g.DrawString(e.ProductionStamp, f, Brushes.Black, textPos.X, textPos.Y);
						g.RotateTransform(-45.0f);
					}
				}
			}
			catch
			{
			}
		}

		private bool DoIncrement(string formatString)
		{
			// IndexOf(string) is case-sensitive, so "%Increment%" does not count.
			return formatString.IndexOf(PlugInMain.STR_Increment) > -1;
		}

		private bool DoVersion(string formatString)
		{
			return formatString.IndexOf(PlugInMain.STR_Version) > -1;
		}

		/// <summary>
		/// Evaluates formatString with the host's expression parser against document, placing
		/// relative results under defaultSaveFolder. If the pattern holds %increment% or %version%,
		/// it retries while the file exists. incrementValue is passed by ref and keeps climbing
		/// across calls, while version restarts at 1 on each call. E.g. "page_%version%.jpg" with
		/// page_1.jpg present tries 1, finds it taken, then returns page_2.jpg. Without either
		/// placeholder the first result is returned even if the file exists. An empty pattern, or a
		/// parse failure on the first try, returns an empty string.
		/// </summary>
		private string GetSuggestionFilePath(string defaultSaveFolder, ScanToPDFDocument document, ref long incrementValue, string formatString)
		{
			string filePath = string.Empty;
			if (!String.IsNullOrEmpty(formatString))
			{
				int version = 0;
				bool result = true;
				bool doIncrement = false;
				bool doVersion = false;
				do
				{
					if (DoIncrement(formatString))
					{
						doIncrement = true;
						incrementValue++;
						ScanToPDFInstance.GlobalVars.Write(PlugInMain.STR_Increment, incrementValue);
					}
					if (DoVersion(formatString))
					{
						doVersion = true;
						version++;

						ScanToPDFInstance.GlobalVars.Write(PlugInMain.STR_Version, version);
					}

					string outputFilePath = string.Empty;
					ExpressionParser expressionParser = ScanToPDFInstance.GetExpressionParser(formatString);
					expressionParser.ContextualDocument = document;
					// If a later round fails to parse, filePath keeps the previous, existing
					// candidate and the loop ends.
					result = expressionParser.TryParseExpression(out outputFilePath);
					// if an accetable path is provided
					if (result)
					{
						// is there a root path to start with ?
						string rootPath = null;
						try
						{
							rootPath = Path.GetPathRoot(outputFilePath);
						}
						catch (Exception)
						{
							result = false;
						}
						// A result with no root, e.g. "scans\a.jpg", is combined with
						// defaultSaveFolder; a rooted path is used as is.
						if (String.IsNullOrEmpty(rootPath))
						{
							// if not start with the provided defaultSaveFolder
							try
							{
								filePath = Path.Combine(defaultSaveFolder, outputFilePath);
							}
							catch (Exception)
							{
								result = false;
							}
						}
						else
						{
							filePath = outputFilePath;
						}
						// and there is still a conflict and we are still allowed to fight
						if (!result || !File.Exists(filePath) || !(doVersion || doIncrement))
						{
							break;
						}
					}
				} while (result);
			}
			return filePath;
		}

		#region IPlugIn<ImageOutputSettings> Members

		/// <summary>
		/// These explicit interface members only forward to the base class members.
		/// </summary>
		IScanToPDF IPlugIn<ImageOutputSettings>.ScanToPDFInstance
		{
			get { return this.ScanToPDFInstance; }
		}

		ImageOutputSettings IPlugIn<ImageOutputSettings>.PlugInSettings
		{
			get { return this.PlugInSettings; }
		}

		string IPlugIn<ImageOutputSettings>.PlugInDataFolder
		{
			get { return this.PlugInDataFolder; }
		}

		bool IPlugIn<ImageOutputSettings>.CanBeDocumentDependent
		{
			get { return this.CanBeDocumentDependent; }
		}

		bool IPlugIn<ImageOutputSettings>.IsDocumentProfileDependent
		{
			get { return this.IsDocumentProfileDependent; }
			set { this.IsDocumentProfileDependent = value; }
		}

		void IPlugIn<ImageOutputSettings>.ChangeGlobalFlag(bool isDocumentProfileDependent)
		{
			this.ChangeGlobalFlag(isDocumentProfileDependent);
		}

		System.IO.Stream IPlugIn<ImageOutputSettings>.HelpTableResourceStream
		{
			get { return base.HelpTableResourceStream; }
		}

		#endregion
	}
}
