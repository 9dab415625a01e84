using System.Collections.Generic;
using System.Drawing;

namespace ScanToPDF.Plugin.OCRRecognition
{
	///<summary>Defines the event argument prototype for an OCR event handler</summary>
	public class OCRProcessEventArgs
	{
		///<summary>Gets a reference to the OCR processing engine related to this event</summary>
		public IOCREngine	Engine { get; private set; }

		///<summary>Gets a value indicating whether the  OCR processing engine is being accessed through its function interface as opposed to its instance interface (the caller just wants a result back w/o regards to any UI/persistance of instance attributes)</summary>
		public bool			IsFunction { get; private set; }

		///<summary>Gets/sets a reference to the scan to PDF page to process.  Is null when processing an image.</summary>
		public ScanToPDFPage		Page		{ get; set; }

		///<summary>Gets/sets the name of the file to process.  Will be non empty if this is a request to OCR an image file from disk.</summary>
		public string		FileName	{ get; set; }

		///<summary>Gets/sets a value indicating whether <see cref="FileName"/> should be deleted after processing is complete</summary>
		public bool			DeleteSourceFileAfterProcess { get; set; }

		///<summary>Gets/sets the zone in pixels inside the image to perform OCR processing on</summary>
		public Rectangle	Zone		{ get; set; }

		/// <summary>
		/// Gets/sets an integer number of seconds to wait while the OCR proceeds.
		/// If the OCR runs longer than this number of seconds, it will be cancelled.
		/// 
		/// Zero means no timeout : wait until the OCR finishes.
		/// </summary>
		public	int					SecondsTimeout				{ get; set; }

		///<summary>Gets/sets the <see cref="OCRRecognitionFlag"/> set to influence the OCR processing on each image</summary>
		public	OCRRecognitionFlag	OCRRecognitionFlags			{ get; set; }

		///<summary>Gets/sets the algorithm to convert images from colour to grayscale/BiTonal</summary>
		public	ColorConversionAlgorithm	CCAlgorithm			{ get; set; }

		///<summary>Gets/sets the threshold value for the colour to grayscale/BiTonal conversion</summary>
		public	float						CCThreshold			{ get; set; }

		///<summary>Gets/sets a delegate to call to determine if a job is cancelled</summary>
		public	CheckIfJobIsCancelled		JobIsCancelled		{ get; set; }

		///<summary>Gets/sets a delegate to client code to allow conversion of image coordinates between co-ordinate systems</summary>
		public	ConvertCoordinatesDelegate	ConvertCoordinatesHandler	{ get; set; }

		///<summary>Gets whether the <see cref="OCRRecognitionFlag.AttemptSecondPass"/> flag is set</summary>
		public	bool						AttemptSecondPass	{ get; set; }

		///<summary>Set to the digits only character set "0123456789" for OCR to read the numbers only, otherwise returns "" for no restriction</summary>
		public	string						RestrictionCharSet	{ get; set; }

		///<summary>May be set to a regex pattern which will force continuation to a subsequent try, for example @"[A-Z]{2}[0-9]{6,7}" or null</summary>
		public	string						PatternMatch		{ get; set; }

		///<summary>May be set to indidicated pan and scan attempts, for example :- "xoff" "yoff" "xhalfsplit" "yhalfsplit" "pretrim"</summary>
		public	List <string>				PanAndScanAttempts	{ get; set; }

		///<summary>Gets/sets the actual assumed resolution used to interpret OCR reults, updated from the Page resolution if that is set</summary>
		public	SizeF						PageResolution		{ get; set; }

		///<summary>Gets/sets a reference to the list to be filled with OCR results</summary>
		public	List <IOCRToken>			TokenList			{ get; set; }

		///<summary>Gets/sets the automatically detected rotation on the page.  Note NONE does not indicate no auto rotation took place.</summary>
		public	RotateFlipType				RequiredAutoRotation{ get; set; }

		///<summary>Gets/sets an error message to be used when an early termination flag is set to terminate a failed OCR pass and define the reason for termination</summary>
		public	string						ErrorMsg			{ get; set; }

		///<summary>Default constructor</summary>
		///<param name="engine">The OCR processing engine related to this event</param>
		///<param name="isFunction">True when called from the function interface, false otherwise</param>
		public OCRProcessEventArgs	(
										IOCREngine				engine
									,	bool					isFunction
									,	ScanToPDFPage			page
									,	string					fileName
									,	bool					deleteSourceFileAfterProcess
									,	Rectangle				zone
									,	OCRRecognitionFlag		ocrRecognitionFlags
									,	int						secondsTimeout
									,	ColorConversionAlgorithm	ccAlgorithm
									,	float						ccThreshold
									,	CheckIfJobIsCancelled		jobIsCancelled
									,	ConvertCoordinatesDelegate	convertCoordinatesHandler
									,	string						restrictionCharSet
									,	string						patternMatch
									,	List <string>				panAndScanAttempts
									) 
		{
			Engine							= engine;
			IsFunction						= isFunction;
			Page							= page;
			FileName						= fileName;
			DeleteSourceFileAfterProcess	= deleteSourceFileAfterProcess;
			Zone							= zone;
			OCRRecognitionFlags				= ocrRecognitionFlags;
			AttemptSecondPass				= IsFlagSet (OCRRecognitionFlag.AttemptSecondPass);
			SecondsTimeout					= secondsTimeout;
			CCAlgorithm						= ccAlgorithm;
			CCThreshold						= ccThreshold;
			JobIsCancelled					= jobIsCancelled;
			ConvertCoordinatesHandler		= convertCoordinatesHandler;
			RestrictionCharSet				= restrictionCharSet;
			PatternMatch					= patternMatch;
			PanAndScanAttempts				= panAndScanAttempts;
			PageResolution					= SizeF.Empty;
			TokenList						= new List <IOCRToken> ();
			RequiredAutoRotation			= RotateFlipType.RotateNoneFlipNone;
			ErrorMsg						= null;
		}

		///<summary>Returns whether the bitmask has the passed bit turned on</summary>
		internal bool IsFlagSet (OCRRecognitionFlag key)
		{
			return (OCRRecognitionFlags & key) != OCRRecognitionFlag.None;
		}
	}
}
