using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ScanToPDF.Plugin;

namespace Vallator.Toolkit.NaiveBayesianClassifier
{
    /// <summary>
    /// Text Token, with structures useful for the classification
    /// </summary>
    public class TextToken : IToken
    {
        /// <summary>
        /// Classification this tokens belongs to
        /// </summary>
        public BayesianClassification ParentClassification { get; set; }

        /// <summary>
        /// List of invidual coordinates for this token.
        /// A same token can appear many times within the same document. In these case, all occurrences are listed here.
        /// </summary>
        public List<RectangleF> CoordinatesList { get; private set; }

        /// <summary>
        /// Whether the token has been manually excluded from the token list of its classification
        /// </summary>
        public bool ExcludedManually { get; set; }

        #region IToken

        /// <summary>
        /// Text of the token
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// True if the token coordinates are absolute
        /// </summary>
        public bool AbsoluteCoordinates { get { return true; } }

        /// <summary>
        /// Angle in degrees of the token regarding the previous horizontal axis
        /// </summary>
        public float Angle { get { return 0; } }

        /// <summary>
        /// TextTokens can take more than 1 position. So this property only returns the first position, which
        /// is the more likely the token header position
        /// </summary>
        public RectangleF Coordinates
        {
            get
            {
                if (CoordinatesList.Count > 0)
                    return CoordinatesList[0];
                else
                    return RectangleF.Empty;
            }
        }

        public int ValidTokenOccurenceCount
        {
            get
            {
                if (ParentClassification != null)
                    return Classifier.TokenCountOutsideZones(ParentClassification.Template.Zones, this);
                else
                    return CoordinatesList.Count;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a TextToken containing the text and the list of coordinates
        /// </summary>
        /// <param name="classification">Classification this tokens belongs to</param>
        public TextToken(BayesianClassification classification)
        {
            ParentClassification = classification;
            Text = string.Empty;
            CoordinatesList = new List<RectangleF>();
            ExcludedManually = false;
        }

        /// <summary>
        /// Constructs a TextToken containing the text and the list of coordinates
        /// </summary>
        /// <param name="classification">Classification this tokens belongs to</param>
        /// <param name="text">Text of the token</param>
        public TextToken(BayesianClassification classification, string text)
            : this(classification)
        {
            Text = text;
        }
        #endregion

        #region Overrides

        public override string ToString()
        {
            if (Text != null)
                return Text;
            else
                return base.ToString();
        }

        /// <summary>
        /// Return true if the token falls in the given coordinates
        /// </summary>
        /// <param name="coordinates">Coordinates</param>
        public bool ContainedIn(RectangleF coordinates)
        {
            return coordinates.Contains(Center);
        }

        private PointF Center
        {
            get
            {
                return new PointF(Coordinates.X + Coordinates.Width / 2.0f, Coordinates.Y + Coordinates.Height / 2.0f);
            }
        }

        #endregion
    }
}
