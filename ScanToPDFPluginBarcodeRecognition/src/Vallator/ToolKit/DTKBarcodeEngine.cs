/*
 * Wraps the DTK barcode reader as a recognition engine for scanned pages, with one reader object
 * whose settings persist from pass to pass. For each pass,
 * SetPassSpecificBarcodeRecognitionParameters must configure that reader before PerformRecognition
 * runs it. PerformRecognition calls Recognise, which calls ReadBarcode to decode the page bitmap
 * and turns exceptions into a RecognitionResult. ProcessResults then turns each raw barcode into a
 * BarcodeToken through GetBarcodeToken and drops tokens outside the expected position. It reports
 * whether any kept token matches the capture regex and sorts the shared output list into reading
 * order. Type values are mapped between the engine enum and the plug-in's BarcodeType in both
 * directions.
 */
using DTKBarReader;
using ScanToPDF;
using ScanToPDF.Plugin;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using ScanToPDF.Plugin.BarcodeRecognition;

namespace Vallator.ToolKit
{
	/// <summary>
	/// Barcode-Engine (3rd party dll) for BarcodeRecognition Scan-Plugin
	/// </summary>
	public class DTKBarcodeEngine : BarcodeEngineBase<BarcodeReader, BarcodeTypeEnum>
	{
		/// <summary>
		/// Constructor which is initializing the 3rd party engine wrapper.
		/// </summary>
		/// <param name="plugInMain">Plug-In main class</param>
		public DTKBarcodeEngine(PlugInMain plugInMain)
			: base(BCEngine.DTK, "DTKBarcode", plugInMain)
		{
		}

		/// <summary>
		/// To set necessary license key
		/// </summary>
		public override string SetBCEngineLicence()
		{
		    // The version is read before any keys are added, and it becomes the return value when
		    // licensing succeeds.
		    string result = this.barReaderEngine.Version;
		    if (traceSwitch != null && traceSwitch.TraceVerbose)
				{
					plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, $"SetBCEngineLicence(DTK v={result})");
				}
				// Licensing counts as successful only when both AddLicenseKey calls return without
				// throwing; any exception makes the method return null instead of the version.
				bool licensed = true;
				try
				{
					const string cd1 = "YOUR-DTK-LICENSE-KEY-1";
					this.barReaderEngine.LicenseManager.AddLicenseKey(cd1);
					const string cdx = "YOUR-DTK-LICENSE-KEY-2";
					this.barReaderEngine.LicenseManager.AddLicenseKey(cdx);
				}
				catch (Exception ex)
				{
					licensed = false;
					if (traceSwitch != null && traceSwitch.TraceError)
					{
						plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName,
							$"Error in barReaderEngine.LicenseManager.AddLicenseKey{ex.HResult}\n{ex.Message}");
					}
				}

				if (licensed)
				{
					if (traceSwitch != null && traceSwitch.TraceVerbose)
					{
						plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, $"SetBCEngineLicence(DTK) OK");
					}
					return result;
				}
				else
				{
					return null;
				}
		}
		
		/// <summary>
		/// Barcode engine 3rd party recognition routine - wrapper
		/// </summary>
		/// <param name="page">Scanned page to be processed</param>
		/// <param name="passNo">pass No.; the first pass number is zero</param>
		/// <param name="parameters">Barcode recognition parameters specific to current pass</param>
		/// <param name="returnedBarcodes">Barcode recognition results</param>
		/// <param name="validBarcodeFound">Any recognized barcode(s) matching expected specifications?</param>
		/// <returns>Overall operation result</returns>
		internal override RecognitionResult PerformRecognition(ScanToPDFPage page, int passNo, IPassSpecificBarcodeRecognitionParameters parameters, List<BarcodeToken> returnedBarcodes, out bool validBarcodeFound)
		{
			// A barcode rejected later by ProcessResults does not change this value: the returned
			// result only reflects whether reading the image succeeded.
			RecognitionResult result = RecognitionResult.OK;
			validBarcodeFound = false;
			Barcode[] barcodeResults = null;

			if (traceSwitch != null && traceSwitch.TraceVerbose)
			{
				plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName,
					"PerformRecognition");
			}
			// Processing is skipped on Timeout or Error, so validBarcodeFound stays false and
			// nothing is added to returnedBarcodes.
			result = Recognise(page, out barcodeResults);
			if (result == RecognitionResult.OK && barcodeResults != null)
            {
				// If ProcessResults throws partway through, the exception is only traced. Tokens
				// it already added stay in returnedBarcodes, and validBarcodeFound keeps its false
				// value.
				try
				{
					validBarcodeFound = ProcessResults(barcodeResults, page, passNo, parameters, returnedBarcodes);
				}
				catch (Exception ex)
				{
					if (traceSwitch != null && traceSwitch.TraceError)
					{
						plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName,
							"Error ProcessResults " + ex.Message);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Barcode recognition routine - generic
		/// </summary>
		/// <param name="page">Scanned page to be processed</param>
		/// <param name="barcodeResults">Raw recognized barcodes</param>
		/// <returns>Recognition result</returns>
		private RecognitionResult Recognise(ScanToPDFPage page, out Barcode[] barcodeResults)
		{
			RecognitionResult result = RecognitionResult.OK;
			barcodeResults = null;
			if (traceSwitch != null && traceSwitch.TraceVerbose)
			{
				plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, $"ReadFromBitmap from page.Bitmap");
			}
			// Exceptions are mapped to a result code rather than rethrown: a
			// BarcodeReaderException, which ReadBarcode traces and rethrows, becomes Timeout, and
			// any other exception becomes Error. Either way barcodeResults stays null.
			try
			{
				barcodeResults = ReadBarcode(page);
			}
			catch (BarcodeReaderException)
			{
				result = RecognitionResult.Timeout;
			}
			catch (Exception ex)
			{
				if (traceSwitch != null && traceSwitch.TraceError)
				{
					plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName,
						string.Format("Error ReadFromXX {0} {1}", ex.GetType().Name, ex.Message));
				}
				result = RecognitionResult.Error;
			}
			return result;
		}

		/// <summary>
		/// Returns true when any decoded barcode has a null or empty info string. It also returns
		/// true when the page yields exactly one barcode, which is an EAN128 whose text is "00". An
		/// empty array returns false.
		/// </summary>
		private bool ContainsBuggyDTKRecognitionBarcode(Barcode[] barcodeResults)
		{
			for (int index = 0; index < barcodeResults.Length; index++)
			{
				if (string.IsNullOrEmpty(barcodeResults[index].BarcodeInfoString) || (barcodeResults.Length == 1 &&
					barcodeResults[0].BarcodeString == "00" && barcodeResults[0].Type == BarcodeTypeEnum.EAN128))
				{
					if (traceSwitch != null && traceSwitch.TraceVerbose)
					{
						plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName,
							"DTK barcode found to be buggy - force second advanced pass");
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Reads Barcode image
		/// </summary>
		/// <param name="page">Scanned Page</param>
		/// <returns>Barcode Recognition results</returns>
		[HandleProcessCorruptedStateExceptions]
		private Barcode[] ReadBarcode(ScanToPDFPage page)
		{
			Barcode[] result = null;
			// With tasks enabled, the page's read lock is held for the whole read, including the
			// fallback. The finally block releases it whether the read succeeds, falls back or
			// rethrows.
			if (plugInMain.UseTasks && page.BitmapReaderWriterLockSlim != null)
			{
				try
				{
					page.BitmapReaderWriterLockSlim.EnterReadLock();
					Bitmap bmp = page.Bitmap;
					result = barReaderEngine.ReadFromBitmap(bmp);
				}
				catch (AccessViolationException)
				{
					// Fallback after an access violation: the page is reloaded from its file and
					// decoded from that fresh bitmap, which the using block disposes. Exceptions
					// from this second attempt are not caught here and reach Recognise.
					using (var bitmap = ScanToPDFPage.ReadBitmapFromFile(page.FilePath))
					{
						result = barReaderEngine.ReadFromBitmap(bitmap);
					}
				}
				catch (BarcodeReaderException bcre)
				{
					if (traceSwitch != null && traceSwitch.TraceError)
					{
						plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, $"ReadFromBitmap BarcodeReaderException\n{bcre.Message} - ");
					}
					// Rethrown so that Recognise can report this exception type as a Timeout.
					throw;
				}
				finally
				{
					page.BitmapReaderWriterLockSlim.ExitReadLock();
				}
			}
			else
			{
				try
				{
					// Same read and fallback as the locked branch, used when tasks are off or the
					// page has no lock.
					result = barReaderEngine.ReadFromBitmap(page.Bitmap);
				}
				catch (AccessViolationException)
				{
					using (var bitmap = ScanToPDFPage.ReadBitmapFromFile(page.FilePath))
					{
						result = barReaderEngine.ReadFromBitmap(bitmap);
					}
				}
				catch (BarcodeReaderException bcre)
				{
					if (traceSwitch != null && traceSwitch.TraceError)
					{
						plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, $"ReadFromBitmap BarcodeReaderException\n{bcre.Message} - ");
					}
					throw;
				}
			}
			return result;
		}

		/// <summary>
		/// Set recognition parameters passed
		/// </summary>
		/// <param name="parameters">Known barcode recognition parameters specific to current pass</param>
		/// <returns>Setting result</returns>
		internal override RecognitionResult SetPassSpecificBarcodeRecognitionParameters(IPassSpecificBarcodeRecognitionParameters parameters)
		{
			// The base class result gates everything: a non-OK result returns at once and leaves
			// the reader's previous settings untouched.
			RecognitionResult result = base.SetPassSpecificBarcodeRecognitionParameters(parameters);
			if (result != RecognitionResult.OK)
			{
				return result;
			}
			// Free mode ignores the pass parameters apart from the base class step. It forces Code
			// 3 of 9, all orientations and a single barcode, and leaves the other reader settings
			// as they were.
			if (plugInMain.FreeMode)
			{
				barReaderEngine.BarcodeTypes = BarcodeTypeEnum.Code3of9;
				barReaderEngine.BarcodeOrientation = BarcodeOrientationEnum.boAll;
				barReaderEngine.BarcodesToRead = 1;
			}
			else
			{
				barReaderEngine.BarcodeTypes = GetEngineBarcodeTypeFromUniversalBarcodeType(parameters.BarcodeType);

				// One ErrorCheck flag switches checksum validation for I2of5, Code11, Code39 and
				// Code93 together.
				barReaderEngine.I2of5Checksum = parameters.ErrorCheck;
				barReaderEngine.Code11Checksum = parameters.ErrorCheck;
				barReaderEngine.Code39Checksum = parameters.ErrorCheck;
				barReaderEngine.Code93Checksum = parameters.ErrorCheck;
				barReaderEngine.Code39NoStartStop = parameters.AllowMissing3of9StartStopMarkers;

				barReaderEngine.BarcodeOrientation = (BarcodeOrientationEnum)parameters.BarcodeDirection;

				barReaderEngine.BarcodesToRead = parameters.NumberOfBarcodeRequested;
				// The pass timeout is multiplied by 1000 before it is given to the reader, so a
				// value of 5 becomes 5000.
				barReaderEngine.RecognitionTimeout = parameters.RecognitionTimeout * 1000;

				if (parameters.UseAdvancedParameters)
				{
					// Only the Fixed and Multiple modes set Threshold. Multiple also sets the
					// count and step, and a mode outside these four cases leaves the reader's
					// previous threshold mode unchanged.
					switch (parameters.ThresholdMode)
					{
						case ThresholdMode.Automatic:
							barReaderEngine.ThresholdMode = DTKBarReader.ThresholdModeEnum.tmAuto;
							break;
						case ThresholdMode.Adaptive:
							barReaderEngine.ThresholdMode = DTKBarReader.ThresholdModeEnum.tmAdaptive;
							break;
						case ThresholdMode.Fixed:
							barReaderEngine.ThresholdMode = DTKBarReader.ThresholdModeEnum.tmFixed;
							barReaderEngine.Threshold = parameters.Threshold;
							break;
						case ThresholdMode.Multiple:
							barReaderEngine.ThresholdMode = DTKBarReader.ThresholdModeEnum.tmMulti;
							barReaderEngine.Threshold = parameters.Threshold;
							barReaderEngine.ThresholdCount = parameters.ThresholdCount;
							barReaderEngine.ThresholdStep = parameters.ThresholdStep;
							break;
					}
					barReaderEngine.ImageDespeckle = parameters.ImageDespeckle ? DTKBarReader.DSPKL.DSPKL_VALUE : DTKBarReader.DSPKL.DSPKL_NONE;
					barReaderEngine.ImageErode = parameters.ImageErode ? DTKBarReader.IMGERODE.IMGERODE_VALUE : DTKBarReader.IMGERODE.IMGERODE_NONE;
					barReaderEngine.ImageDilate = parameters.ImageDilate ? DTKBarReader.IMGDILATE.IMGDILATE_VALUE : DTKBarReader.IMGDILATE.IMGDILATE_NONE;
					barReaderEngine.ImageSharp = parameters.ImageSharpen ? DTKBarReader.IMGSHARP.IMGSHARP_VALUE : DTKBarReader.IMGSHARP.IMGSHARP_NONE;
					// Each kernel size is passed to the reader only when its filter is switched
					// on, so a disabled filter leaves the earlier size value in place.
					if (parameters.ImageErode)
                    {
						barReaderEngine.SetExtraParam("ERODE_KSIZE", parameters.ImageErodeSize);
					}
					if (parameters.ImageDilate)
					{
						barReaderEngine.SetExtraParam("DILATE_KSIZE", parameters.ImageDilateSize);
					}
					if (parameters.ImageDespeckle)
					{
						barReaderEngine.SetExtraParam("DESPECKLE_KSIZE", parameters.ImageDespeckleSize);
					}
					// Any exception from this conversion or from the setter is swallowed, so the
					// quiet-zone setting keeps its previous value and the remaining settings are
					// still applied.
					try
					{
						int qzs = (int)parameters.QuietZoneSize;
						barReaderEngine.QuietZoneSize = (QuietZoneSizeEnum)qzs;
					}
					catch
					{
					}

					// Granularity is applied only within 1 to 10. With 0 or 11, for example,
					// ScanInterval keeps whatever an earlier pass set.
					if (parameters.Granularity > 0 && parameters.Granularity <= 10)
					{
						barReaderEngine.ScanInterval = parameters.Granularity;
					}
				}
				else
				{
					// Without advanced parameters, every image filter and threshold setting is
					// reset to fixed defaults, so values from an earlier advanced pass do not
					// carry over.
					barReaderEngine.ThresholdMode = DTKBarReader.ThresholdModeEnum.tmAuto;
					barReaderEngine.Threshold = 128;
					barReaderEngine.ImageDespeckle = DTKBarReader.DSPKL.DSPKL_NONE;
					barReaderEngine.ImageErode = DTKBarReader.IMGERODE.IMGERODE_NONE;
					barReaderEngine.ImageDilate = DTKBarReader.IMGDILATE.IMGDILATE_NONE;
					barReaderEngine.ImageSharp = DTKBarReader.IMGSHARP.IMGSHARP_NONE;
					barReaderEngine.QuietZoneSize = DTKBarReader.QuietZoneSizeEnum.qzsOff;
					barReaderEngine.ScanInterval = 1;
				}

				// An empty rectangle clears ScanRectangle, so a region set by an earlier pass does
				// not carry over and the whole page is scanned.
				if (parameters.RecognitionRectangle != Rectangle.Empty)
				{
					barReaderEngine.ScanRectangle = parameters.RecognitionRectangle;
				}
				else
				{
					barReaderEngine.ScanRectangle = Rectangle.Empty;
				}
			}
			return result;
		}

		/// <summary>
		/// Get Barcode-engine type from Scan environment Barcodes
		/// </summary>
		/// <param name="barcodeType">Form BarcodeType value</param>
		/// <returns>DTK BarcodeType value</returns>
		private BarcodeTypeEnum GetEngineBarcodeTypeFromUniversalBarcodeType(BarcodeType barcodeType)
		{
			BarcodeTypeEnum result = BarcodeTypeEnum.bcNone;
			// Builds a flag set from every engine type whose universal mapping shares a bit with
			// the requested types. For example, a request for EAN13 together with Code128 yields
			// the engine EAN13 and Code128 flags OR-ed together. Engine values without a mapping
			// map to NONE and add nothing unless NONE overlaps the request.
			foreach (BarcodeTypeEnum bt in Enum.GetValues(typeof(BarcodeTypeEnum)))
			{
				if ((GetUniversalBarcodeTypeFromEngineBarcodeType(bt) & barcodeType) != 0)
				{
					result |= bt;
				}
			}
			return result;
		}

		/// <summary>
		/// Checks whether or not anything was detected
		/// </summary>
		/// <param name="returnedBarcodes">Storage of all recognized barcodes</param>
		/// <returns>At least one item returned by the 3rd party engine</returns>
		internal override bool ValidBarcodeFoundIn(List<IBarcodeToken> returnedBarcodes)
		{
			// Any stored token counts, whether or not it matched the capture regex.
			return returnedBarcodes != null && returnedBarcodes.Count > 0;
		}

		/// <summary>
		/// Process barcode recognition results
		/// </summary>
		/// <param name="barcodeResults">All recognized barcodes</param>
		/// <param name="page">Scanned page</param>
		/// <param name="passNo">Current pass no; the first pass no is zero</param>
		/// <param name="parameters">Current pass required parameters</param>
		/// <param name="returnedBarcodes">Storage of all recognized barcodes</param>
		/// <returns>At least one decoded barcode satisfying all criteria</returns>
		private bool ProcessResults(Barcode[] barcodeResults, ScanToPDFPage page, int passNo, IPassSpecificBarcodeRecognitionParameters parameters, List<BarcodeToken> returnedBarcodes)
		{
			bool result = false;
			int barcodeResultsLength = barcodeResults.Length;

			if (traceSwitch != null && traceSwitch.TraceVerbose)
			{
				plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName,
				  $"Found {barcodeResultsLength} barcode(s) during pass {passNo + 1}");
			}

			if (barcodeResultsLength > 0)
			{
				for (int index = 0; index < barcodeResultsLength; index++)
				{
					Barcode dtkBarcode = barcodeResults[index];
					// Null entries in the engine's array are skipped. Exceptions while building
					// the diagnostic trace line are ignored, so an unreadable property never stops
					// processing.
					if (dtkBarcode != null)
					{
						try
						{
							if (traceSwitch != null && traceSwitch.TraceVerbose)
							{
								plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, $"DTK BCstring={dtkBarcode.BarcodeString} ({dtkBarcode.BarcodeInfoString} BarcodeDataLen={dtkBarcode.BarcodeDataLen} Orientation={ dtkBarcode.Orientation} BorderStartX1={ dtkBarcode.BorderStartX1},BorderStartX2={ dtkBarcode.BorderStartX2},BorderStartY1={ dtkBarcode.BorderStartY1},BorderStartY2={ dtkBarcode.BorderStartY2} BorderEndX1={ dtkBarcode.BorderEndX1},BorderEndX2={ dtkBarcode.BorderEndX2},BorderEndY1={ dtkBarcode.BorderEndY1},BorderEndY2={ dtkBarcode.BorderEndY2} ) ");
							}
						}
						catch { }
						// With ensureNonEmpty set to true, barcodes that decoded to an empty
						// string come back as null and are dropped.
						BarcodeToken barcodeToken = GetBarcodeToken(page, dtkBarcode, parameters.RegexCaptureString, true);
						if (barcodeToken != null)
						{
							if (traceSwitch != null && traceSwitch.TraceVerbose)
							{
								plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName,
									$"BC={barcodeToken.Text}  at {barcodeToken.Coordinates} ");
							}
							// Tokens outside the required position are discarded. Tokens that pass
							// are stored even when they fail the regex, but only a regex match
							// makes the method return true.
							if (!barcodeToken.SatifiesPositioning(page, parameters.BarcodePositioning))
							{
							  if (traceSwitch != null && traceSwitch.TraceVerbose)
							  {
								plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName,
									$"BC={barcodeToken.Text} ignored as it does not statisfies positioning ({parameters.BarcodePositioning})");
							  }
							}
							else
							{
								returnedBarcodes.Add(barcodeToken);
								if (barcodeToken.SatifiesRegexCapture())
								{
									result = true;
									if (traceSwitch != null && traceSwitch.TraceVerbose)
									{
										plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName,
										  $"BC={barcodeToken.Text}  at {barcodeToken.Coordinates} MATCHES Regex {barcodeToken.RegexCaptureString}!");
									}
								}
							}
						}
					}
				}
				// The list passed in is sorted as a whole, so tokens added by earlier calls are
				// reordered together with this pass's tokens.
				if (returnedBarcodes != null && returnedBarcodes.Count > 1)
				{
					returnedBarcodes.Sort((bc1, bc2) =>
					{
						// The comparison orders tokens top to bottom, then left to right. If bc2's
						// centre lies below bc1's bottom edge, bc1 comes first; if it lies above
						// bc1's top edge, bc2 comes first. Otherwise they count as the same row
						// and the smaller centre X comes first, so with centres at X 3 and X 1 in
						// one row the X 1 token sorts first.
						var ct = bc2.CenterPoint;
						if (ct.Y > bc1.BottomRightPoint.Y)
							return -1;
						if (ct.Y < bc1.TopRightPoint.Y)
							return 1;

						var bct = bc1.CenterPoint;
						if (ct.X == bct.X)
							return 0;
						if (ct.X > bct.X)
							return -1;
						return 1;
					});
				}
			}

			return result;
		}

		/// <summary>
		/// Gets BarcodeToken object from DTK barcode object
		/// </summary>
		/// <param name="page">Scanned page</param>
		/// <param name="dtkBarcode">A recognized barcode</param>
		/// <param name="regexCaptureString">Regular expression to be used to filter out bad barcodes</param>
		/// <param name="ensureNonEmpty">Do not allow empty results</param>
		/// <returns>BarcodeToken object; can be null</returns>
		private BarcodeToken GetBarcodeToken(ScanToPDFPage page, Barcode dtkBarcode, string regexCaptureString, bool ensureNonEmpty)
		{
			// Without this check a token with an empty string could be created; the only caller in
			// this class always passes true.
			if (ensureNonEmpty && string.IsNullOrEmpty(dtkBarcode.BarcodeString))
			{
				return null;
			}
			// The engine reports edges rather than a size, so width and height are derived. For
			// example, Left 100 and Right 400 give a width of 300 pixels.
			Rectangle coordRect = new Rectangle(dtkBarcode.Left, dtkBarcode.Top, dtkBarcode.Right - dtkBarcode.Left, dtkBarcode.Bottom - dtkBarcode.Top);
			// The pixel rectangle and the four border corners are each converted through the page,
			// and the token receives both the pixel and the converted rectangle.
			RectangleF rect = page.InchesFromPixelCoordinates(coordRect);

			PointF start1 = page.InchesFromPixelCoordinates(new PointF(dtkBarcode.BorderStartX1, dtkBarcode.BorderStartY1));
			PointF start2 = page.InchesFromPixelCoordinates(new PointF(dtkBarcode.BorderStartX2, dtkBarcode.BorderStartY2));
			PointF end1 = page.InchesFromPixelCoordinates(new PointF(dtkBarcode.BorderEndX1, dtkBarcode.BorderEndY1));
			PointF end2 = page.InchesFromPixelCoordinates(new PointF(dtkBarcode.BorderEndX2, dtkBarcode.BorderEndY2));
			string barcodeString = dtkBarcode.BarcodeString;

			if (dtkBarcode.Type == BarcodeTypeEnum.EAN128)
			{
				// In EAN128 results, each "[CodeB]" marker plus the one character after it is
				// replaced by a single character whose code is that character's code plus 128.
				// Index 7 is the character right after the seven-character marker, so "[CodeB]A"
				// (A is 65) becomes the character with code 193.
				Regex regex = new Regex(@"(?<codeB>\[CodeB\].)");
				string replacementBarcode = regex.Replace(barcodeString, m => ((char) (m.Groups["codeB"].Value.ToCharArray()[7] + 128)).ToString());
				barcodeString = replacementBarcode;
			}
			return new BarcodeToken(EngineType, barcodeString, GetUniversalBarcodeTypeFromEngineBarcodeType(dtkBarcode.Type),
			ConvertFromDTKOrientation(dtkBarcode.Orientation), coordRect, rect, start1, start2, end1, end2, dtkBarcode.Angle,
			regexCaptureString);
		}

		/// <summary>
		/// The reading direction of a DTK barcode as the plug-in's direction (the same four directions).
		/// </summary>
		private static BarcodeDirection ConvertFromDTKOrientation(BarcodeOrientationEnum orientation)
		{
			BarcodeDirection direction = BarcodeDirection.None;
			if ((orientation & BarcodeOrientationEnum.boLeftToRight) != 0)
				direction |= BarcodeDirection.LeftToRight;
			if ((orientation & BarcodeOrientationEnum.boRightToLeft) != 0)
				direction |= BarcodeDirection.RightToLeft;
			if ((orientation & BarcodeOrientationEnum.boTopToBottom) != 0)
				direction |= BarcodeDirection.TopToBottom;
			if ((orientation & BarcodeOrientationEnum.boBottomToTop) != 0)
				direction |= BarcodeDirection.BottomToTop;
			return direction;
		}

		/// <summary>
		/// Mapping function from DTK to BarcodeType
		/// </summary>
		/// <param name="barcodeType">Engine type of Barcode</param>
		/// <returns>BarcodeType defined by this project</returns>
		internal override BarcodeType GetUniversalBarcodeTypeFromEngineBarcodeType(BarcodeTypeEnum barcodeType)
		{
			// Delegates to the static mapping so that code without an engine instance can use the
			// same table.
			return StaticGetUniversalBarcodeTypeFromEngineBarcodeType(barcodeType);
		}


		/// <summary>
		/// Static DTK Barcode type mapping function
		/// </summary>
		/// <param name="barcodeType">Engine type of Barcode</param>
		/// <returns>BarcodeType defined by this project</returns>
		internal static BarcodeType StaticGetUniversalBarcodeTypeFromEngineBarcodeType(BarcodeTypeEnum barcodeType)
		{
			BarcodeType bcType = BarcodeType.None;
			// Each engine type maps one-to-one to the universal type of the same kind. Any engine
			// value not listed here, including combined flags, falls through and returns NONE.
			switch (barcodeType)
			{
				case BarcodeTypeEnum.bcNone:
					bcType = BarcodeType.None;
					break;
				case BarcodeTypeEnum.i2of5:
					bcType = BarcodeType.I_2_of_5;
					break;
				case BarcodeTypeEnum.Code3of9:
					bcType = BarcodeType.CODE_3_of_9;
					break;
				case BarcodeTypeEnum.Codabar:
					bcType = BarcodeType.Codabar;
					break;
				case BarcodeTypeEnum.EAN128:
					bcType = BarcodeType.EAN128;
					break;
				case BarcodeTypeEnum.Postnet:
					bcType = BarcodeType.Postnet;
					break;
				case BarcodeTypeEnum.UPCA:
					bcType = BarcodeType.UPCA;
					break;
				case BarcodeTypeEnum.UPCE:
					bcType = BarcodeType.UPCE;
					break;
				case BarcodeTypeEnum.Code11:
					bcType = BarcodeType.Code11;
					break;
				case BarcodeTypeEnum.EAN13:
					bcType = BarcodeType.EAN13;
					break;
				case BarcodeTypeEnum.EAN8:
					bcType = BarcodeType.EAN8;
					break;
				case BarcodeTypeEnum.Code128:
					bcType = BarcodeType.Code128;
					break;
				case BarcodeTypeEnum.Code16K:
					bcType = BarcodeType.Code16K;
					break;
				case BarcodeTypeEnum.CBF410:
					bcType = BarcodeType.CBF410;
					break;
				case BarcodeTypeEnum.CodeRSS:
					bcType = BarcodeType.CODE_RSS;
					break;
				case BarcodeTypeEnum.dmtxRectangles:
					bcType = BarcodeType.dmtxRectangles;
					break;
				case BarcodeTypeEnum.dmtxSquare:
					bcType = BarcodeType.dmtxSquare;
					break;
				case BarcodeTypeEnum.GS1Composite:
					bcType = BarcodeType.GS1Composite;
					break;
				case BarcodeTypeEnum.GS1DataBar:
					bcType = BarcodeType.GS1DataBar;
					break;
				case BarcodeTypeEnum.GS1DataBarExpanded:
					bcType = BarcodeType.GS1DataBarExpanded;
					break;
				case BarcodeTypeEnum.GS1DataBarExpandedStacked:
					bcType = BarcodeType.GS1DataBarExpandedStacked;
					break;
				case BarcodeTypeEnum.GS1DataBarLimited:
					bcType = BarcodeType.GS1DataBarLimited;
					break;
				case BarcodeTypeEnum.GS1DataBarStacked:
					bcType = BarcodeType.GS1DataBarStacked;
					break;
				case BarcodeTypeEnum.MicroPDF417:
					bcType = BarcodeType.MicroPDF417;
					break;
				case BarcodeTypeEnum.MSI:
					bcType = BarcodeType.MSI;
					break;
				case BarcodeTypeEnum.PDF417:
					bcType = BarcodeType.PDF417;
					break;
				case BarcodeTypeEnum.QRCode:
					bcType = BarcodeType.QRCode;
					break;
				case BarcodeTypeEnum.DataMatrix:
					bcType = BarcodeType.DataMatrix;
					break;
			}
			return bcType;
		}
	}
}
