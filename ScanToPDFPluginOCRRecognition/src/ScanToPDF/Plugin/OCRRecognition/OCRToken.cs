using System.Drawing;

namespace ScanToPDF.Plugin.OCRRecognition
{
	/// <summary>
	/// Class for OCR tokens.  The token contains the co-ordinates of the recognised text and its angle
	/// </summary>
	public class OCRToken : TextToken
	{
		///<summary>Gets/sets debug text when debugging OCR tokens</summary>
		public string				DEBUG		{ get; set; }
		///<summary>TOCR Font style</summary>
		public int					FontStyle	{ get; set; }

		///<summary>Gets the name of the font used or "helvetica" if none has been recognised</summary>
		public override string FontName
		{
			get
			{
				if (string.IsNullOrEmpty (_FontName))
					return "helvetica";

				return _FontName;
			}
		} string _FontName;

		private double _FontSize { get; set; }

		///<summary>Gets the size of the font used or the height of the bounding box as an approximation</summary>
		public override double FontSize
		{
			get
			{ 
				if (_FontSize > 0)
					return _FontSize;

				return Coordinates.Height + 0.01f;
			}
		}

		///<summary>Gets whether the text is in italics</summary>
		public bool IsItalic
		{
			get { return (FontStyle & (int) ESTFontStyle.ITALIC	 ) > 0; }
		}

		///<summary>Gets whether the text is underlined</summary>
		public bool IsUnderlined
		{
			get { return (FontStyle & (int) ESTFontStyle.UNDERLINE	 ) > 0; }
		}

		private OCRToken () : base (string.Empty, RectangleF.Empty, 0, false, null, 0)
		{
			AbsoluteCoordinates	= false;
			IsBoxed				= false;
			_FontName			= null;
			FontStyle			= 0;
		}

		///<summary>Copy constructor</summary>
		///<param name="token">Token that is being copied</param>
		public OCRToken (OCRToken token) : base (token.Text, token.Coordinates, token.Angle, false, null, 0)
		{
			AbsoluteCoordinates	= token.AbsoluteCoordinates;
			IsBoxed				= token.IsBoxed;
			_FontName			= token._FontName;
			FontStyle			= token.FontStyle;
			_FontSize			= token._FontSize;
		}

		///<summary>Initialising constructor</summary>
		///<param name="text">String recognised by token</param>
		///<param name="coordinates">Bounding box surrounding token</param>
		public OCRToken (string text, RectangleF coordinates) : base (text, coordinates, 0, false, null, 0)
		{
		}

		///<summary>Initialising constructor</summary>
		///<param name="text">String recognised by token</param>
		///<param name="coordinates">Bounding box surrounding token</param>
		///<param name="angle">Baseline angle of text</param>
		public OCRToken (string text, RectangleF coordinates, float angle) : base (text, coordinates, angle, false, null, 0)
		{
		}

		///<summary>Initialising constructor</summary>
		///<param name="text">String recognised by token</param>
		///<param name="coordinates">Bounding box surrounding token</param>
		///<param name="angle">Baseline angle of text</param>
		///<param name="absolute">Whether to use absolute image coordinates</param>
		public OCRToken (string text, RectangleF coordinates, float angle, bool absolute) : base (text, coordinates, angle, false, null, 0)
		{
			AbsoluteCoordinates	= absolute;
		}

		///<summary>Initialising constructor</summary>
		///<param name="text">String recognised by token</param>
		///<param name="coordinates">Bounding box surrounding token</param>
		///<param name="angle">Baseline angle of text</param>
		///<param name="absolute">Whether to use absolute image coordinates</param>
		///<param name="fontName">The name of the font used</param>
		///<param name="fontStyle">The TOCR style of the font used</param>
		///<param name="fontSize">The size of the font used</param>
		public OCRToken (string text, RectangleF coordinates, float angle, bool absolute, string fontName, int fontStyle, double fontSize) : this (text, coordinates, angle, absolute)
		{
			_FontName	= fontName;
			FontStyle	= fontStyle;
			_FontSize	= fontSize;
		}

		///<summary>Debuggy text</summary>
		public override string ToString ()
		{
			return Coordinates.ToString () + " -> " + Text;
		}
	}
}
