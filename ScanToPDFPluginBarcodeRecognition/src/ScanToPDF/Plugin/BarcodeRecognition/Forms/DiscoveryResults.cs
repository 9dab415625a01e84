/*
 * Shows the outcome of one barcode discovery run and lets the user adopt its settings. SetResult
 * must be called first: it stores the plug-in and result set that the apply handler later reads.
 * It then fills the time label, the settings text, a read-only list with the detected barcode
 * types ticked, and a tree of the barcodes found. The apply button asks for confirmation and hands
 * the stored result set back to the plug-in.
 */
using ScanToPDF.UI;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.BarcodeRecognition.Forms
{
    /// <summary>
    /// Summary description for DiscoveryResults.
    /// </summary>
    public partial class DiscoveryResults : UserControl
    {

        PlugInMain plugInMain
        {
            get;
            set;
        }

        BCResultSet BCResultSet
        {
            get;
            set;
        }



        /// <summary>
        /// Initializes a new instance of the <see cref="DiscoveryResults"/> class.
        /// </summary>
        public DiscoveryResults()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
        }


        internal void SetResult(PlugInMain plugInMain, BCResultSet bcResultSet)
        {
            this.plugInMain = plugInMain;
            this.BCResultSet = bcResultSet;

            LoadLanguageDependentResources(plugInMain.ScanToPDFInstance.Localiser);

            // display summmary
            processTimeLabel.Text = plugInMain.ScanToPDFInstance.FormatTimeSpan(bcResultSet.ProcessTimespan, null);
            xmlSettingsTextBox.Text = bcResultSet.XMLSettings;
            // The settings box is hidden when the run produced no settings text, so an empty or
            // whitespace-only string leaves nothing visible.
            xmlSettingsTextBox.Visible = !string.IsNullOrWhiteSpace(bcResultSet.XMLSettings);

            System.Collections.Generic.IDictionary<BarcodeType, string> pairs = new System.Collections.Generic.Dictionary<BarcodeType, string>();

            // Maps each DTK barcode type except None to its localised name; if a lookup or a
            // duplicate key throws, the loop stops and the list shows only the types added so far.
            try
            {

                foreach (BarcodeType bct in plugInMain.GetListOfPossibleBarcodeType(false, BarcodeEngineType.DTK ))
                {
                    if (bct != BarcodeType.None)
                    {
                        string s = plugInMain.ScanToPDFInstance.Localiser.ResourceString("BarcodeRecognition.BC." + bct.ToString() );
                        pairs.Add(bct, s);
                    }
                }
            }
            catch
            {

            }


            try
            {
                

                // load the listcontrol
                WinformsHelper.LoadListControl(barcodeTypeComboBox, pairs, null, false);
                barcodeTypeComboBox.DisplayMember = "Value";
                barcodeTypeComboBox.ValueMember = "Key";
            }catch { }
            // Ticks the types recorded in the result set, matched against the type list of the
            // plug-in's current engine supplier rather than the DTK list used to fill the control.
            PlugInMain.SetComboBox(plugInMain.GetListOfPossibleBarcodeType(false, plugInMain.BarcodeEngineSupplier), barcodeTypeComboBox, bcResultSet.BarcodeTypes);

            barcodeTypeComboBox.ReadOnly = true;






            resultTreeView.Nodes.Clear();


            // The root node always appears and shows SuccessCount, even when the token list is
            // null and no child nodes follow.
            string s1 = string.Format("{0} barcode found", bcResultSet.SuccessCount);
            TreeNode tn1 = resultTreeView.Nodes.Add(s1 );

            System.Collections.Generic.List<BarcodeToken> barcodeTokenList = bcResultSet.BarcodeTokenList;
            if (barcodeTokenList != null)
            {
                foreach (IBarcodeToken barcodeToken in barcodeTokenList)
                {
                    // Each child reads as the type, a colon, then the decoded text.
                    string s2 = string.Format("{1}: {0}", barcodeToken.Text, barcodeToken.Type);
                    tn1.Nodes.Add(s2 );
                }
            }
            resultTreeView.ExpandAll();
        }





        public void LoadLanguageDependentResources(Vallator.Core.Localisation.ILocaliser localiser)
        {

            if (localiser != null)
            {

                // forms

                cmdApplySettings.Text = localiser.ResourceString("BarcodeRecognition.Discovery.CmdApply");

            }
        }

        private void cmdApplySettings_Click(object sender, System.EventArgs e)
        {
            string question = plugInMain.ScanToPDFInstance.Localiser.ResourceString("BarcodeRecognition.Discovery.ApplySettingsQuestion");
            // Settings are applied only when the question box returns a value above zero; any
            // other answer leaves the plug-in unchanged.
            if (plugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBoxQuestion(MessageBoxType.ApplicationModal, question, plugInMain.Name, MessageBoxButtonType.YesNo, false  ) > 0)
            {
                plugInMain.ApplyDiscoverySettings(BCResultSet);
            }
        }



    }
}
