/*
 * Automatic document recognition: once a capture is complete, the OCR words of the captured document (of the
 * page its settings name, or of all its pages) are matched against the template PDFs of the plug-in's data
 * folder (compiled beside them on first use), and the document profile switches to the profile named by the best
 * template (its file name, through the settings' extraction and the template's translation expression),
 * or to the settings' no-match profile. Documents imported from a path that a sub-folder's assignment names
 * take that sub-folder's profile. The settings are global, as switching the profile reloads the plug-ins'.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Vallator.Parsers;
using Vallator.Toolkit.NaiveBayesianClassifier;
using Vallator.Win32;
using ScanToPDF.UI;
using static ScanToPDF.ScanToPDFModule;

namespace ScanToPDF.Plugin.AutoDocumentRecognition
{
    public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<ADRSettings, ADRSettingsPage, PlugInMain>,
        IScanToPDFPlugInSettings, IPlugIn<ADRSettings>, IScanToPDFPlugIn
    {
        public PlugInMain()
            : base(Assembly.GetExecutingAssembly(), "AutoDocumentRecognition", "Automatic Document Recognition", ScanToPDFModuleID.PlugIn0, true, false)
        {
        }

        public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            base.Load(sender, plugInLoadEventArgs);
            PlugInSettings = new ADRSettings(this);
            plugInLoadEventArgs.ScanToPDFInstance.plugInCaptureComplete += CaptureComplete;
        }

        public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            base.Unload(sender, plugInUnloadEventArgs);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInCaptureComplete -= CaptureComplete;
        }

        private void CaptureComplete(object sender, StatusDocumentJobEventArgs e)
        {
            if (!IsActive || PlugInSettings.ProfileSwitchMode == ProfileSwitchMode.None || e.Document == null || e.Document.Count == 0)
            {
                return;
            }

            string profile = GetProfile(e.Document);
            if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
            {
                ScanToPDFInstance.WriteLine(InternalName, string.Format("Recognised document profile: {0}", profile));
            }

            if (!string.IsNullOrEmpty(profile))
            {
                ScanToPDFInstance.DocumentProfile = profile;
            }
        }

        /// <summary>
        /// The profile the document belongs to: its folder assignment's, its best template's, else the no-match profile.
        /// </summary>
        internal string GetProfile(ScanToPDFDocument document)
        {
            ADRSettings settings = PlugInSettings;
            if (settings.Classifier == null)
            {
                Classifier.RootFolder = PlugInDataFolder;
                settings.Classifier = new Classifier(this, settings.ProfilesFilter);
            }

            List<string> importPaths = document.Select(p => p.ImportFilePath).Where(p => !string.IsNullOrEmpty(p)).ToList();
            AssignmentClassification assignment = settings.Classifier.GetSpecialMatch(importPaths);
            if (assignment != null)
            {
                return assignment.Name;
            }

            BayesianClassification classification = settings.Classifier.GetMatch(document, settings.PerformADROnPageNo);
            if (classification != null)
            {
                ExpressionParser parser = null;
                if (!string.IsNullOrEmpty(classification.ProfileIdTranslationExpression))
                {
                    parser = ScanToPDFInstance.GetExpressionParser(classification.ProfileIdTranslationExpression);
                    parser.ContextualDocument = document;
                }

                ADRMatch match = classification.GetADRMatchFromClassificationId(settings.ProfilesExtraction, parser);
                if (match.IsMatch())
                {
                    return match.TranslatedMatchId;
                }
            }

            return settings.ProfileToUseWhenNoMatch;
        }
    }
}
