using System.Collections.Generic;
using ScanToPDF;
using ScanToPDF.Plugin;
using ScanToPDF.Plugin.OCRRecognition.Gibberish;
using System.Xml.Serialization;

namespace ScanToPDF.Plugin.OCRRecognition.Gibberish
{
    #region Analysis

    internal class GibberishAnalysis
    {
        private int TotalWords = 0;

        // is this page considered to be gibberish?
        private bool _IsGiberrish = false;
        internal bool IsGiberrish
        {
            get
            {
                return (TotalWords == 0 || _IsGiberrish);
            }
        }

        internal GibberishAnalysis(PlugInMain pluginMain, List<IOCRToken> tokenList)
        {
            _IsGiberrish = false;

            if (tokenList != null)
            {
                TotalWords = tokenList.Count;
            }

            if(pluginMain.GibberishTestBluePrint != null && pluginMain.GibberishTestBluePrint.Count > 0)
            {
                // there are some tests to run
                if(TotalWords > 0)
                {
                    // there are some tokens to test against
                    foreach(GibberishTest gibbTest in pluginMain.GibberishTestBluePrint)
                    {
                        // initialise
                        gibbTest.Initialise(TotalWords);
                        foreach (IOCRToken token in tokenList)
                        {
                            // instruct the test to test against the next token in token list
                            bool exitTokenLoop = gibbTest.TestAgainstToken(token);
                            // if the test has met completion criteria then exit loop after recording result
                            if (exitTokenLoop) break;
                        }
                        if(gibbTest.IsPositive)
                        {
                            // result of postive test is used to determine if page is gibberish
                            _IsGiberrish = gibbTest.PositiveTestMeansGibberish;
                            // further testing is unnecessary
                            return;
                        }
                    }
                }
            }
            return;
        }
    }

    #endregion
}
