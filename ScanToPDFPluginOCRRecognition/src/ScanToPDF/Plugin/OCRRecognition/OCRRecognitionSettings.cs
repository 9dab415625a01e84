/*
 * Holds the OCR plug-in's settings and moves them to and from XML attributes. SetDefaults fills in
 * fixed values and then lets a Threads entry in the engine's INI file override the worker thread
 * count. ImportFromXmlElement reads the single "flags" attribute when it exists. When it does not,
 * it rebuilds the flag set from older per-option boolean attributes. ExportToXmlElements writes
 * only the flags, threshold, algorithm and timeout attributes, so a saved element always takes the
 * "flags" path when it is read back.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace ScanToPDF.Plugin.OCRRecognition
{
	public class OCRRecognitionSettings : ScanToPDFPlugInSettings <PlugInMain, IScanToPDF>
	{
		/// <summary>
		/// The engine subfolder is chosen by the process bitness, so a 64-bit process reads the INI
		/// file under TOCR\x64.
		/// </summary>
		private	const string STR_TOCRx86Folder				= @"TOCR\x86";
		private	const string STR_TOCRx64Folder				= @"TOCR\x64";

		private		const	string STR_Flags				= "flags";
		private		const	string STR_CCAlgorithm			= "ccalgorithm";
		private 	const string STR_Threshold				= "threshold";
		private		const	string	STR_MaxTimeToOCROnePage	= "maxTimeToOCROnePage";

		///<summary>Gets/sets the OCR processing flags to be applied</summary>
		internal	OCRRecognitionFlag			OCRProcessFlags			{ get; set; }

		///<summary>Gets/sets the algorithm to use when converting colour images to grayscale/BiTonal</summary>
		internal	ColorConversionAlgorithm	CCAlgorithm				{ get; set; }

		///<summary>Gets/sets the threshold value used when converting colour images to grayscale/BiTonal</summary>
		internal	float						Threshold				{ get; set; }

		///<summary>Gets/sets the maximum time allowed per page OCR run</summary>
		internal	int							MaxTimeToOCROnePage		{ get; set; }

		///<summary>Gets/sets the maximum number of OCR to perform simultaneously</summary>
		internal	int							MaxWorkerThreads		{ get; set; }

		/// <summary>
		/// SetDefaults runs during construction, so a new instance has usable values before any XML
		/// is imported.
		/// </summary>
		public OCRRecognitionSettings (PlugInMain plugInMain) : base (plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
		{
			SetDefaults ();
		}

		public override void SetDefaults()
		{
			base.SetDefaults();

			Enabled					= true;
			OCRProcessFlags			= OCRRecognitionFlag.None;
			CCAlgorithm				= ColorConversionAlgorithm.Average;
			Threshold				= 0.5f;
			MaxTimeToOCROnePage		= 60;
			MaxWorkerThreads		= 3;

			// Fetch TOCR INI settings
			StringBuilder szThreadsSetting	= new StringBuilder (255);
			string tocrFolder			= string.Empty;

			// If there is no master instance or plug-in folder, tocrFolder stays empty and the INI
			// lookup is skipped, leaving 3 threads.
			if (MasterInstance != null && MasterInstance.PlugInFolder != null)
				tocrFolder				= Path.Combine (MasterInstance.PlugInFolder, Environment.Is64BitProcess ? STR_TOCRx64Folder : STR_TOCRx86Folder);

			uint szDone					= 0;

			if (!string.IsNullOrEmpty (tocrFolder))
			{
				try
				{ 
					// The empty default makes a missing Threads key return 0 characters. Any
					// exception from the call is swallowed, which also leaves szDone at 0.
					szDone = PlugInMain.GetPrivateProfileString ("API", "Threads", "", szThreadsSetting, 255, Path.Combine (tocrFolder, "TOCRR.ini"));
				}
				catch {}

				if (szDone > 0)
				{
					// Check for an override
					int newThreads;

					// Text that does not parse as an int, such as "abc", keeps the default of 3.
					if (int.TryParse (szThreadsSetting.ToString (), out newThreads))
					{
						MaxWorkerThreads = newThreads;
					}
				}
			}
		}

		/// <summary>
		/// Gives a fresh instance carrying default values, not a copy of this instance's current
		/// state.
		/// </summary>
		public override IPlugInSettings Create ()
		{
			return new OCRRecognitionSettings (MasterInstance);
		}

		public override void ImportFromXmlElement (XmlDocument doc, XmlElement element)
		{
			base.ImportFromXmlElement (doc, element);

			// A missing attribute makes InnerText throw on null, and the catch then keeps the
			// previous CCAlgorithm.
			try { CCAlgorithm		= (ColorConversionAlgorithm) Enum.Parse (typeof (ColorConversionAlgorithm), element.Attributes[STR_CCAlgorithm].InnerText); }											catch {}
			try
			{ 
				// A value outside 0 to 1 is reset to 0.5; for example, "1.5" becomes 0.5. A
				// missing or unparseable value keeps the prior threshold.
				Threshold				= float.Parse (element.Attributes[STR_Threshold].InnerText);
				if (Threshold < 0 || Threshold > 1)
				{
					Threshold = 0.5f;
				}
			}
			catch {}
			// The timeout is reset before parsing, so an element without the attribute gets 60
			// rather than the previous value.
			MaxTimeToOCROnePage		= 60;
			try { MaxTimeToOCROnePage = Convert.ToInt32 (element.Attributes[STR_MaxTimeToOCROnePage].InnerText); }														catch {}

			XmlAttribute	flags = element.Attributes[STR_Flags];

			// If "flags" is present but does not parse, the old flags are kept and the legacy
			// attributes are not consulted.
			if (flags != null)
			{
				OCRRecognitionFlag	newFlags;

				if (Enum.TryParse (flags.InnerText, out newFlags))
				{
					OCRProcessFlags	= newFlags;
					return;
				}
			}
			else
			{
				// Revert to legacy properties (18Dec15: Added to retain existing settings)
				try { if (bool.Parse 						(element.Attributes["visible"].InnerText)) OCRProcessFlags |= OCRRecognitionFlag.VisibleOnUI; }			catch {}

				// Legacy mapping: running OCR before "OnScanStarted" corresponds to
				// EarlyTermination.
				try { if ((EventTriggerId) Enum.Parse (typeof (EventTriggerId), element.Attributes["performOCRBefore"].InnerText) == EventTriggerId.OnScanStarted) 
							                 OCRProcessFlags |= OCRRecognitionFlag.EarlyTermination; }	catch {}

				// Legacy flags are OR'd onto the current OCRProcessFlags, so bits that are already
				// set are never cleared here.
				try { if (bool.Parse 						(element.Attributes["pageautorotation"].InnerText)) OCRProcessFlags |= OCRRecognitionFlag.PageAutoRotation; }									catch {}
				try { if (bool.Parse 						(element.Attributes["IgnorePagesWithText"].InnerText)) OCRProcessFlags |= OCRRecognitionFlag.IgnorePagesWithText; }			catch {}
				// The legacy "embed" attribute is inverted: embed="false" sets
				// DoNotEmbedTextInOutputDocument.
				try { if (!bool.Parse 						(element.Attributes["embed"].InnerText)) OCRProcessFlags |= OCRRecognitionFlag.DoNotEmbedTextInOutputDocument; }			catch {}
				try { if (bool.Parse 						(element.Attributes["silent"].InnerText)) OCRProcessFlags |= OCRRecognitionFlag.Silent; }											catch {}
				try { if (bool.Parse 						(element.Attributes["optimisetextextraction"].InnerText)) OCRProcessFlags |= OCRRecognitionFlag.OptimiseTextExtraction; }		catch {}

				try { if (bool.Parse 						(element.Attributes["usepdf"].InnerText)) OCRProcessFlags |= OCRRecognitionFlag.UsePDFFormat; }										catch {}
				try { if (bool.Parse 						(element.Attributes["favourocrb"].InnerText)) OCRProcessFlags |= OCRRecognitionFlag.FavourOCRB; }									catch {}
				try { if (bool.Parse 						(element.Attributes["favourspeed"].InnerText)) OCRProcessFlags |= OCRRecognitionFlag.FavourSpeedOverAccuracy; }					catch {}
				try { if (bool.Parse 						(element.Attributes["sectioning"].InnerText)) OCRProcessFlags |= OCRRecognitionFlag.Sectioning; }									catch {}
				try { if (bool.Parse 						(element.Attributes["preventlineremoval"].InnerText)) OCRProcessFlags |= OCRRecognitionFlag.PreventLineRemoval; }				catch {}
				try { if (bool.Parse 						(element.Attributes["preventdeskew"].InnerText)) OCRProcessFlags |= OCRRecognitionFlag.PreventDeskew; }							catch {}
				try { if (bool.Parse 						(element.Attributes["secondpass"].InnerText)) OCRProcessFlags |= OCRRecognitionFlag.AttemptSecondPass; }							catch {}
			}
		}

		public override XmlElement[] ExportToXmlElements (XmlDocument doc, XmlElement parentElement)
		{
			base.ExportToXmlElements(doc, parentElement);

			if (parentElement != null)
			{
				// The flags enum is written by its name through ToString, which Enum.TryParse on
				// import accepts.
				XmlAttribute	flags		= doc.CreateAttribute (STR_Flags);					flags.InnerText			= OCRProcessFlags.ToString ();				parentElement.Attributes.Append (flags);
						flags		= doc.CreateAttribute (STR_Threshold);				flags.InnerText			= Threshold.ToString ();					parentElement.Attributes.Append (flags);
						flags		= doc.CreateAttribute (STR_CCAlgorithm);			flags.InnerText			= CCAlgorithm.ToString ();					parentElement.Attributes.Append (flags);
						flags		= doc.CreateAttribute (STR_MaxTimeToOCROnePage);	flags.InnerText			= MaxTimeToOCROnePage.ToString ();			parentElement.Attributes.Append (flags);
			}

			// All attributes go onto parentElement, and no separate elements are returned.
			return null;
		}

		//****************************************************************************************************************************************************

		/// <summary>Returns wether the ocr flag is as requested</summary>
		/// <param name="key">Key to query</param>
		internal bool IsFlagSet (OCRRecognitionFlag key)
		{
			// Any overlapping bit counts; for example, flags Silent|Sectioning with key Silent
			// gives a non-zero result, so true.
			return (OCRProcessFlags & key) != OCRRecognitionFlag.None;
		}
	}
}
