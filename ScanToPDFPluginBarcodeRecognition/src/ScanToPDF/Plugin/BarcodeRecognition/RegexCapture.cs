/*
 * Compiles a capture pattern into a regex and exposes the names of its named groups. Setting
 * CaptureScript rebuilds both Regex and VariableNameList, and an empty or invalid pattern leaves
 * Regex null and the list empty. The copy constructor shares the source's Regex and list rather
 * than compiling again.
 */
using ScanToPDF.Core;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ScanToPDF.Plugin.BarcodeRecognition
{
    public class RegexCapture
    {
        private string _CaptureScript;
        internal string CaptureScript {
            get { return _CaptureScript; }
            set {
                _CaptureScript = value;
                if (!string.IsNullOrEmpty(_CaptureScript)) {
                    // ExplicitCapture makes unnamed parentheses non-capturing, so only named
                    // groups and group 0 get names.
                    RegexOptions options = RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.ExplicitCapture | RegexOptions.IgnorePatternWhitespace;
                    try {
                        Regex = new Regex(CaptureScript, options);
                    } catch (System.Exception ex) {
                        if (ScanToPDFCore.StaticTraceSwitch.TraceError) {
                            ScanToPDFCore.StaticWriteLine(string.Format("(Barcode) Build regex exception {0}", ex.Message));
                        }
                        Regex = null;
                    }
                } else {
                    Regex = null;
                }
                // Runs after Regex is settled, so the names always match the current pattern.
                VariableNameList = GetVarNames();
            }
        }
        internal Regex Regex { get; private set; }
        internal bool HasRegex { get { return Regex != null; } }
        public List<string> VariableNameList { get; private set; }

        internal RegexCapture(RegexCapture regexCapture) {
            // Sets the backing field directly, skipping the setter's recompile.
            _CaptureScript = regexCapture.CaptureScript;
            Regex = regexCapture.Regex;
            VariableNameList = regexCapture.VariableNameList;
        }

        internal RegexCapture(string regexScript)
        {
            CaptureScript = regexScript;
        }

        private List<string> GetVarNames() {
            var rlt = new List<string>();
            if (Regex != null) {
                var strs = Regex.GetGroupNames();
                if (strs != null) {
                    foreach (var item in strs) {
                        // Group 0 is the whole match, not a variable; pattern (?<id>\d+) gives
                        // "0","id", kept as just "id".
                        if (item != "0") {
                            rlt.Add(item);
                        }
                    }
                }
            }
            return rlt;
        }
    }
}
