/*
 * Holds one trained document class built from a template PDF. It keeps the class's tokens (each
 * distinct word with every position where it was found), the words excluded by hand, a description
 * and a profile-id expression. LoadFromFile reads the designer XML next to the classification path
 * and then the compiled token file; a true result tells the caller to run Compile, which extracts
 * the tokens from the template again and writes both files back. When matching,
 * SquareOfDistanceToTokenInOriginal measures each incoming token against its nearest template
 * position, Accuracy divides the summed score by the cached count of active tokens, and
 * IsValidFingerPrint applies the template's fingerprint zones as a final filter. Both import
 * methods call Invalidate first, which clears the tokens and the cached count.
 */
using System;
using Vallator.Core.Serialization;
using Vallator.Parsers;
using Vallator.ToolKit.PDF;
using ScanToPDF;
using ScanToPDF.Plugin;
using ScanToPDF.Plugin.AutoDocumentRecognition;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace Vallator.Toolkit.NaiveBayesianClassifier
{
    public class BayesianClassification
    {
        /// <summary>
        /// The Template gets a reference back to this instance. Here Invalidate only resets the
        /// cached active-token count, because the token dictionary is still empty.
        /// </summary>
        public BayesianClassification(string classificationPath)
        {
            this.UniquePath = classificationPath;

            this.Template = new Template(this);

            Invalidate();
        }

        /// <summary>
        /// Drops the folder and the extension, so "Invoices\Acme.pdf" gives "Acme".
        /// GetADRMatchFromClassificationId uses this as the match name.
        /// </summary>
        internal string Name
        {
            get
            {
                return Path.GetFileNameWithoutExtension(UniquePath);
            }
        }

        /// <summary>
        /// Also the key under which Classifier stores this classification. Its ".xml" and ".crc"
        /// siblings are the designer file and the compiled file.
        /// </summary>
        internal string UniquePath
        {
            get;
            set;
        }

        internal string Description
        {
            get;
            set;
        }

        internal bool Compiled
        {
            get;
            set;
        }

        internal Template Template
        {
            get;
            set;
        }

        /// <summary>
        /// One entry per distinct token text. A repeated word keeps a single token whose
        /// CoordinatesList collects every position.
        /// </summary>
        internal SortedDictionary<string, BayesianToken> DesignTimeTokens = new SortedDictionary<string, BayesianToken>();
        /// <summary>
        /// Filled from the designer XML and never cleared by Invalidate, so it survives recompiles.
        /// It is reapplied to the tokens after each compiled import and passed to the PDF
        /// extraction in Compile.
        /// </summary>
        private List<string> excludedWords = new List<string>();
        /// <summary>
        /// Minimum accuracy (score per active token) that IsAcceptableAccuracy accepts, compared
        /// with &gt;=.
        /// </summary>
        private double Threshold = 0.33;

        /// <summary>
        /// IsValidTokenText rejects texts of this length or shorter, so a token needs at least
        /// three characters.
        /// </summary>
        public const int MinTokenLength = 2;

        /// <summary>
        /// Kept as the raw inner XML of the "Action" element and written back unchanged by
        /// ExportToXmlElement.
        /// </summary>
        public string ProfileIdTranslationExpression
        {
            get;
            set;
        }

        /// <summary>
        /// The match is built from Name. The translation runs only when the regex extraction
        /// succeeds; otherwise the match is returned untranslated.
        /// </summary>
        internal ADRMatch GetADRMatchFromClassificationId(string profilesExtraction, ExpressionParser profileIdTranslationExpressionParser)
        {
            ADRMatch retval = new ADRMatch(Name);

            if (retval.ExtractUsingRegex(profilesExtraction))
            {
                retval.TranlateUsingExpression(profileIdTranslationExpressionParser);
            }

            return retval;
        }

        /// <summary>
        /// Invalidate runs first so the rebuild starts from an empty dictionary. Tokens with the
        /// same text are merged by appending their positions. SaveToFile runs even when extraction
        /// returns nothing, so an empty compiled file can be written.
        /// </summary>
        public void Compile()
        {
            Invalidate();
            List<BayesianToken> tokenList = Classifier.GetFileTextContentUsingPDFEngine(this, Template.Path, true, excludedWords);

            if (tokenList != null)
            {
                foreach (BayesianToken iterativeToken in tokenList)
                {
                    if (DesignTimeTokens.ContainsKey(iterativeToken.Text))
                    {
                        DesignTimeTokens[iterativeToken.Text].CoordinatesList.AddRange(iterativeToken.CoordinatesList);
                    }
                    else
                    {
                        DesignTimeTokens.Add(iterativeToken.Text, iterativeToken);
                    }
                }
            }

            SaveToFile();
        }

        /// <summary>
        /// A value of -1 means the count is stale. ActiveTokenCount recomputes it on the next read,
        /// and Invalidate and SetTokenManualExclusionFlag reset it.
        /// </summary>
        private int _ActiveTokenCount = -1;

        private void Invalidate()
        {
            _ActiveTokenCount = -1;
            DesignTimeTokens.Clear();
        }

        /// <summary>
        /// Returns true when the caller must compile again. That happens when the designer XML is
        /// missing, when the force flag is set, or when the compiled file is missing, unreadable or
        /// has no root element. Errors while parsing the designer XML are swallowed and do not by
        /// themselves force a recompile.
        /// </summary>
        public bool LoadFromFile(bool forceReloadFromPDFFile)
        {
            bool retval = false;
            // load xml containing description, template and excluded words
            string sourceFilePath = null;
            sourceFilePath = Path.ChangeExtension(UniquePath, ".xml");
            if (!string.IsNullOrEmpty(sourceFilePath) && File.Exists(sourceFilePath))
            {
                XmlDocument doc = new XmlDocument();

                try
                {
                    doc.Load(sourceFilePath);
                    ImportFromXmlElement(doc.DocumentElement);
                }
                catch
                {
                }

                // With the force flag the compiled file is not read at all, so the tokens stay
                // empty until Compile runs.
                if (forceReloadFromPDFFile)
                {
                    retval = true; // force recompile
                }
                else
                {
                    // load compiled template
                    string codedFilePath = Path.ChangeExtension(UniquePath, ".crc");
                    if (!string.IsNullOrEmpty(codedFilePath) && File.Exists(codedFilePath))
                    {
                        doc = new XmlDocument();

                        try
                        {
                            doc.Load(codedFilePath);
                            if (doc.DocumentElement == null)
                            {
                                retval = true; // force recompile
                            }
                            else
                            {
                                ImportFromCompiledElement(doc.DocumentElement);
                            }
                        }
                        catch
                        {
                            // This also catches exceptions thrown inside
                            // ImportFromCompiledElement, such as an "enabled" attribute that
                            // Convert.ToBoolean cannot read, so a corrupt compiled file leads to a
                            // recompile.
                            retval = true; // force recompile
                        }
                    }
                    else
                    {
                        retval = true; // force recompile
                    }
                }
            }
            else
            {
                retval = true; // force recompile
            }

            return retval;
        }

        /// <summary>
        /// Writes the designer file and then the compiled file. Each write swallows its own
        /// exceptions, so a failure is silent and the other file is still written.
        /// </summary>
        public void SaveToFile()
        {
            // save xml containing description, template and excluded words
            string designerFilePath = Path.ChangeExtension(UniquePath, ".xml");

            if (!string.IsNullOrEmpty(designerFilePath))
            {
                XmlDocument doc = new XmlDocument();

                try
                {
                    // The excluded words written here come from the current tokens'
                    // ExcludedManually flags, not from excludedWords.
                    doc.AppendChild(ExportToXmlElement(doc));
                    doc.Save(designerFilePath);
                }
                catch
                {
                }
            }

            // save compiled template
            string compiledFilePath = Path.ChangeExtension(UniquePath, ".crc");

            if (!string.IsNullOrEmpty(designerFilePath))
            {
                XmlDocument doc = new XmlDocument();

                try
                {
                    doc.AppendChild(ExportToCompiledElement(doc));
                    doc.Save(compiledFilePath);
                }
                catch
                {
                }
            }
        }

        private const string STR_Classification = "Classification";
        private const string STR_CompiledTokenList = "Tokens";
        private const string STR_ExcludedWords = "ExcludedTokens";
        private const string STR_Token = "Token";
        private const string STR_Enabled = "enabled";
        private const string STR_Value = "Value";
        private const string STR_CoordinateList = "Positions";
        private const string STR_Coordinates = "Coordinates";
        private const string STR_Desc = "desc";
        private const string STR_ProfileIdTranslationExpression = "Action";

        /// <summary>
        /// A missing desc attribute leaves the previous Description unchanged, and unknown child
        /// elements are ignored. Excluded words are only added, never removed, and duplicates are
        /// skipped.
        /// </summary>
        public void ImportFromXmlElement(XmlElement classificationElement)
        {
            Invalidate();

            if (classificationElement != null)
            {
                XmlAttribute descAttr = classificationElement.Attributes[STR_Desc];

                if (descAttr != null)
                {
                    Description = descAttr.InnerText;
                }

                // Enumerating an XmlElement yields its child nodes; OfType keeps only the
                // elements.
                foreach (XmlElement iterativeElement in classificationElement.OfType<XmlElement>())
                {
                    switch (iterativeElement.Name)
                    {
                        case STR_ProfileIdTranslationExpression:
                            ProfileIdTranslationExpression = iterativeElement.InnerXml;
                            break;
                        case STR_ExcludedWords:
                            foreach (XmlElement node in iterativeElement.ChildNodes.OfType<XmlElement>())
                            {
                                if (node.Name == STR_Token)
                                {
                                    try
                                    {
                                        if (!excludedWords.Contains(node.InnerText))
                                        {
                                            excludedWords.Add(node.InnerText);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            break;
                        // The Template element is handed to the Template object, which reads its
                        // own content.
                        case "Template":
                            Template.ImportFromXmlElement(iterativeElement);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the tokens from the compiled XML. A token without an "enabled" attribute counts
        /// as included. Tokens that repeat a Value merge their positions into one entry.
        /// </summary>
        public void ImportFromCompiledElement(XmlElement classificationElement)
        {
            Invalidate();

            if (classificationElement != null)
            {
                foreach (XmlElement iterativeElement in classificationElement.OfType<XmlElement>())
                {
                    if (iterativeElement.Name == STR_CompiledTokenList)
                    {
                        foreach (XmlElement tokenNode in iterativeElement.ChildNodes.OfType<XmlElement>())
                        {
                            if (tokenNode.Name == STR_Token)
                            {
                                BayesianToken iterativeToken = new BayesianToken(this);

                                XmlAttribute att = tokenNode.Attributes[STR_Enabled];

                                if (att != null)
                                {
                                    // The attribute states whether the token is enabled, so
                                    // "False" sets ExcludedManually to true. Text that
                                    // Convert.ToBoolean cannot parse throws out of this method.
                                    iterativeToken.ExcludedManually = !Convert.ToBoolean(att.InnerText);
                                }

                                foreach (XmlElement node in tokenNode.ChildNodes.OfType<XmlElement>())
                                {
                                    if (node.Name == STR_Value)
                                    {
                                        iterativeToken.Text = node.InnerText;
                                    }
                                    else
                                    {
                                        if (node.Name == STR_CoordinateList)
                                        {
                                            foreach (XmlElement coordsNode in node.ChildNodes.OfType<XmlElement>())
                                            {
                                                if (coordsNode.Name == STR_Coordinates)
                                                {
                                                    string str = coordsNode.InnerText;
                                                    RectangleF coordinates = (RectangleF)SerializationHelper.DeSerializeFromXML(typeof(RectangleF), str);
                                                    iterativeToken.CoordinatesList.Add(coordinates);
                                                }
                                            }
                                        }
                                    }
                                }

                                try
                                {
                                    if (DesignTimeTokens.ContainsKey(iterativeToken.Text))
                                    {
                                        DesignTimeTokens[iterativeToken.Text].CoordinatesList.AddRange(iterativeToken.CoordinatesList);
                                    }
                                    else
                                    {
                                        DesignTimeTokens.Add(iterativeToken.Text, iterativeToken);
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }

            // set ExcludedWords flags in tokens
            foreach (string iterativeExcludedWord in excludedWords)
            {
                // Exclusions apply only after every token is loaded. A word with no matching token
                // is ignored, though it stays in excludedWords.
                SetTokenManualExclusionFlag(iterativeExcludedWord, true);
            }
        }

        /// <summary>
        /// Rejects empty text, text of at most MinTokenLength characters, and whole-string amounts
        /// in US or EU format with an optional currency sign. For example "$12,000.00", "12.000,00"
        /// and "100" are rejected. "12.5" is accepted, because both patterns need exactly two
        /// decimals or three-digit groups after the dot.
        /// </summary>
        public static bool IsValidTokenText(string text)
        {
            bool retval = true;

            // amounts (no matter the currency or number format) are not valid tokens
            const string currencyToken = @"(\$|£|€)?"; // allows empty and one instance of any of the listed currencies symbols
            const string numberToken = @"(\d{1,3}(\,\d{3})*|(\d+))"; // number, can include multiple comma separated groups of 3 digits

            if (string.IsNullOrEmpty(text) || text.Length <= MinTokenLength ||
                Regex.IsMatch(text, "^" + currencyToken + numberToken + @"(\.\d{2})?$") || // US number format, ex. 12,000.00
                Regex.IsMatch(text, "^" + currencyToken + @"(\d{1,3}(\.\d{3})*|(\d+))" + @"(\,\d{2})?$")) // EU number format, ex. 12.000,00
            {
                retval = false;
            }

            return retval;
        }

        /// <summary>
        /// The ExcludedTokens element is written only when tokens exist, and it lists only tokens
        /// flagged ExcludedManually. An excluded word with no token is therefore dropped on save.
        /// </summary>
        public XmlElement ExportToXmlElement(XmlDocument doc)
        {
            XmlElement el = doc.CreateElement(STR_Classification);

            XmlAttribute descAttr = doc.CreateAttribute(STR_Desc);
            descAttr.InnerText = Description;

            el.Attributes.Append(descAttr);

            if (!string.IsNullOrEmpty(ProfileIdTranslationExpression))
            {
                XmlElement profileIdTranslationExpressionElement = doc.CreateElement(STR_ProfileIdTranslationExpression);
                el.AppendChild(profileIdTranslationExpressionElement);
                profileIdTranslationExpressionElement.InnerXml = ProfileIdTranslationExpression;
            }

            el.AppendChild(Template.ExportToXmlElement(doc));

            if (DesignTimeTokens.Count > 0)
            {
                XmlElement excludedWordsNode = doc.CreateElement(STR_ExcludedWords);

                el.AppendChild(excludedWordsNode);

                foreach (BayesianToken iterativeToken in DesignTimeTokens.Values)
                {
                    if (iterativeToken.ExcludedManually)
                    {
                        XmlElement excludedWordNode = doc.CreateElement(STR_Token);
                        excludedWordNode.InnerText = iterativeToken.Text;
                        excludedWordsNode.AppendChild(excludedWordNode);
                    }
                }
            }

            return el;
        }

        /// <summary>
        /// determines if document accuracy score meets threshold
        /// </summary>
        /// <param name="accuracy">score divided by number of tokens in fingerprint (token count)</param>
        internal bool IsAcceptableAccuracy(double accuracy)
        {
            return accuracy >= Threshold;
        }

        /// <summary>
        /// Returns 0 when there are no active tokens, which fails any positive threshold. For
        /// example, a score of 6 over 20 active tokens gives 0.3, which is below the 0.33
        /// threshold.
        /// </summary>
        internal double Accuracy(double score)
        {
            if (ActiveTokenCount > 0)
            {
                return score / ActiveTokenCount;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns -1 when the text is unknown or the template token is excluded by hand. It
        /// returns 0 when neither token has coordinates. Otherwise it returns the smallest squared
        /// distance between centres, ignoring template positions whose centre lies in an exclusion
        /// zone; centres (10,10) and (13,14) give 9+16=25. It stays double.MaxValue when no
        /// position qualifies or when only the incoming token lacks coordinates.
        /// </summary>
        internal double SquareOfDistanceToTokenInOriginal(IToken token)
        {
            double retval = -1; // -1 means token's text does not exist in the classification token list

            if (DesignTimeTokens.ContainsKey(token.Text))
            {
                BayesianToken iterativeBayesianToken = DesignTimeTokens[token.Text];
                if (iterativeBayesianToken != null && !iterativeBayesianToken.ExcludedManually)
                {
                    double lowestDistance = double.MaxValue;

                    if (token.Coordinates.IsEmpty)
                    {
                        if (iterativeBayesianToken.Coordinates.IsEmpty)
                        {
                            lowestDistance = 0;
                        }
                    }
                    else // find lowest distance 
                    {
                        foreach (RectangleF rect in iterativeBayesianToken.CoordinatesList)
                        {
                            PointF point2 = GetCenterPoint(rect);
                            if (!IsInExclusionZones(point2))
                            {
                                PointF point1 = GetCenterPoint(token.Coordinates);
                                double distance = Math.Pow(point1.X - point2.X, 2) + Math.Pow(point1.Y - point2.Y, 2);
                                if (distance < lowestDistance)
                                {
                                    lowestDistance = distance;
                                }
                            }
                        }
                    }

                    retval = lowestDistance;
                }
            }

            return retval;
        }

        /// <summary>
        /// Tests only the centre point against exclusion zones. TokenCountOutsideZones instead
        /// tests whether the whole rectangle intersects a zone, so the two can disagree near zone
        /// edges.
        /// </summary>
        private bool IsInExclusionZones(PointF point2)
        {
            if (Template.Zones != null)
            {
                foreach (var z in Template.Zones)
                {
                    if (z.IsExclusion)
                    {
                        if (z.Coordinates.Contains(point2))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A rectangle at (10,20) with width 4 and height 6 has its centre at (12,23).
        /// </summary>
        public static PointF GetCenterPoint(RectangleF rect)
        {
            return new PointF(rect.Left + (rect.Width / 2), rect.Top + (rect.Height / 2));
        }

        /// <summary>
        /// Tokens with empty text are skipped. The "enabled" attribute is written only for excluded
        /// tokens, as "False", which Convert.ToBoolean reads back during import.
        /// </summary>
        public XmlElement ExportToCompiledElement(XmlDocument doc)
        {
            XmlElement el = doc.CreateElement(STR_Classification);

            XmlElement tokenListNode = doc.CreateElement(STR_CompiledTokenList);

            el.AppendChild(tokenListNode);

            foreach (BayesianToken iterativeToken in DesignTimeTokens.Values)
            {
                if (!string.IsNullOrEmpty(iterativeToken.Text))
                {
                    XmlElement tokenNode = doc.CreateElement(STR_Token);

                    if (iterativeToken.ExcludedManually)
                    {
                        XmlAttribute att = doc.CreateAttribute(STR_Enabled);
                        att.InnerXml = false.ToString();
                        tokenNode.Attributes.Append(att);
                    }

                    XmlElement node = doc.CreateElement(STR_Value);
                    node.InnerText = iterativeToken.Text;
                    tokenNode.AppendChild(node);

                    XmlElement coordsListNode = doc.CreateElement(STR_CoordinateList);
                    tokenNode.AppendChild(coordsListNode);

                    foreach (RectangleF iterativeCoords in iterativeToken.CoordinatesList)
                    {
                        XmlElement coordsNode = doc.CreateElement(STR_Coordinates);
                        coordsNode.InnerText = SerializationHelper.SerializeToXML(iterativeCoords);
                        coordsListNode.AppendChild(coordsNode);
                    }

                    tokenListNode.AppendChild(tokenNode);
                }
            }

            return el;
        }

        /// <summary>
        /// Text with no token is ignored. A change clears the cached active count, because
        /// exclusion affects it.
        /// </summary>
        internal void SetTokenManualExclusionFlag(string tokenText, bool exclusionFlag)
        {
            if (DesignTimeTokens.ContainsKey(tokenText))
            {
                BayesianToken iterativeToken = DesignTimeTokens[tokenText];
                if (iterativeToken != null)
                {
                    iterativeToken.ExcludedManually = exclusionFlag;

                    _ActiveTokenCount = -1;
                }
            }
        }

        /// <summary>
        /// Counts tokens that are not excluded by hand and have at least one position outside
        /// exclusion zones. The result is cached until it is invalidated, so zone changes made
        /// without invalidating are not reflected.
        /// </summary>
        internal int ActiveTokenCount
        {
            get
            {
                if (_ActiveTokenCount == -1)
                {
                    int count = 0;

                    foreach (BayesianToken iterativeToken in DesignTimeTokens.Values)
                    {
                        if (!iterativeToken.ExcludedManually && iterativeToken.ValidTokenOccurenceCount > 0) // do not account for tokens in excluded zones
                        {
                            count++;
                        }
                    }

                    _ActiveTokenCount = count;
                }

                return _ActiveTokenCount;
            }
        }

        /// <summary>
        /// With no zones, or no zones of Fingerprint type, the list is valid. Every Fingerprint
        /// zone must be satisfied, and the check stops at the first zone that fails.
        /// </summary>
        public bool IsValidFingerPrint(IEnumerable<IToken> tokenList)
        {
            bool retval = true; // valid by default
            if (Template.Zones != null && Template.Zones.Count > 0)
            {
                foreach (Zone iterativeZone in Template.Zones)
                {
                    if (iterativeZone.Type == ZoneType.Fingerprint)
                    {
                        retval = TokenListSatisfiesFingerprintZone(tokenList, iterativeZone);

                        // if one fingerprint fails, then the whole classification fails
                        if (!retval)
                        {
                            break;
                        }
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// An empty fingerprint requires the zone to contain no tokens. Otherwise one token inside
        /// the zone whose text appears anywhere in the fingerprint string is enough; with
        /// fingerprint "INVOICE NO", a token "NO" inside the zone passes.
        /// </summary>
        private bool TokenListSatisfiesFingerprintZone(IEnumerable<IToken> tokenList, Zone zone)
        {
            bool retval = false;

            if (string.IsNullOrEmpty(zone.Fingerprint))
            {
                retval = NoTokenIn(tokenList, zone.Coordinates);
            }
            else
            {
                foreach (IToken iterativeToken in tokenList)
                {
                    if (iterativeToken.ContainedIn(zone.Coordinates))
                    {
                        if (zone.Fingerprint.IndexOf(iterativeToken.Text) >= 0)
                        {
                            retval = true;
                            break;
                        }
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Returns true for an empty list. Containment is decided by each token's ContainedIn.
        /// </summary>
        private bool NoTokenIn(IEnumerable<IToken> tokenList, RectangleF rect)
        {
            foreach (IToken iterativeToken in tokenList)
            {
                if (iterativeToken.ContainedIn(rect))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
