/*
 * Holds one configurable check that GibberishAnalysis runs over a page's OCR tokens. The
 * constructor picks the mode: the fraction of tokens that match a regex compared with a threshold,
 * any token found or not found in a word list, or any token matching or not matching a pattern.
 * The caller calls Initialise with the token count, feeds tokens to TestAgainstToken until it
 * returns true, then reads IsPositive. Initialise resets all per-run state, so one instance can be
 * reused across pages.
 */
using ScanToPDF.Plugin.OCRRecognition.Gibberish;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ScanToPDF.Plugin.OCRRecognition.Gibberish
{
    internal class GibberishTest
    {
        /// <summary>
        /// When IsPositive is true, GibberishAnalysis copies this value straight into the page
        /// result and runs no further tests, so a false here marks the page as not gibberish.
        /// </summary>
        public bool PositiveTestMeansGibberish { get; private set; }

        private TestMethod testMethod;
        /// <summary>
        /// Stays null if the pattern failed to compile, and in list mode. Regex-based modes then
        /// never count a match.
        /// </summary>
        private Regex regularExpression;
        /// <summary>
        /// Read only in proportion mode. The other constructors leave the default in place.
        /// </summary>
        private ComparisonPredicate comparison = ComparisonPredicate.GTE;

        // count of all tokens to be tested
        private int totalTokenCount = 0;
        // count of token matches with the regex
        private int matchedTokenCount = 0;

        // set when a token is found in the list or matches the pattern
        private bool tokenMatch = false;
        private List<string> tokenListToTestAgainst;

        // proportion of matches to total matched to atisfy comparison to be met
        private float proportion = 1f;

        /// <summary>
        /// Proportion mode: for example, with 3 of 10 tokens matching, the proportion is 0.3, and
        /// with GTE and a threshold of 0.25 the test is positive.
        /// </summary>
        public GibberishTest(bool testMeansGibberish, string regexPattern, ComparisonPredicate comparison, float proportion)
        {
            PositiveTestMeansGibberish = testMeansGibberish;

            testMethod = TestMethod.Regex;
            this.comparison = comparison;
            this.proportion = proportion;
            regularExpression = null;
            // Regex throws on a null or invalid pattern. Swallowing that leaves regularExpression
            // null, so matchedTokenCount stays 0 and the proportion is 0 whenever there are
            // tokens.
            try
            {
                regularExpression = new Regex(regexPattern);
            }
            catch
            {
                //invalid regex
            }
        }

        /// <summary>
        /// List-membership mode. List.Contains compares whole strings exactly and is
        /// case-sensitive, so "The" does not match "the".
        /// </summary>
        public GibberishTest(bool testMeansGibberish, List<string> tokenListToTestAgainst, bool toBeFound)
        {
            PositiveTestMeansGibberish = testMeansGibberish;

            tokenMatch = false;
            if (toBeFound)
            {
                testMethod = TestMethod.DoesInclude;
            }
            else
            {
                testMethod = TestMethod.DoesNotInclude;
            }
            this.tokenListToTestAgainst = tokenListToTestAgainst;
        }

        public GibberishTest(bool testMeansGibberish, string regexPattern, bool toBeFound)
        {
            PositiveTestMeansGibberish = testMeansGibberish;
            if (toBeFound)
            {
                testMethod = TestMethod.DoesMatchPattern;
            }
            else
            {
                testMethod = TestMethod.DoesNotMatchPattern;
            }
            regularExpression = null;
            try
            {
                regularExpression = new Regex(regexPattern);
            }
            catch
            {
                //invalid regex
            }
        }

        /// <summary>
        /// Computed on each read from the state the token loop left behind, so it is only
        /// meaningful after Initialise and a token pass. In the "does not" modes, a pass with no
        /// hit, including a pass over no tokens, reads as positive.
        /// </summary>
        public bool IsPositive
        {
            get
            {
                bool result = false;
                switch (testMethod)
                {
                    case TestMethod.Regex:
                        result = RegexProportionTest();
                        break;
                    case TestMethod.DoesInclude:
                    case TestMethod.DoesMatchPattern:
                        result = tokenMatch;
                        break;
                    case TestMethod.DoesNotInclude:
                    case TestMethod.DoesNotMatchPattern:
                        result = !tokenMatch;
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// Must run before each pass. Without it, match counts and hits from the previous page
        /// would carry over into the next result.
        /// </summary>
        internal void Initialise(int totalTokenCount)
        {
            this.totalTokenCount = totalTokenCount;
            matchedTokenCount = 0;
            tokenMatch = false;
        }

        // returns true if the test resolves
        internal bool TestAgainstToken(IOCRToken token)
        {
            // Tokens with empty text are skipped but still counted in totalTokenCount, which
            // lowers the proportion. For example, 4 matches among 8 tokens, 2 of them empty, gives
            // 0.5 rather than 4/6.
            if (!string.IsNullOrEmpty(token.Text))
            {
                switch (testMethod)
                {
                    // Never returns true, because every token must be counted before the
                    // proportion can be known.
                    case TestMethod.Regex:
                        // count the regex matching tokens
                        if (regularExpression != null)
                        {
                            if (regularExpression.IsMatch(token.Text))
                            {
                                matchedTokenCount++;
                            }
                        }
                        break;
                    case TestMethod.DoesInclude:
                    case TestMethod.DoesNotInclude:
                        // The first hit settles both the include and the exclude modes, so the
                        // rest of the tokens are not examined.
                        if (tokenListToTestAgainst.Contains(token.Text))
                        {
                            tokenMatch = true;
                            return true; // exit the loop
                        }
                        break;
                    case TestMethod.DoesMatchPattern:
                    case TestMethod.DoesNotMatchPattern:
                        if (regularExpression != null)
                        {
                            if (regularExpression.IsMatch(token.Text))
                            {
                                tokenMatch = true;
                                return true; // exit the loop
                            }
                        }
                        break;
                }
            }
            // no match
            return false;
        }

        // tests the proportion of positive matches of tokan to regex expression
        // against an expectecd proportion (and comnparison to test matched with expected)
        private bool RegexProportionTest()
        {
            // EQ and UNEQ use exact float equality, so for example 1/3 computes to 0.33333334f,
            // which is not equal to a threshold of 0.333.
            bool result = false;
            switch (comparison)
            {
                case ComparisonPredicate.GTE:
                    result = (gibberishProportion >= proportion);
                    break;
                case ComparisonPredicate.GT:
                    result = (gibberishProportion > proportion);
                    break;
                case ComparisonPredicate.LTE:
                    result = (gibberishProportion <= proportion);
                    break;
                case ComparisonPredicate.LT:
                    result = (gibberishProportion < proportion);
                    break;
                case ComparisonPredicate.EQ:
                    result = (gibberishProportion == proportion);
                    break;
                case ComparisonPredicate.UNEQ:
                    result = (gibberishProportion != proportion);
                    break;
            }
            return result;
        }

        /// <summary>
        /// With zero tokens this returns 1, so an empty page satisfies GTE 1 instead of dividing by
        /// zero.
        /// </summary>
        private float gibberishProportion
        {
            get
            {
                // safeguard agains divide by zero
                if (totalTokenCount > 0)
                {
                    return (float)matchedTokenCount / (float)totalTokenCount;
                }
                else
                {
                    return 1f;
                }
            }
        }
    }
}
