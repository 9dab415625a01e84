/*
 * Supports previewing zone fields and exposes named values from a barcode token or from regex
 * matches through the shared IScanToPDFValueCollection interface (Count, Read, VariableNameList).
 * SimulationPreviewFldHolder is a ZoneField set up from an existing field that also records that
 * field's preview results. SimulationPreviewHolder is a list of those holders with a variable bag
 * attached. BarcodeTokenVars answers Read from a fixed set of seven names. RegexCaptureVars takes
 * its names from the regex's groups and gathers every capture of the requested group across all
 * matches, dropping excluded values. Both return null for a name they cannot answer, apart from
 * the list case in RegexCaptureVars.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ScanToPDF.UI;
using Vallator;
using Vallator.Win32;
using QWhale.Editor;
using ScanToPDF;

namespace ScanToPDF.Plugin.DataGatherer
{
    /// <summary>
    /// The fields below start as true or empty and keep those values until a preview run sets them.
    /// </summary>
    public class SimulationPreviewFldHolder : ZoneField
    {
        #region Public Fields

        public bool RegexMatch;

        #endregion

        /// <summary>
        /// Sets both condition flags in one call, so the two never come from different evaluations.
        /// </summary>
        internal void SetConditionEvaluationResult(bool conditionEvaluates, bool evaluatedCondition)
        {
            ConditionEvaluates = conditionEvaluates;
            ConditionEvaluatesToTrue = evaluatedCondition;
        }

        #region Public Properties
        public bool ConditionEvaluates = true;
        public bool ConditionEvaluatesToTrue = true;
        public string RawValue = string.Empty;
        public string RegexError = string.Empty;

        #endregion

        #region Constructors, destructors

        /// <summary>
        /// The parameterless base constructor runs first, then ZoneField.Initialize sets up this
        /// holder from fld.
        /// </summary>
        public SimulationPreviewFldHolder( ZoneField fld ):base()
		{
            Initialize(fld);
		}
		#endregion
    }

    public class SimulationPreviewHolder : List<SimulationPreviewFldHolder>
    {
        public ScanToPDF.IScanToPDFVariableCollection VariableBag { get; set; }

        public SimulationPreviewHolder(): base()
        {
            // The bag is created here, so it is never null after construction even if nobody
            // assigns one.
            VariableBag = new ScanToPDF.ScanToPDFVariableCollection();
        }
    }

    public class BarcodeTokenVars : ScanToPDF.IScanToPDFValueCollection
    {
        private const string STR_Coordinates = "coordinates";
        private const string STR_CoordinatesX = "coordinatesX";
        private const string STR_CoordinatesY = "coordinatesY";
        private const string STR_CoordinatesWidth = "coordinatesWidth";
        private const string STR_CoordinatesHeight = "coordinatesHeight";
        private const string STR_Direction = "direction";
        private const string STR_Type = "type";

        private IBarcodeToken barcodeToken = null;

        public BarcodeTokenVars(IBarcodeToken barcodeToken)
        {
            this.barcodeToken = barcodeToken;
        }

        #region IScanToPDFValueCollection implementation

        /// <summary>
        /// Always 7, because it counts the fixed name list below.
        /// </summary>
        public int Count { get { return VariableNameList.Count; } }

        /// <summary>
        /// Names are compared ignoring case, so "CoordinatesX" and "coordinatesx" both match. The
        /// names are distinct, so at most one branch assigns a value, and an unknown name returns
        /// null. Type is returned as its string form; the other values come straight from the
        /// token.
        /// </summary>
        public object Read(string varName)
        {
            object returnValue = null;

            if (string.Compare(varName, STR_Coordinates, true) == 0)
            {
                returnValue = barcodeToken.Coordinates;
            }
            if (string.Compare(varName, STR_CoordinatesX, true) == 0)
            {
                returnValue = barcodeToken.Coordinates.X;
            }
            if (string.Compare(varName, STR_CoordinatesY, true) == 0)
            {
                returnValue = barcodeToken.Coordinates.Y;
            }
            if (string.Compare(varName, STR_CoordinatesWidth, true) == 0)
            {
                returnValue = barcodeToken.Coordinates.Width;
            }
            if (string.Compare(varName, STR_CoordinatesHeight, true) == 0)
            {
                returnValue = barcodeToken.Coordinates.Height;
            }
            if (string.Compare(varName, STR_Direction, true) == 0)
            {
                returnValue = barcodeToken.Direction;
            }
            if (string.Compare(varName, STR_Type, true) == 0)
            {
                returnValue = barcodeToken.Type.ToString();
            }
            return returnValue;
        }
        #endregion


        /// <summary>
        /// A new list is built on every get, so a caller that changes the returned list does not
        /// affect later reads.
        /// </summary>
        public List<string> VariableNameList
        {
            get
            {
                return new List<string>()
            {
                STR_Coordinates
               , STR_CoordinatesX
               , STR_CoordinatesY
               , STR_CoordinatesWidth
               , STR_CoordinatesHeight
               , STR_Direction
               , STR_Type
            };
            }
        }
    }

    /// <summary>
    /// RegexCaptureVars exposes named regex groups as variables. An exclusion list can drop
    /// captured values, and the result is either the first value that is kept or all kept values
    /// joined with ListDelimitor.
    /// </summary>
    public class RegexCaptureVars : ScanToPDF.IScanToPDFValueCollection
    {
        private PlugInMain PlugInMain;
        private Regex Regex;
        private MatchCollection RegexMatches;
        private List<string> ExclusionList;
        private bool ReturnList;
        private string ListDelimitor = string.Empty; 

        public List<string> VariableNameList { get; private set; }

        public RegexCaptureVars(PlugInMain plugInMain, Regex regex, MatchCollection matches, List<string> exclusionList, bool returnList, string listDelimitor)
        {
            PlugInMain = plugInMain;
            Regex = regex;
            RegexMatches = matches;
            ExclusionList = exclusionList;
            ReturnList = returnList;
            ListDelimitor = listDelimitor;
            // The names are worked out once, so they reflect the regex and matches passed to this
            // constructor.
            VariableNameList = GetVarNames();
        }

        #region IScanToPDFValueCollection implementation

        public int Count
        {
            get
            {
                // Only the first match is counted. For (?<d>\d)+ on "123", group d has 3 captures,
                // so Count is 3.
                if (RegexMatches == null || RegexMatches.Count <= 0 || VariableNameList.Count == 0)
                    return 0;

                int count = 0;
                foreach (var name in VariableNameList)
                {
                    var grp = RegexMatches[0].Groups[name];
                    count += grp.Captures.Count;
                }
                return count;
            }
        }

        /// <summary>
        /// Every match is scanned for the named group, and each capture that is not excluded is
        /// kept. For example, (?&lt;code&gt;\d+) on "12 x 34" yields "12" and "34". With ReturnList
        /// and delimiter "," the result is "12,34", otherwise "12". If "12" is on the exclusion
        /// list, the result is "34".
        /// </summary>
        public object Read(string varName)
        {
            // With no matches the result is null, even when a list was requested.
            if (RegexMatches == null || RegexMatches.Count <= 0)
                return null;

            if (PlugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
            {
                PlugInMain.ScanToPDFInstance.WriteLine(PlugInMain.InternalName, string.Format("Reading {0}", varName));
            }

            object returnValue = null;
            var values = new List<string>();
            foreach (Match m in RegexMatches)
            {
                Group grp = m.Groups[varName];
                if (grp != null && grp.Success)
                {
                    if (grp.Captures == null)
                    {
                        if (AddValue(grp.Value))
                        {
                            values.Add(grp.Value);
                        }
                        else
                        {
                            if (PlugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                            {
                                PlugInMain.ScanToPDFInstance.WriteLine(PlugInMain.InternalName, string.Format("Excluding {0}", grp.Value));
                            }
                        }
                    }
                    else
                    {
                        foreach (Capture cpt in grp.Captures)
                        {
                            if (AddValue(cpt.Value))
                            {
                                values.Add(cpt.Value);
                            }
                            else
                            {
                                if (PlugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                                {
                                    PlugInMain.ScanToPDFInstance.WriteLine(PlugInMain.InternalName, string.Format("Excluding {0}", cpt.Value));
                                }
                            }
                        }
                    }
                }
            }

            // An unknown group name or a fully excluded group leaves values empty, so the list
            // mode returns an empty string rather than null.
            if (ReturnList)
            {
                returnValue = string.Join(ListDelimitor, values.ToArray());
            }
            else if (values.Count > 0)
            {
                returnValue = values[0];
            }
            return returnValue;
        }

        #endregion

        /// <summary>
        /// A null or empty exclusion list keeps every value. Otherwise the test is an exact,
        /// case-sensitive string match.
        /// </summary>
        private bool AddValue(string val)
        {
            return (ExclusionList == null || ExclusionList.Count <= 0 || ExclusionList.Contains(val) == false);
        }

        private List<string> GetVarNames()
        {
            List<string> varNameList = new List<string>();
            if (Regex != null && RegexMatches != null)
            {
                string[] names = Regex.GetGroupNames();
                if (names != null)
                {
                    foreach (string name in names)
                    {
                        // Group "0" is the whole match and is skipped. Unnamed capture groups
                        // still appear under their numbers, such as "1".
                        if (name != "0")
                            varNameList.Add(name);
                    }
                }
            }
            return varNameList;
        }

    }
}
