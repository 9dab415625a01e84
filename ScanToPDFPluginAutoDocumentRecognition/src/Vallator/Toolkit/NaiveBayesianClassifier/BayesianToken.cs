/*
 * Represents one word of a classification template: the base TextToken data plus a list of every
 * rectangle where that text occurs, a manual-exclusion flag and a reference back to the owning
 * classification. Each constructor that takes a position adds it to the list only when it is not
 * empty. Coordinates reports the first recorded position. ValidTokenOccurenceCount defers to
 * Classifier.TokenCountOutsideZones using the parent template's zones.
 */
using ScanToPDF;
using ScanToPDF.Plugin;
using System.Collections.Generic;
using System.Drawing;

namespace Vallator.Toolkit.NaiveBayesianClassifier
{
    public class BayesianToken : TextToken
    {
        /// <summary>
        /// The list starts empty, so Coordinates returns RectangleF.Empty until a position is
        /// added.
        /// </summary>
        public BayesianToken(BayesianClassification classification) : base(string.Empty, RectangleF.Empty, 0, false, null, 0)
        {
            ParentClassification = classification;
            CoordinatesList = new List<RectangleF>();

            ExcludedManually = false;
        }

        public BayesianToken(BayesianClassification classification, string text) : this(classification)
        {
            this.Text = text;
        }

        /// <summary>
        /// The other token's data comes from the base copy constructor, and only its single
        /// rectangle seeds the list.
        /// </summary>
        public BayesianToken(BayesianClassification classification, TextToken textToken) : base(textToken)
        {
            ParentClassification = classification;
            CoordinatesList = new List<RectangleF>();

            if (!textToken.Coordinates.IsEmpty)
            {
                CoordinatesList.Add(textToken.Coordinates);
            }

            ExcludedManually = false;
        }

        public BayesianToken(BayesianClassification classification, string text, RectangleF coordinates, float angle, bool absolute, string fontName, float fontSize) : base(text, coordinates, angle, absolute, fontName, fontSize)
        {
            ParentClassification = classification;
            CoordinatesList = new List<RectangleF>();
            if (!coordinates.IsEmpty)
            {
                CoordinatesList.Add(coordinates);
            }

            ExcludedManually = false;
        }

        public BayesianClassification ParentClassification
        {
            get;
            set;
        }

        /// <summary>
        /// Only the setter is private; callers such as Classifier and BayesianClassification add
        /// positions to the list directly.
        /// </summary>
        public List<RectangleF> CoordinatesList
        {
            get;
            private set;
        }

        public bool ExcludedManually
        {
            get;
            set;
        }

        public bool AbsoluteCoordinates
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns 0 whatever angle was passed to the constructor.
        /// </summary>
        public float Angle
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the first recorded position, or Empty when none exists.
        /// SquareOfDistanceToTokenInOriginal uses Empty to detect a template token without a
        /// position.
        /// </summary>
        public RectangleF Coordinates
        {
            get
            {
                if (CoordinatesList.Count == 1)
                {
                    return CoordinatesList[0];
                }
                else
                {
                    if (CoordinatesList.Count > 0)
                    {
                        return CoordinatesList[0];
                    }
                }

                return RectangleF.Empty;
            }
        }

        /// <summary>
        /// Without a parent classification every recorded position counts, including positions
        /// inside exclusion zones.
        /// </summary>
        public int ValidTokenOccurenceCount
        {
            get
            {
                if (ParentClassification != null)
                {
                    return Classifier.TokenCountOutsideZones(ParentClassification.Template.Zones, this);
                }
                else
                {
                    return CoordinatesList.Count;
                }
            }
        }
    }
}
