/*
 * Holds a dictionary of classifications keyed by path, filled at construction from RootFolder,
 * which must be set first. Every subfolder may become an assignment classification and every PDF
 * below the root becomes a Bayesian classification; an optional regex on the path relative to the
 * root filters both. To classify, GetTopographicClassificationScore sums a per-token score for
 * each classification, GetBestMatch picks the best accuracy if it beats the worst and meets that
 * classification's threshold, and the fingerprint zones can still reject the result. Static
 * helpers extract and merge template tokens from a PDF and count positions outside exclusion
 * zones.
 */
using System;
using ScanToPDF;
using ScanToPDF.Plugin;
using Vallator.ToolKit.PDF;
using ScanToPDF.Plugin.AutoDocumentRecognition;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Vallator.Toolkit.NaiveBayesianClassifier
{
    internal class Classifier : Dictionary<string, BayesianClassification>
    {
        public const string XmlExtension = ".xml";
        public const string FolderXmlExtension = ".folder.xml";
        public const string CompiledExtension = ".crc";

        /// <summary>
        /// Marks a score that was never computed; GetBestMatch skips such entries.
        /// </summary>
        const double unassigned = double.NegativeInfinity;
        const double invalid = -77777; // special number to determine that token word does not exist

        public static string RootFolder
        {
            get;
            set;
        }

        /// <summary>
        /// Cuts off the root's length without checking that the path starts with it. With root
        /// "D:\Profiles", "D:\Profiles\Invoices" gives "\Invoices". A path no longer than the root
        /// gives an empty string.
        /// </summary>
        public static string GetPathRelativeToRoot(string fullPath)
        {
            if (string.IsNullOrEmpty(fullPath) || fullPath.Length <= RootFolder.Length)
            {
                return string.Empty;
            }
            else
            {
                return fullPath.Substring(RootFolder.Length);
            }
        }

        private PlugInMain plugInMain;
        private Regex profilesRegexFilter;
        public Classifier(PlugInMain plugInMain, string profilesFilter) : this(plugInMain, profilesFilter, false)
        {
        }

        List<AssignmentClassification> assigmentClassificationList = new List<AssignmentClassification>();

        /// <summary>
        /// An invalid filter pattern is swallowed and leaves the filter null, which means every
        /// path is accepted.
        /// </summary>
        public Classifier(PlugInMain plugInMain, string profilesFilter, bool forceReloadFromPDFFile)
        {
            this.plugInMain = plugInMain;


            profilesRegexFilter = null;

            if (!string.IsNullOrEmpty(profilesFilter))
            {
                try
                {
                    profilesRegexFilter = new Regex(profilesFilter);
                }
                catch
                {
                }
            }

            // A root folder that does not exist leaves the classifier empty. Folders are scanned
            // before PDFs, both recursively.
            DirectoryInfo di = new DirectoryInfo(RootFolder);

            if (di.Exists)
            {
                foreach (var iterativeDI in di.GetDirectories("*", SearchOption.AllDirectories))
                {
                    AddAssignmentClassificationFromPath(iterativeDI.FullName);
                }

                foreach (var iterativeFileInfo in di.GetFiles("*.pdf", SearchOption.AllDirectories))
                {
                    AddClassificationFromPath(iterativeFileInfo.FullName, forceReloadFromPDFFile);
                }
            }
        }

        /// <summary>
        /// Loads the folder only when it passes the filter, and keeps it only when LoadFromFile and
        /// IsValid both succeed.
        /// </summary>
        public bool AddAssignmentClassificationFromPath(string path)
        {
            bool retval = true;

            if (profilesRegexFilter != null)
            {
                string relativePath = GetPathRelativeToRoot(path);

                retval = profilesRegexFilter.IsMatch(relativePath);
            }

            if (retval)
            {
                AssignmentClassification t = new AssignmentClassification(path);

                if (t.LoadFromFile() && t.IsValid())
                {
                    assigmentClassificationList.Add(t);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns whether the path passed the filter, not whether it was added. A path that is
        /// already known is reloaded in place. A path that fails the filter is still loaded, and
        /// compiled if needed, but is not added.
        /// </summary>
        public bool AddClassificationFromPath(string path, bool forceReloadFromPDFFile)
        {
            bool retval = false;

            bool match = true;

            if (profilesRegexFilter != null)
            {
                string relativePath = GetPathRelativeToRoot(path);

                match = profilesRegexFilter.IsMatch(relativePath);
            }

            BayesianClassification t = null;

            if (match)
            {
                string key = path;
                if (ContainsKey(key))
                {
                    t = this[key];
                }
                else
                {
                    t = new BayesianClassification(path);
                    retval = true;
                }
            }
            else
            {
                t = new BayesianClassification(path);
            }

            if (t.LoadFromFile(forceReloadFromPDFFile))
            {
                t.Compile();
            }

            if (retval)
            {
                Add(t.UniquePath, t);
            }

            return match;
        }

        /// <summary>
        /// Returns the first assignment classification in load order that matches, or null.
        /// </summary>
        public AssignmentClassification GetSpecialMatch(string path)
        {
            foreach (var t in assigmentClassificationList)
            {
                if (t.Matches(path))
                {
                    return t;
                }
            }

            return null;
        }

        /// <summary>
        /// The outer loop runs over the classifications, so classification order takes precedence
        /// over the order of the paths.
        /// </summary>
        public AssignmentClassification GetSpecialMatch(List<string> pathList)
        {
            foreach (var t in assigmentClassificationList)
            {
                foreach (var p in pathList)
                {
                    if (t.Matches(p))
                    {
                        return t;
                    }
                }
            }

            return null;
        }

        public BayesianClassification GetMatch(List<BayesianToken> tokenList, out double score)
        {
            Dictionary<string, double> scoreList;
            return GetMatch(tokenList, out score, out scoreList);
        }

        /// <summary>
        /// score receives the best accuracy found by GetBestMatch, even when the result is then
        /// rejected by the threshold or the fingerprint check.
        /// </summary>
        public BayesianClassification GetMatch(List<BayesianToken> tokenList, out double score, out Dictionary<string, double> scoreList)
        {
            score = 0;
            BayesianClassification retval = null;

            scoreList = GetTopographicClassificationScore(tokenList);

            if (scoreList != null)
            {
                retval = GetBestMatch(scoreList, out score);

                if (retval != null)
                {
                    if (!retval.IsValidFingerPrint(tokenList))
                    {
                        retval = null;
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Page number 1 means the first non-excluded page, and other values from 0 up go to
        /// GetNonExcludedPage. A value of -1 or lower collects tokens from every page. The best
        /// score is computed but not returned.
        /// </summary>
        internal BayesianClassification GetMatch(ScanToPDFDocument doc, int performADROnPageNo)
        {
            BayesianClassification retval = null;

            List<IToken> ocrTokenList = new List<IToken>();

            if (performADROnPageNo > -1)
            {
                var page = performADROnPageNo == 1 ? doc.GetFirstNonExcludedPage() : doc.GetNonExcludedPage(performADROnPageNo);
                if (page != null && page.HasTokens)
                {
                    ocrTokenList.AddRange(page.OCRTokenList);
                }
            }
            else
            {

                foreach (var page in doc)
                {
                    if (page != null && page.HasTokens)
                    {
                        ocrTokenList.AddRange(page.OCRTokenList);
                    }
                }
            }

            Dictionary<string, double> scoreList = GetTopographicClassificationScore(ocrTokenList);

            double bestScore;

            if (scoreList != null)
            {
                retval = GetBestMatch(scoreList, out bestScore);

                if (retval != null)
                {
                    if (!retval.IsValidFingerPrint(ocrTokenList))
                    {
                        retval = null;
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Keeps tokens whose text passes IsValidTokenText, using the same rule as template
        /// extraction.
        /// </summary>
        private List<IOCRToken> SelectValidTokens(List<IOCRToken> ocrTokenList)
        {
            List<IOCRToken> retval = new List<IOCRToken>();

            foreach (var token in ocrTokenList)
            {
                if (!string.IsNullOrEmpty(token.Text) && BayesianClassification.IsValidTokenText(token.Text))
                {
                    retval.Add(token);
                }
            }

            return retval;
        }

        private Dictionary<string, double> InitialiseScoreList()
        {
            Dictionary<string, double> retval = new Dictionary<string, double>();

            foreach (var t in this)
            {
                retval.Add(t.Value.UniquePath, unassigned);
            }

            return retval;
        }

        public BayesianClassification GetClassification(string classificationPath)
        {
            BayesianClassification retval = null;

            TryGetValue(classificationPath, out retval);

            return retval;
        }

        /// <summary>
        /// Each incoming token adds 1 at distance 0 and 1/(1+10d) for a positive squared distance
        /// d: d=0.1 adds 0.5 and d=1 adds about 0.091. Unknown tokens (-1) add nothing, and
        /// double.MaxValue times 10 overflows to infinity, so it adds 0. Repeated incoming words
        /// each add, so accuracy can exceed 1.
        /// </summary>
        public Dictionary<string, double> GetTopographicClassificationScore(IEnumerable<IToken> tokenList)
        {
            Dictionary<string, double> retval = InitialiseScoreList();

            foreach (var t in this)
            {
                BayesianClassification classification = t.Value;

                double score = 0;

                foreach (var token in tokenList)
                {
                    double  distance = classification.SquareOfDistanceToTokenInOriginal(token);
                    if (distance > 0)
                    {
                        score += 1 / (1 + (distance * 10)); // score inversely proportional with distance
                    }
                    else
                    {
                        if (distance == 0)
                        {
                            score += 1; // token is exactly where it was in the original
                        }
                    }
                }

                retval[t.Key] = classification.Accuracy(score);
            }

            return retval;
        }

        /// <summary>
        /// The best score must be strictly greater than the worst, so when all scores tie there is
        /// no match unless exactly one classification was scored. For example, with 0.5 and 0.2 the
        /// 0.5 classification is returned if 0.5 meets its threshold.
        /// </summary>
        private BayesianClassification GetBestMatch(Dictionary<string, double> scores, out double bestScore)
        {
            bestScore = 0;
            BayesianClassification retval = null;

            if (scores != null)
            {
                KeyValuePair<string, double> best = new KeyValuePair<string, double>(string.Empty, unassigned);
                KeyValuePair<string, double> worst = new KeyValuePair<string, double>(string.Empty, double.PositiveInfinity);

                int matchCount = 0;

                foreach (KeyValuePair<string, double> p in scores)
                {
                    if (p.Value != unassigned)
                    {
                        if (p.Value > best.Value)
                        {
                            best = p;
                        }

                        if (p.Value < worst.Value)
                        {
                            worst = p;
                        }

                        matchCount++;
                    }
                }

                String key = best.Key;

                // NB: if a match's score is not greater than the worse match's score, then that means NO match is valid, unless (and this is an exception) that is the only match. (matchCount == 1) 
                if ((!string.IsNullOrEmpty(key) && best.Value > worst.Value) || matchCount == 1)
                {
                    bestScore = scores[key];
                    retval = GetClassification(key);

                    if (retval.IsAcceptableAccuracy(bestScore))
                    {
                        return retval;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A path without a ".pdf" extension, compared case-insensitively, gives an empty list.
        /// Tokens with the same text are merged into the first one. Later positions are appended
        /// even when empty, while the constructor skips an empty first position. Words in
        /// excludedWords are flagged rather than removed.
        /// </summary>
        public static List<BayesianToken> GetFileTextContentUsingPDFEngine(BayesianClassification parentClassification, String pdfFilePath, bool onlyFirstPage, List<string> excludedWords)
        {
            string extension = Path.GetExtension(pdfFilePath);

            List<BayesianToken> textTokenList = new List<BayesianToken>();

            if (string.Compare(extension, ".pdf", true) == 0)
            {
                IEnumerable<TextToken> list = PDFEngine.ExtractTextTokensFromPDFFile(pdfFilePath, true);

                foreach (TextToken iterativeTextToken in list)
                {
                    if (!string.IsNullOrEmpty(iterativeTextToken.Text) && BayesianClassification.IsValidTokenText(iterativeTextToken.Text))
                    {
                        bool addToList = false;

                        BayesianToken existingToken = textTokenList.Find(r => r.Text == iterativeTextToken.Text);
                        if (existingToken == null)
                        {
                            addToList = true;
                            existingToken = new BayesianToken(parentClassification, iterativeTextToken);
                        }
                        else
                        {
                            existingToken.CoordinatesList.Add(iterativeTextToken.Coordinates);
                        }

                        if (excludedWords != null && excludedWords.Contains(existingToken.Text))
                        {
                            existingToken.ExcludedManually = true;
                        }

                        if (addToList)
                        {
                            textTokenList.Add(existingToken);
                        }
                    }
                }
            }

            return textTokenList;
        }

        /// <summary>
        /// Without zones every position counts. An empty rectangle never intersects a zone, so it
        /// is always counted; with three positions and one of them intersecting an exclusion zone,
        /// the result is 2.
        /// </summary>
        public static int TokenCountOutsideZones(List<Zone> list, BayesianToken token)
        {
            if (list == null || list.Count <= 0)
            {
                return token.CoordinatesList.Count;
            }
            else
            {
                int retval = 0;

                if (token.CoordinatesList.Count > 0)
                {
                    foreach (var rect in token.CoordinatesList)
                    {
                        bool acceptableZone = true;

                        foreach (var iterativeZone in list)
                        {
                            if (iterativeZone.IsExclusion)
                            {
                                if (!rect.IsEmpty && rect.IntersectsWith(iterativeZone.Coordinates))
                                {
                                    acceptableZone = false;
                                    break;
                                }
                            }
                        }

                        if (acceptableZone)
                        {
                            retval++;
                        }
                    }
                }

                return retval;
            }
        }
    }
}
