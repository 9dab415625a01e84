/*
 * Holds one classification id and narrows it in two optional steps. ExtractUsingRegex pulls a
 * substring out of MatchId into ExtractedMatchId, and TranlateUsingExpression passes
 * ExtractedMatchId to an ExpressionParser to produce TranslatedMatchId. All three properties start
 * equal to the constructor argument, and each step also overwrites the properties after it.
 * Extraction must therefore run before translation for the translation to see the extracted text.
 * A step that fails leaves the properties as they were and returns false, and IsMatch then reports
 * whether a usable id remains.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Vallator.Parsers;

namespace ScanToPDF.Plugin.AutoDocumentRecognition
{
    /// <summary>
    /// This class store the <see cref="MatchId"/>, 
    /// the <see cref="ExtractedMatchId"/> and
    /// the <see cref="TranslatedMatchId"/>.
    /// 
    /// <para>
    /// The <see cref="TranslatedMatchId"/> is a string 
    /// obtained by an translation expression.
    /// </para>
    /// <para>
    /// the <see cref="ExtractedMatchId"/> is part of 
    /// the <see cref="MatchId"/> string 
    /// obtained by a regular expression.
    /// </para>
    /// </summary>
    internal class ADRMatch
    {
        internal string MatchId { get; private set; }
        internal string ExtractedMatchId { get; private set; }
        internal string TranslatedMatchId { get; private set; }

        public ADRMatch(string classificationId)
        {
            MatchId = classificationId;
            ExtractedMatchId = classificationId;
            TranslatedMatchId = classificationId;
        }

        /// <summary>
        /// Returns true when the pattern is empty, so there is nothing to extract, or when it
        /// matches MatchId and its first group captured. An invalid pattern, no match or an
        /// unsuccessful group returns false. Because of ExplicitCapture only named groups capture,
        /// so Groups[1] is the first named group: the pattern ^INV-(?&lt;id&gt;\d+) on "INV-42"
        /// gives ExtractedMatchId "42".
        /// </summary>
        internal bool ExtractUsingRegex(string profilesExtraction)
        {
            bool succeeded = false;

            if (string.IsNullOrEmpty(profilesExtraction))
            {
                succeeded = true;
            }
            else
            {
                Regex profilesExtractionRegexParser = null;
                try
                {
                    profilesExtractionRegexParser = 
                        new Regex(profilesExtraction, 
                            RegexOptions.ExplicitCapture);
                }
                catch { }

                if (profilesExtractionRegexParser != null)
                {
                    Match profilesExtractionMatch = null;
                    try
                    {
                        profilesExtractionMatch =
                            profilesExtractionRegexParser.Match(
                            MatchId);
                    }
                    catch (Exception)
                    {

                    }
                    if (profilesExtractionMatch != null && 
                        profilesExtractionMatch.Success &&
                        profilesExtractionMatch.Groups != null &&
                        profilesExtractionMatch.Groups.Count > 1)
                    {
                        Group g = null;
                        try
                        {
                            g = profilesExtractionMatch.Groups[1];
                        }
                        catch { }

                        if(g != null && g.Success)
                        {
                            ExtractedMatchId = g.Value;
                            // Resets the translation to the new extract, so a translation step
                            // that is skipped later still reports the extracted text.
                            TranslatedMatchId = ExtractedMatchId;
                            succeeded = true;
                        }
                    }
                }
            }

            return succeeded;
        }

        /// <summary>
        /// A null parser means no translation is configured; this counts as success and leaves
        /// TranslatedMatchId untouched. Otherwise the parser's result replaces TranslatedMatchId
        /// only when TryParseExpression succeeds.
        /// </summary>
        internal bool TranlateUsingExpression(
            ExpressionParser profileIdTranslationExpressionParser)
        {
            bool succeeded = false;

            if(profileIdTranslationExpressionParser == null)
            {
                succeeded = true;
            }
            else
            {
                string s = ExtractedMatchId;

                // The same extracted text is exposed to the expression under two names,
                // AutoIdMatch and value.
                ScanToPDFVariable autoIdMatchVariable =
                    new ScanToPDFVariable("AutoIdMatch", s);
                ScanToPDFVariable valueVariable =
                    new ScanToPDFVariable("value", s);

                ScanToPDFVariableCollection variableCollection =
                    new ScanToPDFVariableCollection();
                variableCollection.Add(autoIdMatchVariable.Name, 
                    autoIdMatchVariable);
                variableCollection.Add(valueVariable.Name, valueVariable);

                // Replaces whatever local variables the parser held before, so the expression is
                // evaluated against this match only.
                profileIdTranslationExpressionParser.LocalVarCollectionList =
                    new List<IScanToPDFValueCollection>()
                    { variableCollection };

                string temporaryTranslatedId = null;
                if(profileIdTranslationExpressionParser.TryParseExpression(
                    out temporaryTranslatedId))
                {
                    TranslatedMatchId = temporaryTranslatedId;

                    succeeded = true;
                }
            }

            return succeeded;
        }

        /// <summary>
        /// True for any non-null, non-empty translated id, so an expression that yields an empty
        /// string counts as no match.
        /// </summary>
        internal bool IsMatch()
        {
            return !string.IsNullOrEmpty(TranslatedMatchId);
        }
    }
}
