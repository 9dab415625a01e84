/*
 * Holds the settings for one barcode recognition pass, the barcodes a pass yields, and the ranking
 * of several passes. BarcodeRecognitionParameters starts from SetDefaults and is then filled in
 * one of three ways: from a Barcode element's attributes plus a RegexCapture element, from
 * per-setting child elements, or from a BCResultSet's pass-0 settings and found types.
 * ExportToXmlElements writes the attribute layout back. BarcodeToken carries one decoded value
 * with its geometry and applies regex and page-position filters through one static capture cache.
 * BCResultSet times a run and collects its tokens, and BCResultSetComparer ranks runs by hits,
 * then by speed.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using QWhale.Editor;
using System.CodeDom.Compiler;
using ScanToPDF;
using ScanToPDF.UI;
using System.Text.RegularExpressions;
using System.Collections;
using Vallator.Core.Serialization;

#endregion

namespace ScanToPDF.Plugin.BarcodeRecognition
{
#region classes

	#region PassSpecific BarcodeRecognition Parameters
	/// <summary>
	/// Contains the pass specific barcode-specific parameters.
	/// </summary>
	[Serializable()]
	public class BarcodeRecognitionParameters : IPassSpecificBarcodeRecognitionParameters
	{
      #region localvars

      /// <summary>
      /// Raw timeout as last assigned. RecognitionTimeout reads it through a clamp, so values
      /// outside 0..60 are stored but never returned. Before SetDefaults runs, the timeout reads as
      /// 60; SetDefaults replaces it with defTimeout (30).
      /// </summary>
      int _RecognitionTimeout = 60;//in seconds
      // Defines the default timeout in seconds
      const int defTimeout = 30;

      #endregion localvars

      #region logic

      #region fieldspec_stringconstants
      #region external serialization
      /// <summary>
      /// Attribute names used by ExportToXmlElements and ImportFromXmlElement, and child element
      /// names matched by ImportSpecificsFromXmlElement. That method compares against the
      /// lowercased element name, so only all-lowercase constants can match there. Attribute
      /// lookups in ImportFromXmlElement are case-sensitive, so changing any value here stops
      /// previously saved settings from being read.
      /// </summary>
      const string STR_Enabled = "enabled";
            /// <summary>
            /// The element name ImportFromXmlElement requires for the attribute layout, and the
            /// name ExportToXmlElements gives the element it creates.
            /// </summary>
            const string STR_Barcode = "Barcode";

            const string STR_Description = "description";

            const string STR_Minlength = "minlength";
            const string STR_Errorcheck = "errorcheck";
            const string STR_AllowMissing3of9StartStopMarkers = "allowmissingstartstopmarkers";
            const string STR_Numberofbarcoderequested = "numberofbarcoderequested";
            const string STR_Recognitionrectangle = "recognitionrectangle";

            const string STR_UseAdvancedParameters = "useadvancedparameters";

            const string STR_Granularity = "granularity";
            const string STR_WhiteLines = "whiteLines";
            const string STR_ThresholdMode = "thresholdmode";
            const string STR_Threshold = "threshold";
            const string STR_ThresholdCount = "thresholdcount";
            const string STR_ThresholdStep = "thresholdstep";

            const string STR_ImageDilate = "imagedilate";
            const string STR_ImageDilateSize = "imagedilatesize";
            const string STR_ImageDespeskle = "imagedespeskle";
            const string STR_ImageDespeckleSize = "imagedespesklesize";
            const string STR_Imagesharpen = "imagesharpen";
            const string STR_ImageErode = "imageerode";
            const string STR_ImageErodeSize = "imageerodesize";
               
            const string STR_Quietzonesize = "quietzonesize";
            
            const string STR_Timeout = "timeout";
            const string STR_Ontimeoutproceedwith = "ontimeoutproceedwith";

            /// <summary>
            /// Names a separate element rather than an attribute; that element's inner text is the
            /// capture pattern.
            /// </summary>
            const string STR_RegexCapture = "RegexCapture";

            const string STR_Type = "type";
            const string STR_Direction = "direction";

            const string STR_Positioning = "positioning";

            /// <summary>
            /// Written only when TBRCode is non-zero.
            /// </summary>
            const string STR_TBRCode = "tbrcode";
            #endregion external serialization
            #endregion fieldspec_stringconstants

            #region constant specific
            /// <summary>
            /// Bounds for RecognitionTimeout. The getter turns negative values into 0 and caps
            /// larger ones at MaxTimeout, while the setter accepts anything.
            /// </summary>
            public const int MinTimeout = 0;
            public const int MaxTimeout = 60;
         #endregion constant specific

         #region fieldspec_bldm
         /// <summary>
         /// Defaults to false, but ImportFromXmlElement sets it to true when the enabled attribute
         /// is absent.
         /// </summary>
         public bool Enabled { get; set; }
         public string Description { get; set; }
         /// <summary>
         /// Treated as flags: SetFrom builds it by OR-ing the token types, and ExportToXmlElements
         /// writes it as its long number.
         /// </summary>
         public BarcodeType BarcodeType { get; set; }
         /// <summary>
         /// Also flags: the default combines all four reading directions, and it is serialized as
         /// its int value.
         /// </summary>
         public BarcodeDirection BarcodeDirection { get; set; }
         /// <summary>
         /// The kind of value BarcodeToken.SatifiesPositioning takes; AnyWhere there accepts every
         /// token.
         /// </summary>
         public BarcodePositioning BarcodePositioning { get; set; }

         public bool AllowMissing3of9StartStopMarkers { get; set; }

         public bool ErrorCheck { get; set; }
            public int Granularity { get; set; }
            public bool ImageDespeckle { get; set; }
            public int ImageDespeckleSize { get; set; }
            public bool ImageDilate { get; set; }
            public int ImageDilateSize { get; set; }
            public bool ImageErode { get; set; }
            public int ImageErodeSize { get; set; }
            public bool ImageSharpen { get; set; }

            /// <summary>
            /// Sets the minimum count for barcode items, regardless of their type
            /// </summary>
            public int MinLength { get; set; }

            /// <summary>
            /// Sets the overall number of barcoderequested, regardless of their type.
            /// </summary>
            public int NumberOfBarcodeRequested { get; set; }
            /// <summary>
            /// Read with Enum.Parse and written with ToString, so the member name, not its number,
            /// is stored.
            /// </summary>
            public QuietZoneSizesEnum QuietZoneSize { get; set; }
            /// <summary>
            /// Stored as a single attribute holding the text SerializationHelper.SerializeToXML
            /// produces. Rectangle.Empty by default.
            /// </summary>
            public Rectangle RecognitionRectangle { get; set; }

            /// <summary>
            /// Sets or gets the recognition timeout in seconds.
            /// </summary>
            public int RecognitionTimeout
            {
                // Negative values read as 0 and anything above MaxTimeout reads as MaxTimeout: a
                // stored 90 returns 60, a stored -5 returns 0, a stored 45 returns 45.
                // ExportToXmlElements writes this clamped value, so an out-of-range timeout comes
                // back normalized after a save and reload.
                get
                {
                    // Exit if we are dealing with uninitialized timeout
                    if (_RecognitionTimeout < 0)
                        return 0;
                    return Math.Min(MaxTimeout, _RecognitionTimeout);
                }
                set
                {
                    // No validation here: out-of-range values are kept and only clamped on read.
                    _RecognitionTimeout = value;
                }
            }

            /// <summary>
            /// Serialized by member name through ToString and Enum.Parse.
            /// </summary>
            public OnTimeoutProceedWithAction OnTimeoutProceedWithAction { get; set; }
            public int Threshold { get; set; }
            public int ThresholdCount { get; set; }
            public int ThresholdStep { get; set; }
            public ThresholdMode ThresholdMode { get; set; }
            public bool UseAdvancedParameters { get; set; }
            public int WhiteLines { get; set; }
            /// <summary>
            /// Not an attribute in the attribute layout. It travels as the inner text of its own
            /// RegexCapture element.
            /// </summary>
            public string RegexCaptureString { get; set; }
            /// <summary>
            /// Written to XML only when non-zero, so a missing tbrcode attribute on import leaves
            /// the value as it was, which is 0 after SetDefaults.
            /// </summary>
            public int TBRCode { get; set; }
            #endregion fieldspec_bldm

            #region fieldspec_setvaluestodefaults
            /// <summary>
            /// Resets every property to a known baseline. The import methods overwrite only what
            /// they can find and parse, so calling this first decides what an absent or malformed
            /// setting ends up as.
            /// </summary>
            internal void SetDefaults()
            {
                Enabled = false;
                // Export calls ToString on Description, so it starts as an empty string rather
                // than null.
                Description = string.Empty;
                BarcodeType = BarcodeType.const2of5;
                // The default allows all four scan directions at once.
                BarcodeDirection = BarcodeDirection.LeftToRight | BarcodeDirection.RightToLeft | BarcodeDirection.TopToBottom | BarcodeDirection.BottomToTop;
                BarcodePositioning = ScanToPDF.Plugin.BarcodeRecognition.BarcodePositioning.AnyWhere;
                Granularity = 0;
                WhiteLines = 0;
                ThresholdMode = ThresholdMode.Automatic;
                Threshold = 128;
                ThresholdCount = 8;
                ThresholdStep = 16;
            QuietZoneSize = QuietZoneSizesEnum.Normal;
                ErrorCheck = false;
            AllowMissing3of9StartStopMarkers = false;
            ImageDilate = false;
                ImageDespeckle = false;
                ImageSharpen = false;
                ImageErode = false;
                ImageErodeSize = 2;
                ImageDilateSize = 2;
                ImageDespeckleSize = 3;
                MinLength = 0;
                // One barcode is requested by default.
                NumberOfBarcodeRequested = 1;
                // Assigned through the property, so the stored value is 30 and reads back as 30.
                RecognitionTimeout = defTimeout;
                OnTimeoutProceedWithAction = ScanToPDF.Plugin.BarcodeRecognition.OnTimeoutProceedWithAction.Proceed;
            RegexCaptureString = string.Empty;
                RecognitionRectangle = Rectangle.Empty;
                TBRCode = 0;
            }
         #endregion fieldspec_setvaluestodefaults

         #region fieldspec_export
         /// <summary>
         /// Reads one element of the attribute layout. A Barcode element sets every property whose
         /// attribute is present and parses; a RegexCapture element sets only RegexCaptureString. A
         /// null element or any other name changes nothing. Importing what ExportToXmlElements
         /// produced therefore takes one call per returned element, in either order.
         /// </summary>
         public void ImportFromXmlElement(XmlDocument doc, XmlElement element)
            {
                // Check element
                if (element != null)
                {
                    if (element.Name == STR_Barcode)
                    {
                        // Each setting has its own try block, so one bad attribute leaves the rest
                        // intact; this outer catch is only a last fallback.
                        try
                        {
                            // All parameters are optional: Xml serialized 
                            // settings will be partly read

                            #region barcodeEnabled
                            try
                            {
                                // The attribute indexer returns null for a missing attribute. For
                                // most settings the InnerText access then throws and the empty
                                // catch keeps the old value. Enabled checks explicitly instead, so
                                // an absent attribute turns the barcode on.
                                if (element.Attributes[STR_Enabled] == null)
                                {
                                    // There's always a global 1D barcode.
                                    // Enabled can be set to true by the user
                                    Enabled = true;
                                }
                                else
                                {
                                    // Convert.ToBoolean accepts "True" or "False" in any case,
                                    // matching what bool.ToString writes on export. Any other text
                                    // throws and leaves Enabled unchanged.
                                    Enabled = Convert.ToBoolean(element.Attributes[STR_Enabled].InnerText);
                                }
                            }
                            catch { }
                            #endregion barcodeEnabled

                            #region description
                            try
                            {
                                // A missing description attribute throws here, and the previous
                                // description is kept.
                                Description = element.Attributes[STR_Description].InnerText;
                            }
                            catch { }
                            #endregion description
                            #region barcodeType
                            try
                            {
                                // Type, direction, positioning and threshold mode are decoded with
                                // EnumHelper.GetInternalValueFromText. A failure there leaves the
                                // property as it was.
                                string inn = element.Attributes[STR_Type].InnerText;
                                BarcodeType = ((BarcodeType)Vallator.Core.EnumHelper.GetInternalValueFromText(typeof(BarcodeType), inn));
                            }
                            catch { }
                            #endregion barcodeType

                            #region direction
                            try
                            {
                                BarcodeDirection = ((BarcodeDirection)Vallator.Core.EnumHelper.GetInternalValueFromText(typeof(BarcodeDirection), element.Attributes[STR_Direction].InnerText));
                            }
                            catch { }
                            #endregion direction

                            #region positioning
                            try
                            {
                                BarcodePositioning = ((BarcodePositioning)Vallator.Core.EnumHelper.GetInternalValueFromText(typeof(BarcodePositioning), element.Attributes[STR_Positioning].InnerText));
                            }
                            catch { }
                            #endregion positioning

                            #region minLength
                            // Int32.Parse rejects empty, non-numeric or out-of-range text, and
                            // MinLength then keeps its previous value.
                            try { MinLength = Int32.Parse(element.Attributes[STR_Minlength].InnerText); } catch { }
                            #endregion minLength

                            #region errorCheck
                            try { ErrorCheck = Convert.ToBoolean(element.Attributes[STR_Errorcheck].InnerText); } catch { }
                            #endregion errorCheck

                            #region allowMissing3of9StartStopMarkers
                            try
                            {
                                AllowMissing3of9StartStopMarkers = Convert.ToBoolean(element.Attributes[STR_AllowMissing3of9StartStopMarkers].InnerText);
                            }
                            catch
                            {}
                            #endregion allowMissing3of9StartStopMarkers

                            #region numberOfBarcodeRequested
                            // Convert.ToInt16 narrows the accepted range. For example, "3" becomes
                            // 3, but "40000" overflows Int16 and throws, so the previous count is
                            // kept.
                            try { NumberOfBarcodeRequested = Convert.ToInt16(element.Attributes[STR_Numberofbarcoderequested].InnerText); } catch { }
                            #endregion numberOfBarcodeRequested

                            #region recognitionRectangle
                            try
                            {
                                string recognitionRectangleXml = element.Attributes[STR_Recognitionrectangle].InnerText;
                                // The attribute text goes to
                                // SerializationHelper.DeSerializeFromXML unchanged, mirroring
                                // SerializeToXML on export.
                                RecognitionRectangle = Vallator.Core.Serialization.SerializationHelper.DeSerializeFromXML(recognitionRectangleXml);
                            }
                            catch { }
                            #endregion recognitionRectangle

                            #region useAdvancedParameters
                            try
                            {
                                // bool.Parse accepts "true" or "false" in any case; other text
                                // keeps the previous flag.
                                UseAdvancedParameters = bool.Parse(element.Attributes[STR_UseAdvancedParameters].InnerText);
                            }
                            catch { }
                            #endregion useAdvancedParameters

                            #region granularity
                            try { Granularity = Int32.Parse(element.Attributes[STR_Granularity].InnerText); } catch { }
                            #endregion granularity

                            #region whiteLines
                            try { WhiteLines = Int32.Parse(element.Attributes[STR_WhiteLines].InnerText); } catch { }
                            #endregion whiteLines

                            #region ThresholdMode
                            try
                            {
                                ThresholdMode = ((ThresholdMode)Vallator.Core.EnumHelper.GetInternalValueFromText(typeof(ThresholdMode), element.Attributes[STR_ThresholdMode].InnerText));
                            }
                            catch { }
                            #endregion ThresholdMode

                            #region threshold
                            try { Threshold = Int32.Parse(element.Attributes[STR_Threshold].InnerText); } catch { }
                            #endregion threshold

                            #region ThresholdCount and ThresholdStep
                            try
                            {
                                // Both values share one try block. If ThresholdCount fails to
                                // parse, ThresholdStep is not read at all; if only the step fails,
                                // the new count stays.
                                ThresholdCount = Int32.Parse(element.Attributes[STR_ThresholdCount].InnerText);
                                ThresholdStep = Int32.Parse(element.Attributes[STR_ThresholdStep].InnerText);
                            }
                            catch { }
                            #endregion ThresholdCount and ThresholdStep

                            #region preimaging: imageDilate
                            try
                            {
                                ImageDilate = Convert.ToBoolean(element.Attributes[STR_ImageDilate].InnerText);
                            }
                            catch { }
                            #endregion preimaging: imageDilate

                            #region preimaging: imageDespeckle
                            try
                            {
                                ImageDespeckle = Convert.ToBoolean(element.Attributes[STR_ImageDespeskle].InnerText);
                            }
                            catch { }
                            #endregion preimaging: imageDespeckle

                            #region preimaging: imagesharpen
                            try
                            {
                                ImageSharpen = Convert.ToBoolean(element.Attributes[STR_Imagesharpen].InnerText);
                            }
                            catch { }
                            #endregion preimaging: imagesharpen

                            #region preimaging: imageErode
                            try
                            {
                                ImageErode = Convert.ToBoolean(element.Attributes[STR_ImageErode].InnerText);
                            }
                            catch { }
                            #endregion preimaging: imageErode

                            #region preimaging: sizes of despeckle/dilate/erode
                            try
                            {
                                // The three sizes share one try block and are read in the order
                                // erode, dilate, despeckle. A bad erode size skips the other two,
                                // while a bad dilate size still keeps the new erode size.
                                ImageErodeSize = Int32.Parse(element.Attributes[STR_ImageErodeSize].InnerText);
                                ImageDilateSize = Int32.Parse(element.Attributes[STR_ImageDilateSize].InnerText);
                                ImageDespeckleSize = Int32.Parse(element.Attributes[STR_ImageDespeckleSize].InnerText);
                            }
                            catch { }
                            #endregion preimaging: sizes of despeckle/dilate/erode

                            #region quietZoneSize
                            try
                            {
                                // Enum.Parse accepts the member name that export writes, or a
                                // numeric string. A number that matches no defined member is still
                                // accepted.
                                QuietZoneSize = (QuietZoneSizesEnum)Enum.Parse(typeof(QuietZoneSizesEnum), element.Attributes[STR_Quietzonesize].InnerText);
                            }
                            catch (Exception)
                            {

                            }
                            #endregion quietZoneSize

                            #region timeout
                            try
                            {
                                // Goes through the setter, so the raw value is stored; an imported
                                // 120 reads back as 60.
                                RecognitionTimeout = Convert.ToInt32(element.Attributes[STR_Timeout].InnerText);
                            }
                            catch { }
                            #endregion timeout

                            #region onTimeoutProceedWith
                            try
                            {
                                // Parsed by member name, matching the ToString output of
                                // ExportToXmlElements.
                                OnTimeoutProceedWithAction = (OnTimeoutProceedWithAction)Enum.Parse(typeof(OnTimeoutProceedWithAction), element.Attributes[STR_Ontimeoutproceedwith].InnerText);
                            }
                            catch (Exception)
                            { }
                            #endregion onTimeoutProceedWith

                            #region recognitionRectangle
                            try
                            {
                                string recognitionRectangleXml = element.Attributes[STR_Recognitionrectangle].InnerText;
                                RecognitionRectangle = Vallator.Core.Serialization.SerializationHelper.DeSerializeFromXML(recognitionRectangleXml);
                            }
                            catch { }
                            #endregion recognitionRectangle

                            #region tbrcode
                            try
                            {
                                // The attribute is left out on export when the code is zero, so
                                // its absence is the normal case and leaves TBRCode as it was.
                                TBRCode = Convert.ToInt32(element.Attributes[STR_TBRCode].InnerText);
                            }
                            catch { }
                            #endregion tbrcode
                        }
                        catch { }
                    }
                    else if (element.Name == STR_RegexCapture)
                    {
                        // The pattern is the element's whole inner text; an empty element sets an
                        // empty string, which turns the regex filter off for tokens that carry it.
                        RegexCaptureString = element.InnerText;
                    }
                }
            }

            /// <summary>
            /// Writes the current settings as a new Barcode element with one attribute per setting,
            /// plus a separate RegexCapture element, and returns both. Neither is attached to the
            /// document tree here, so the caller must append them. Each attribute is the
            /// counterpart of a read in ImportFromXmlElement, so a new setting needs an entry in
            /// both methods.
            /// </summary>
            public XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
            {
                // Create our main export element
                XmlElement subElement = doc.CreateElement(STR_Barcode);

                #region enabled
                XmlAttribute xa = doc.CreateAttribute(STR_Enabled);
                // bool.ToString yields "True" or "False", which Convert.ToBoolean reads back.
                xa.InnerText = Enabled.ToString();
                subElement.Attributes.Append(xa); 
                #endregion enabled

                #region Description
                xa = doc.CreateAttribute(STR_Description);
                // Description must not be null here; SetDefaults sets it to an empty string.
                xa.InnerText = Description.ToString();
                subElement.Attributes.Append(xa);
                #endregion Description

                #region barcodeType
                xa = doc.CreateAttribute(STR_Type);
                // Flags are written as a plain number: a type combining two flags appears as the
                // sum of their values.
                xa.InnerText = ((long)BarcodeType).ToString();
                subElement.Attributes.Append(xa);  
                #endregion barcodeType

                #region barcodeDirection
                xa = doc.CreateAttribute(STR_Direction);
                xa.InnerText = ((int)BarcodeDirection).ToString();
                subElement.Attributes.Append(xa);   
                #endregion barcodeDirection

                #region BarcodePositioning
                xa = doc.CreateAttribute(STR_Positioning);
                // Positioning is written as its int value.
                xa.InnerText = ((int)BarcodePositioning).ToString();
                subElement.Attributes.Append(xa); 
                #endregion BarcodePositioning

                #region barcodeMinLength
                xa = doc.CreateAttribute(STR_Minlength);
                xa.InnerText = MinLength.ToString();
                subElement.Attributes.Append(xa); 
                #endregion barcodeMinLength
            
                #region barcodeErrorCheck
                xa = doc.CreateAttribute(STR_Errorcheck);
                xa.InnerText = ErrorCheck.ToString();
                subElement.Attributes.Append(xa);
                #endregion barcodeErrorCheck

                #region barcodeAllowMissing3of9StartStopMarkers
                xa = doc.CreateAttribute(STR_AllowMissing3of9StartStopMarkers);
                xa.InnerText = AllowMissing3of9StartStopMarkers.ToString();
                subElement.Attributes.Append(xa);
                #endregion barcodeAllowMissing3of9StartStopMarkers

                #region numberOfBarcodeRequested
                xa = doc.CreateAttribute(STR_Numberofbarcoderequested);
                xa.InnerText = NumberOfBarcodeRequested.ToString();
                subElement.Attributes.Append(xa);
                #endregion numberOfBarcodeRequested

                #region RecognitionRectangle
                xa = doc.CreateAttribute(STR_Recognitionrectangle);
                // The serialized rectangle text is stored inside an attribute value; XmlAttribute
                // escapes any markup characters on output.
                xa.InnerText = SerializationHelper.SerializeToXML(RecognitionRectangle);
                subElement.Attributes.Append(xa);
                #endregion RecognitionRectangle

                #region useAdvancedParameters
                xa = doc.CreateAttribute(STR_UseAdvancedParameters);
                xa.InnerText = UseAdvancedParameters.ToString();
                subElement.Attributes.Append(xa);
                #endregion useAdvancedParameters

                #region barcodeGranularity
                xa = doc.CreateAttribute(STR_Granularity);
                xa.InnerText =Granularity.ToString();
                subElement.Attributes.Append(xa); 
                #endregion barcodeGranularity

                #region WhiteLines
                xa = doc.CreateAttribute(STR_WhiteLines);
                xa.InnerText =WhiteLines.ToString();
                subElement.Attributes.Append(xa);
                #endregion WhiteLines

                #region ThresholdMode
                xa = doc.CreateAttribute(STR_ThresholdMode);
                xa.InnerText =ThresholdMode.ToString();
                subElement.Attributes.Append(xa);
                #endregion ThresholdMode

                #region Threshold
                xa = doc.CreateAttribute(STR_Threshold);
                xa.InnerText =Threshold.ToString();
                subElement.Attributes.Append(xa);
                #endregion Threshold

                #region ThresholdCount
                xa = doc.CreateAttribute(STR_ThresholdCount);
                xa.InnerText =ThresholdCount.ToString();
                subElement.Attributes.Append(xa);
                #endregion ThresholdCount

                #region ThresholdStep
                xa = doc.CreateAttribute(STR_ThresholdStep);
                xa.InnerText =ThresholdStep.ToString();
                subElement.Attributes.Append(xa);
                #endregion ThresholdStep

                #region QuietZoneSize
                xa = doc.CreateAttribute(STR_Quietzonesize);
                // Written as the enum name, which Enum.Parse reads back on import.
                xa.InnerText =QuietZoneSize.ToString();
                subElement.Attributes.Append(xa); 
                #endregion QuietZoneSize

                #region preimaging: ImageDilate
                xa = doc.CreateAttribute(STR_ImageDilate);
                xa.InnerText =ImageDilate.ToString();
                subElement.Attributes.Append(xa);
                #endregion preimaging: ImageDilate

                #region preimaging: ImageDespeckle
                xa = doc.CreateAttribute(STR_ImageDespeskle);
                xa.InnerText =ImageDespeckle.ToString();
                subElement.Attributes.Append(xa); 
                #endregion preimaging: ImageDespeckle

                #region preimaging: ImageSharpen
                xa = doc.CreateAttribute(STR_Imagesharpen);
                xa.InnerText =ImageSharpen.ToString();
                subElement.Attributes.Append(xa); 
                #endregion preimaging: ImageSharpen

                #region preimaging: ImageErode
                xa = doc.CreateAttribute(STR_ImageErode);
                xa.InnerText =ImageErode.ToString();
                subElement.Attributes.Append(xa);  
                #endregion preimaging: ImageErode

                #region preimaging: Size of erode/despeckle/dilate
                xa = doc.CreateAttribute(STR_ImageErodeSize);
                xa.InnerText = ImageErodeSize.ToString();
                subElement.Attributes.Append(xa);

                xa = doc.CreateAttribute(STR_ImageDilateSize);
                xa.InnerText = ImageDilateSize.ToString();
                subElement.Attributes.Append(xa);

                xa = doc.CreateAttribute(STR_ImageDespeckleSize);
                xa.InnerText = ImageDespeckleSize.ToString();
                subElement.Attributes.Append(xa); 
                #endregion preimaging: Size of erode/despeckle/dilate

                #region barcodeTimeout
                xa = doc.CreateAttribute(STR_Timeout);
                // Uses the getter, so the saved timeout is already clamped to the range 0 to 60.
                xa.InnerText =RecognitionTimeout.ToString();
                subElement.Attributes.Append(xa);
                #endregion barcodeTimeout

                #region OnTimeoutProceedWith
                xa = doc.CreateAttribute(STR_Ontimeoutproceedwith);
                xa.InnerText =OnTimeoutProceedWithAction.ToString();
                subElement.Attributes.Append(xa);
                #endregion OnTimeoutProceedWith

                #region tbr code
                // Zero counts as not set and is left out of the element.
                if (TBRCode != 0)
                {
                    xa = doc.CreateAttribute(STR_TBRCode);
                    xa.InnerText = TBRCode.ToString();
                    subElement.Attributes.Append(xa);
                }
                #endregion tbr code

                #region RegexCapture
                // Created as a standalone element, not as a child of subElement, so it is returned
                // alongside the Barcode element.
                XmlElement regexCapture = doc.CreateElement(STR_RegexCapture);
                regexCapture.InnerText = RegexCaptureString;
                #endregion RegexCapture

                // Index 0 is the Barcode element and index 1 is the RegexCapture element.
                return new XmlElement[] { subElement, regexCapture };
            }
         #endregion fieldspec_export

         /// <summary>
         /// Adopts the recognition tuning from a finished run. The image, threshold and decoding
         /// options come from the run's pass-0 settings, and BarcodeType becomes the union of the
         /// types actually found. Enabled, Description, MinLength, NumberOfBarcodeRequested,
         /// RecognitionRectangle, UseAdvancedParameters, the timeout settings and
         /// RegexCaptureString are left untouched. A null result set changes nothing.
         /// </summary>
         internal void SetFrom(BCResultSet bcResultSet)
         {
            if (bcResultSet != null)
            {
               var bcRecognitionParameters = bcResultSet.GetBarcodeRecognitionParameters();
               // If the run returns no pass-0 settings, only BarcodeType below is updated.
               if (bcRecognitionParameters != null)
               {
                  #region barcodeDirection
                  BarcodeDirection = bcRecognitionParameters.BarcodeDirection;
                  #endregion barcodeDirection

                  #region BarcodePositioning
                  BarcodePositioning = bcRecognitionParameters.BarcodePositioning;
                  #endregion BarcodePositioning

                  #region barcodeGranularity
                  Granularity = bcRecognitionParameters.Granularity;
                  #endregion barcodeGranularity

                  #region WhiteLines
                  WhiteLines = bcRecognitionParameters.WhiteLines;
                  #endregion WhiteLines

                  #region ThresholdMode
                  ThresholdMode = bcRecognitionParameters.ThresholdMode;
                  #endregion ThresholdMode

                  #region Threshold
                  Threshold = bcRecognitionParameters.Threshold;
                  #endregion Threshold

                  #region ThresholdCount
                  ThresholdCount = bcRecognitionParameters.ThresholdCount;
                  #endregion ThresholdCount

                  #region ThresholdStep
                  ThresholdStep = bcRecognitionParameters.ThresholdStep;
                  #endregion ThresholdStep

                  #region QuietZoneSize
                  QuietZoneSize = bcRecognitionParameters.QuietZoneSize;
                  #endregion QuietZoneSize

                  #region barcodeErrorCheck
                  ErrorCheck = bcRecognitionParameters.ErrorCheck;
                  #endregion barcodeErrorCheck

                  #region barcodeAllowMissing3of9StartStopMarkers
                  AllowMissing3of9StartStopMarkers = bcRecognitionParameters.AllowMissing3of9StartStopMarkers;
                  #endregion barcodeAllowMissing3of9StartStopMarkers

                  #region preimaging: ImageDilate
                  ImageDilate = bcRecognitionParameters.ImageDilate;
                  #endregion preimaging: ImageDilate

                  #region preimaging: ImageDespeckle
                  ImageDespeckle = bcRecognitionParameters.ImageDespeckle;
                  #endregion preimaging: ImageDespeckle

                  #region preimaging: ImageSharpen
                  ImageSharpen = bcRecognitionParameters.ImageSharpen;
                  #endregion preimaging: ImageSharpen

                  #region preimaging: ImageErode
                  ImageErode = bcRecognitionParameters.ImageErode;
                  #endregion preimaging: ImageErode

                  #region preimaging: Size of erode/despeckle/dilate
                  ImageErodeSize = bcRecognitionParameters.ImageErodeSize;
                  ImageDilateSize = bcRecognitionParameters.ImageDilateSize;
                  ImageDespeckleSize = bcRecognitionParameters.ImageDespeckleSize;
                  #endregion preimaging: Size of erode/despeckle/dilate

                  #region tb code
                  TBRCode = bcRecognitionParameters.TBRCode;
                  #endregion tb code
               }

               #region barcodeType
               // This sits outside the check on the parameters. A run that found no tokens sets
               // BarcodeType to 0, and tokens of two different types set both of their flags.
               BarcodeType = bcResultSet.BarcodeTypes;
               #endregion barcodeType
            }
   }

         /// <summary>
         /// Reads the child-element layout, where each setting is its own element and its inner
         /// text is the value. Names are matched after lowercasing, and values are parsed with
         /// TryParse. Unknown elements, unparsable values and non-element nodes are skipped,
         /// keeping the current value. With repeated elements, the last parsable one wins.
         /// Description, enabled state, rectangle, on-timeout action and regex pattern are not read
         /// in this layout. A null parentElement throws.
         /// </summary>
         public void ImportSpecificsFromXmlElement(XmlElement parentElement)
          {
            foreach (XmlNode childNode in parentElement.ChildNodes)
            {
               if (childNode is XmlElement)
               {
                  XmlElement childElement = childNode as XmlElement;

                  // ToLower makes element names case-insensitive, so every case label must be
                  // lowercase.
                  switch (childElement.Name.ToLower())
                  {
                     #region barcodeType
                     case STR_Type:
                        {
                           long barcodeType;
                           // Any number is cast to BarcodeType, including flag combinations; it is
                           // not checked against the defined members.
                           if(long.TryParse(childElement.InnerText, out barcodeType))
                              BarcodeType = (BarcodeType) barcodeType;
                        }
                        break;
                     #endregion barcodeType

                     #region barcodeDirectionOrientation
                     case STR_Direction:
                        {
                           int barcodeDirection;
                           if(int.TryParse(childElement.InnerText, out barcodeDirection))
                              BarcodeDirection = (BarcodeDirection) barcodeDirection;
                        }
                        break;
                    #endregion barcodeDirectionOrientation

                     #region barcodePositioning
                     case STR_Positioning:
                        {
                           int barcodePositioning;
                           if (int.TryParse(childElement.InnerText, out barcodePositioning))
                              BarcodePositioning = (BarcodePositioning)barcodePositioning;
                        }
                        break;
                     #endregion barcodePositioning

                     #region barcodeMinLength
                     case STR_Minlength:
                        {
                           int minLength;
                           if (int.TryParse(childElement.InnerText, out minLength))
                              MinLength = minLength; 
                        }
                        break;
                     #endregion barcodeMinLength

                     #region barcodeErrorCheck
                     case STR_Errorcheck:
                        {
                           bool errorCheck;
                           if (bool.TryParse(childElement.InnerText, out errorCheck))
                              ErrorCheck = errorCheck;
                        }
                        break;
                     #endregion barcodeErrorCheck

                     #region barcodeAllowMissing3of9StartStopMarkers
                     case STR_AllowMissing3of9StartStopMarkers:
                        {
                           bool allowMissing3of9StartStopMarkers;
                           if (bool.TryParse(childElement.InnerText, out allowMissing3of9StartStopMarkers))
                              AllowMissing3of9StartStopMarkers = allowMissing3of9StartStopMarkers;
                        }
                        break;
                     #endregion barcodeAllowMissing3of9StartStopMarkers

                     #region numberOfBarcodeRequested
                     case STR_Numberofbarcoderequested:
                        {
                           int numberOfBarcodeRequested;
                           if (int.TryParse(childElement.InnerText, out numberOfBarcodeRequested))
                              NumberOfBarcodeRequested = numberOfBarcodeRequested;
                        }
                        break;
                     #endregion numberOfBarcodeRequested

                     #region useAdvancedParameters
                     case STR_UseAdvancedParameters:
                        {
                           bool useAdvancedParameters;
                           if (bool.TryParse(childElement.InnerText, out useAdvancedParameters))
                              UseAdvancedParameters = useAdvancedParameters;
                        }
                        break;
                     #endregion useAdvancedParameters

                     #region barcodeGranularity
                     case STR_Granularity:
                        {
                           int granularity;
                           if (int.TryParse(childElement.InnerText, out granularity))
                              Granularity = granularity;
                        }
                        break;
                     #endregion barcodeGranularity

                     #region whiteLines
                     // A literal rather than STR_WhiteLines, because that constant contains an
                     // uppercase letter and could never equal a lowercased name.
                     case "whitelines":
                        {
                           int whiteLines;
                           if (int.TryParse(childElement.InnerText, out whiteLines))
                              WhiteLines = whiteLines;
                        }
                        break;
                     #endregion whiteLines

                     #region thresholdMode
                     case STR_ThresholdMode:
                        {
                           ThresholdMode thresholdMode;
                           // Enum.TryParse here is case-sensitive and takes either a member name
                           // or a number.
                           if (Enum.TryParse(childElement.InnerText, out thresholdMode))
                              ThresholdMode = thresholdMode;
                        }
                        break;
                     #endregion thresholdMode
                     #region threshold
                     case STR_Threshold:
                        {
                           int threshold;
                           if (int.TryParse(childElement.InnerText, out threshold))
                              Threshold = threshold;
                        }
                        break;
                     #endregion threshold
                     #region ThresholdCount and ThresholdStep
                     case STR_ThresholdCount:
                        {
                           int thresholdCount;
                           if (int.TryParse(childElement.InnerText, out thresholdCount))
                              ThresholdCount = thresholdCount;
                        }
                        break;
                    case STR_ThresholdStep:
                        {
                            int step;
                            if (int.TryParse(childElement.InnerText, out step))
                                ThresholdStep = step;
                        }
                        break;
                    #endregion ThresholdCount and ThresholdStep

                    #region quietZoneSize
                    case STR_Quietzonesize:
                        {
                            QuietZoneSizesEnum qzs;
                            // Same rule as the threshold mode: an exact member name or a number.
                            if (Enum.TryParse(childElement.InnerText, out qzs))
                              QuietZoneSize = qzs;
                        }
                        break;
                     #endregion quietZoneSize

                     #region preimaging: imageDilate
                     case STR_ImageDilate:
                        {
                           bool imageDilate;
                           if (bool.TryParse(childElement.InnerText, out imageDilate))
                              ImageDilate = imageDilate;
                        }
                        break;
                     #endregion preimaging: imageDilate

                     #region preimaging: imageDespeckle
                     case STR_ImageDespeskle:
                        {
                           bool imageDespeckle;
                           if (bool.TryParse(childElement.InnerText, out imageDespeckle))
                              ImageDespeckle = imageDespeckle;
                        }
                        break;
                     #endregion preimaging: imageDespeckle

                     #region preimaging: Imagesharpen
                     case STR_Imagesharpen:
                        {
                           bool imageSharpen;
                           if (bool.TryParse(childElement.InnerText, out imageSharpen))
                              ImageSharpen = imageSharpen;
                        }
                        break;
                     #endregion preimaging: Imagesharpen

                     #region preimaging: imageErode
                     case STR_ImageErode:
                        {
                           bool imageErode;
                           if (bool.TryParse(childElement.InnerText, out imageErode))
                              ImageErode = imageErode;
                        }
                        break;
                     #endregion preimaging: imageErode

                     #region preimaging: sizes of despeckle/dilate/erode
                     case STR_ImageErodeSize:
                        {
                           int imageErodeSize;
                           if (int.TryParse(childElement.InnerText, out imageErodeSize))
                              ImageErodeSize = imageErodeSize;
                        }
                        break;
                     case STR_ImageDilateSize:
                        {
                           int imageDilateSize;
                           if (int.TryParse(childElement.InnerText, out imageDilateSize))
                              ImageDilateSize = imageDilateSize;
                        }
                        break;
                     case STR_ImageDespeckleSize:
                        {
                           int imageDespeckleSize;
                           if (int.TryParse(childElement.InnerText, out imageDespeckleSize))
                              ImageDespeckleSize = imageDespeckleSize;
                        }
                        break;
                     #endregion preimaging: sizes of despeckle/dilate/erode

                     #region barcodeTimeout
                     case STR_Timeout:
                        {
                           int timeout;
                           // Stored through the setter unchanged and clamped only when read.
                           if (int.TryParse(childElement.InnerText, out timeout))
                              RecognitionTimeout = timeout;
                        }
                        break;
                     #endregion barcodeTimeout

                     #region tb code
                    case STR_TBRCode:
                        {
                           int tBR;
                           if (int.TryParse(childElement.InnerText, out tBR))
                              TBRCode = tBR;
                        }
                        break;
                    #endregion tb code
                }
                }
            }
         }

      #endregion logic
   }
   #endregion PassSpecific BarcodeRecognition Parameters

   #region BarcodeToken
   /// <summary>
   /// Stores individual barcode information.
   /// </summary>
   public class BarcodeToken : IScanToPDFValueCollection, IBarcodeToken
   {
      #region fields

      /// <summary>
      /// Barcode recognized value.
      /// </summary> 
      public string Text { get; private set; }

		/// <summary>
		/// Angle is in radians: No need for more precision
		/// </summary>
		public float Angle { get; private set; }

		/// <summary>
		/// Indicates if the coordinates are relative or absolute.
		/// Absolute coordinates take the DPI into consideration.
		/// So they will only hold a meaningful value when used at 96dpi.
		/// </summary>
		public bool AbsoluteCoordinates { get; private set; }

		/// <summary>
		/// Coordinates of the barcode recognized (if possible and valid).
		/// Calculated from top left (max value is (1,1))
		/// </summary>
		public RectangleF Coordinates { get; private set; }

		/// <summary>
		/// True when this token's Coordinates lie entirely inside the given rectangle, edges
		/// included. A rectangle that only partly overlaps the token returns false.
		/// </summary>
		public bool ContainedIn(RectangleF coordinates)
		{
			return coordinates.Contains(Coordinates);
		}

		/// <summary>
		/// Engine that did the barcode successful recognition (if possible and valid).
		/// </summary>
		public BCEngine SourceEngine { get; private set; }

		/// <summary>
		/// Barcode type (if possible and valid).
		/// </summary>
		public BarcodeType Type { get; private set; }

		/// <summary>
		/// Barcode direction (if possible and valid).
		/// Calculated from topleft...
		/// </summary>
		public BarcodeDirection Direction { get; private set; }

		/// <summary>
		/// Top left point (max value is (1,1))
		/// </summary>
		public PointF TopLeftPoint { get; private set; }
		
		/// <summary>
		/// Bottom left point (max value is (1,1))
		/// </summary>
		public PointF BottomLeftPoint { get; private set; }

		/// <summary>
		/// Top right point (max value is (1,1))
		/// </summary>
		public PointF TopRightPoint { get; private set; }

		/// <summary>
		/// Bottom right point (max value is (1,1))
		/// </summary>
		public PointF BottomRightPoint { get; private set; }

		/// <summary>
		/// Pixel Coordinates
		/// </summary>
		internal Rectangle PixelCoordinates { get; set; }

		/// <summary>
		/// RegexCapture limits the barcode values that will be provided to the user.
		/// Its setting happens at the time the GetSuccessfullyParsedBarcodeTokenList
		/// is generated.
		/// </summary>
		internal string RegexCaptureString { get; set; }
      #endregion fields

      /// <summary>
      /// Copy constructor. It runs SetDefaults first and then copies every property, including
      /// PixelCoordinates and RegexCaptureString, so the copy matches the source field for field.
      /// Passing null throws on the first read.
      /// </summary>
      public BarcodeToken(BarcodeToken token)
      {
         this.SetDefaults();
         this.SourceEngine = token.SourceEngine;
         this.Text = token.Text;
         this.Type = token.Type;
         this.Direction = token.Direction;
         this.AbsoluteCoordinates = token.AbsoluteCoordinates;
         this.PixelCoordinates = token.PixelCoordinates;
         this.Coordinates = token.Coordinates;
         this.TopLeftPoint = token.TopLeftPoint;
         this.BottomLeftPoint = token.BottomLeftPoint;
         this.TopRightPoint = token.TopRightPoint;
         this.BottomRightPoint = token.BottomRightPoint;
         this.Angle = token.Angle;
         this.RegexCaptureString = token.RegexCaptureString;
      }

		/// <summary>
		/// Builds a token with all geometry supplied. AbsoluteCoordinates is always false here, so
		/// Coordinates and the corner points are taken as relative values.
		/// </summary>
		public BarcodeToken(BCEngine engineType, string barcodeString, BarcodeType type, BarcodeDirection direction, Rectangle pixelCoordinates, RectangleF coordinates, PointF topLeftPoint, PointF bottomLeftPoint, PointF topRightPoint, PointF bottomRightPoint, float angle, string regexCaptureString)
		{
			this.SourceEngine = engineType;
			this.Type = type;
			this.Direction = direction;
			this.Text = barcodeString;
			this.AbsoluteCoordinates = false;
			this.PixelCoordinates = pixelCoordinates;
			this.Coordinates = coordinates;
			this.TopLeftPoint = topLeftPoint;
			this.BottomLeftPoint = bottomLeftPoint;
			this.TopRightPoint = topRightPoint;
			this.BottomRightPoint = bottomRightPoint;
			this.Angle = angle;
         this.RegexCaptureString = regexCaptureString;
		}

		/// <summary>
		/// Minimal token with only an engine and text. Geometry gets the SetDefaults values, and
		/// RegexCaptureString stays null, so no regex filter applies: Count is 0, Read returns null
		/// and SatifiesRegexCapture returns true.
		/// </summary>
		public BarcodeToken(BCEngine engineType, string barcodeString)
		{
			SetDefaults();
			this.SourceEngine = engineType;
			this.Text = barcodeString;
		}

		/// <summary>
		/// Baseline for tokens without geometry. PixelCoordinates and RegexCaptureString are not
		/// reset here, so they keep whatever they held before the call. Type 0 has no flag set.
		/// </summary>
		private void SetDefaults()
		{
			this.SourceEngine = BCEngine.Manual; ;
			this.Type = 0;
			this.Direction = BarcodeDirection.LeftToRight | BarcodeDirection.RightToLeft | BarcodeDirection.TopToBottom | BarcodeDirection.BottomToTop;
			this.Text = string.Empty; ;
			this.AbsoluteCoordinates = false;
			this.Coordinates = RectangleF.Empty;
			// Point.Empty converts implicitly to a PointF at (0, 0).
			this.TopLeftPoint = Point.Empty;
			this.BottomLeftPoint = Point.Empty;
			this.TopRightPoint = Point.Empty;
			this.BottomRightPoint = Point.Empty;
			// Angle is in radians
			this.Angle = 0f;
		}

		/// <summary>
		/// True for tokens whose engine is BCEngine.Manual, which is also the engine SetDefaults
		/// assigns.
		/// </summary>
		public bool IsManuallyEntered { get { return SourceEngine == BCEngine.Manual; }}

		/// <summary>
		/// One cache shared by all tokens in the process and keyed by the exact pattern text, so
		/// each distinct pattern builds its RegexCapture once. Entries are added on first use and
		/// removed only by ClearRegexCaptureCache.
		/// </summary>
		private static Dictionary<string, RegexCapture> regexDictionary = new Dictionary<string, RegexCapture>();

      #region specific
      /// <summary>
      /// Empties the shared cache; later lookups rebuild captures on demand.
      /// </summary>
      internal static void ClearRegexCaptureCache()
      {
         regexDictionary.Clear();
      }
      /// <summary>
      /// Returns null for a null or empty pattern without touching the cache. Otherwise it returns
      /// the cached capture, or builds, stores and returns a new one. For example, two tokens
      /// carrying the same pattern share one RegexCapture, and the second call only finds it.
      /// </summary>
      internal static RegexCapture GetRegexCaptureFromCache(string regexString)
      {
         RegexCapture result = null;
         if (!string.IsNullOrEmpty(regexString))
         {
            if (regexDictionary.ContainsKey(regexString))
            {
               result = regexDictionary[regexString];
            }
            else
            {
               result = new RegexCapture(regexString);
               regexDictionary.Add(regexString, result);
            }
         }

         return result;
      }
      #endregion specific

      #region IScanToPDFValueCollection iface implementation
      /// <summary>
      /// The number of variable names the token's pattern defines; 0 when no pattern is set.
      /// </summary>
      public int Count
      {
         get
         {
            var regexCapture = GetRegexCaptureFromCache(RegexCaptureString);
            return regexCapture != null ? (int)regexCapture.VariableNameList.Count : 0;
         }
      }

      /// <summary>
      /// Returns the text of the named group for this token's value. It returns null when there is
      /// no pattern, no usable regex, no text, no match, or when the group took no part in the
      /// match. Exceptions while matching are swallowed and reported as null. For example, if the
      /// capture's regex has a group named id that captures the digits of "123-A", Read("id")
      /// returns "123".
      /// </summary>
      public object Read(string varName)
      {
         var regexCapture = GetRegexCaptureFromCache(RegexCaptureString);
         if ((regexCapture != null) && regexCapture.HasRegex && !string.IsNullOrEmpty(Text))
         {
            Match m = null;
            try
            {
               m = regexCapture.Regex.Match(Text);
            }
            catch (System.Exception)
            { }
            if ((m != null) && m.Success)
            {
               Object result = null;
               Group g = null;
               try
               {
                  // Indexing Groups by an unknown name yields an unsuccessful group rather than
                  // throwing, so the Success check below filters it out.
                  g = m.Groups[varName];
               }
               catch { };

               if ((g != null) && g.Success)
               {
                  result = (object)g.Value;
               }

               return result;
            }
            else
               return null;
         }
         else
         {
            return null;
         }
      }

      /// <summary>
      /// The names come from the cached RegexCapture. Without a pattern, a new empty list is
      /// returned on each access.
      /// </summary>
      public List<string> VariableNameList
      {
         get
         {
            var regexCapture = GetRegexCaptureFromCache(RegexCaptureString);
            return regexCapture != null ? regexCapture.VariableNameList : new List<string>();
         }
      }
      #endregion

      /// <summary>
      /// Replaces only the value. Geometry, type and engine stay, and later Read and filter calls
      /// match against the new text.
      /// </summary>
      internal void ChangeValue(string bcValue)
      {
         this.Text = bcValue;
      }

      /// <summary>
      /// Regex filter. No pattern accepts every token. A pattern whose RegexCapture has no regex
      /// rejects every token. Otherwise IsMatch decides, and it succeeds on a match anywhere in the
      /// value unless the pattern anchors it.
      /// </summary>
      internal bool SatifiesRegexCapture()
      {
         if (!string.IsNullOrEmpty(RegexCaptureString))
         {
            var regex = GetRegexCaptureFromCache(RegexCaptureString);
            if ((regex != null) && regex.HasRegex)
            {
               if (regex.Regex.IsMatch(Text))
               {
                  return true;
               }
               else
               {
                  return false;
               }
            }
            else
            {
               return false;
            }
         }
         else
         { return true; }
      }

      #region Positioning
      /// <summary>
      /// Splits the page into a 3 by 3 grid measured in inches and returns the cell for one
      /// position. For example, a page of 8.5 by 11 inches gives cells of about 2.83 by 3.67, and
      /// MiddleRight starts at (5.67, 3.67). Any value not listed, including AnyWhere and combined
      /// flags, yields the whole page.
      /// </summary>
      private RectangleF GetPositioningRectangle(ScanToPDFPage page, BarcodePositioning positioning)
      {
         var w32 = page.PageWidthInInches / 3d;
         var h32 = page.PageHeightInInches / 3d;

         switch (positioning)
         {
            case BarcodePositioning.TopLeft:
               return new RectangleF(0f, 0f, (float)w32, (float)h32);
            case BarcodePositioning.TopCenter:
               return new RectangleF((float)w32, 0f, (float)w32, (float)h32);
            case BarcodePositioning.TopRight:
               return new RectangleF((float)(w32 + w32), 0f, (float)w32, (float)h32);
            case BarcodePositioning.MiddleLeft:
               return new RectangleF(0f, (float)h32, (float)w32, (float)h32);
            case BarcodePositioning.MiddleCenter:
               return new RectangleF((float)w32, (float)h32, (float)w32, (float)h32);
            case BarcodePositioning.MiddleRight:
               return new RectangleF((float)(w32 + w32), (float)h32, (float)w32, (float)h32);
            case BarcodePositioning.BottomLeft:
               return new RectangleF(0f, (float)(h32 + h32), (float)w32, (float)h32);
            case BarcodePositioning.BottomCenter:
               return new RectangleF((float)w32, (float)(h32 + h32), (float)w32, (float)h32);
            case BarcodePositioning.BottomRight:
               return new RectangleF((float)(w32 + w32), (float)(h32 + h32), (float)w32, (float)h32);
            default:
               return new RectangleF(0f, 0f, (float)page.PageWidthInInches, (float)page.PageHeightInInches);
         }
      }

      /// <summary>
      /// Midpoint of Coordinates: a rectangle at (0.2, 0.4) sized 0.1 by 0.2 has its centre at
      /// (0.25, 0.5).
      /// </summary>
      internal PointF CenterPoint
      {
         get
         {
            return new PointF((Coordinates.Left + (Coordinates.Width/2f)), (Coordinates.Top + (Coordinates.Height/2f)));
         }
      }

      /// <summary>
      /// Positioning filter. AnyWhere accepts every token. Otherwise each defined position is
      /// tested, and the token passes as soon as its centre falls in the cell of any position whose
      /// bits overlap the requested value. For example, TopLeft | TopRight accepts a centre in
      /// either top corner cell. RectangleF.Contains includes a cell's left and top edges but not
      /// its right and bottom ones, so a centre exactly on a border counts for the cell to its
      /// right or below.
      /// </summary>
      internal bool SatifiesPositioning(ScanToPDFPage page, BarcodePositioning barcodePositioning)
      {
         if (barcodePositioning == BarcodePositioning.AnyWhere)
            return true;

         PointF centerPoint = this.CenterPoint;
         foreach (BarcodePositioning positioning in Enum.GetValues(typeof(BarcodePositioning)))
         {
            if (positioning != BarcodePositioning.AnyWhere)
            {
               // A member whose value is 0 can never pass this test.
               if ((barcodePositioning & positioning) > 0)
               {
                  if (GetPositioningRectangle(page, positioning).Contains(centerPoint))
                     return true;
               }
            }
         }

         return false;
      }
      #endregion
   }
   #endregion BarcodeToken

   #region BCResultSet
   /// <summary>
   /// One recognition run. It is created at the run's start with the settings and settings XML that
   /// drove it, and completed by SetResult with the tokens found. SuccessCount, ProcessTimespan and
   /// BarcodeTypes summarize the run for BCResultSetComparer and
   /// BarcodeRecognitionParameters.SetFrom.
   /// </summary>
   internal class BCResultSet
   {
      private BarcodeRecognitionSettings settings;

      internal string XMLSettings { get; set; }
      internal List<BarcodeToken> BarcodeTokenList { get; set; }
      /// <summary>
      /// Both stamps start at DateTime.MinValue; the constructor sets the start and SetResult sets
      /// the end.
      /// </summary>
      private DateTime startStamp = DateTime.MinValue;
      private DateTime endStamp = DateTime.MinValue;

      public BCResultSet(BarcodeRecognitionSettings settings, string xmlSettings)
      {
         this.settings = settings;
         startStamp = DateTime.Now;
         XMLSettings = xmlSettings;
      }

      /// <summary>
      /// Records the end time when the result arrives, so the measured span runs from construction
      /// to this call. Calling it again replaces the list and moves the end time.
      /// </summary>
      public void SetResult(List<BarcodeToken> bcTokenList)
      {
            endStamp = DateTime.Now;
            BarcodeTokenList = bcTokenList;
      }

      internal BarcodeRecognitionParameters GetBarcodeRecognitionParameters()
      {
         // Always reads pass 0 of the run's settings.
         return settings.GetPassSpecificBarcodeRecognitionSettings(0, false);
      }

      internal int SuccessCount
      {
         get
         {
            // A null list counts as zero successes.
            return (BarcodeTokenList != null) ? BarcodeTokenList.Count : 0;
         }
      }

      internal TimeSpan ProcessTimespan
      {
         get
         {
            // Before SetResult the end stamp is still DateTime.MinValue, which gives a large
            // negative span.
            return endStamp - startStamp;
         }
      }

      /// <summary>
      /// OR of every token's type; 0 for a null or empty list. Tokens that repeat a type add
      /// nothing.
      /// </summary>
      internal BarcodeType BarcodeTypes
      {
         get
         {
            BarcodeType result = 0;
            if (BarcodeTokenList != null)
            {
               foreach (var bc in BarcodeTokenList)
               {
                  result |= bc.Type;
               }
            }

            return result;
         }
      }
   }
   #endregion BCResultSet

   #region BCResultSetComparer
   /// <summary>
   /// Sorting with this comparer puts the best run first: more tokens first, and among equal
   /// counts, the shorter duration first. For example, runs A (3 tokens, 2 s), B (5 tokens, 4 s)
   /// and C (5 tokens, 1 s) sort as C, B, A.
   /// </summary>
   internal class BCResultSetComparer : Comparer<BCResultSet>
   {
      public override int Compare(BCResultSet x, BCResultSet y)
      {
         // We consider BCResultSetS whose success count is greater as "less"
         var result = y.SuccessCount.CompareTo(x.SuccessCount);
         // Success counts decide first; duration is compared only on a tie.
         if (result != 0)
            return result;
         // We consider BCResultSetS whose ProcessTime is lower as "less" 
         result = -y.ProcessTimespan.CompareTo(x.ProcessTimespan);
         // Negating y compared with x gives x compared with y, so the shorter span compares lower
         // and sorts earlier.
         return result;
      }
   }
   #endregion BCResultSetComparer

   #region BarcodeEngineFactory
   internal static class BarcodeEngineFactory
   {
      /// <summary>
      /// Every call returns a new DTKBarcodeEngine built on plugInMain, whatever engine type is
      /// requested.
      /// </summary>
      internal static IBarcodeRecognitionEngine Create(PlugInMain plugInMain, BarcodeEngineType barcodeEngineType)
      {
         return new Vallator.ToolKit.DTKBarcodeEngine(plugInMain);
      }
   }
   #endregion BarcodeEngineFactory
   #endregion classes
}
