/*
 * Holds one file-naming rule: a format expression, an optional post-reformat expression, a
 * condition, and options for saving, appending and errors, tied to a FileNamerSettings parent.
 * GetSuggestionFilePath runs the chosen expression through the host's expression parser against a
 * document and places relative results under a default folder. When the format holds increment or
 * version tokens, it bumps those counters, publishes them as global variables and retries until no
 * existing file matches. Two import methods read an attribute-only legacy layout and a layout with
 * Condition, Path and PostFormat child elements; ExportToXmlElement writes the second layout.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ScanToPDF;
using Vallator.Parsers;
using Vallator.Core;
namespace ScanToPDF.Plugin.FileNamer
{
    public class FileNamer
    {
        /// <summary>
        /// Supplies the automatic-reset limits and the host instance that GetSuggestionFilePath
        /// uses for global variables and the parser, so it must be non-null before that call.
        /// </summary>
        private FileNamerSettings Parent { get; set; }
        public string Condition { get; set; }
        public string FileNameFormat { get; set; }
        public bool OnlySubFolders { get; set; }
        public bool AutoCreateFolder { get; set; }
        public bool ShowFileSaveDialog { get; set; }
        public bool ShowAppendChoiceDiaog { get; set; }
        public bool ForceErrorIfGeneratedFilenameAlreadyExist { get; set; }
        public AppendChoice AppendChoice { get; set; }
        public bool ShowAppendChoiceDialog { get; set; }
        public bool FileNamePostFormatEnabled { get; set; }

        public string FileNamePostFormat { get; set; }

        public ProceedWithAction OnErrorProceedWith { get; set; }

        /// <summary>
        /// Defaults: subfolders only, auto-create folder, show the save dialog, append at end,
        /// cancel the save on error, post-format off and empty.
        /// </summary>
        public FileNamer(FileNamerSettings parent)
        {
            Parent = parent;
            OnlySubFolders = true;
            Condition = string.Empty;
            FileNameFormat = string.Empty;

            AutoCreateFolder = true;
            ShowFileSaveDialog = true;
            AppendChoice = AppendChoice.InsertAtEnd;
            ShowAppendChoiceDiaog = true;
            ForceErrorIfGeneratedFilenameAlreadyExist = false;

            FileNamePostFormatEnabled = false;
            FileNamePostFormat = string.Empty;

            OnErrorProceedWith = ProceedWithAction.CancelSave;
        }
        /// <summary>
        /// True when the format has a version or increment token, which makes GetSuggestionFilePath
        /// keep retrying while the built path already exists.
        /// </summary>
        public bool NeedFileUniqueness(string formatString)
        {
            return DoVersion(formatString) || DoIncrement(formatString);
        }
        public bool DoIncrement(string formatString)
        {
            // IndexOf(string) uses a culture-sensitive comparison, and the token counts wherever
            // it appears in the format.
            return formatString.IndexOf(PlugInMain.STR_Increment) > -1;
        }
        public bool DoVersion(string formatString)
        {
            return formatString.IndexOf(PlugInMain.STR_Version) > -1;
        }
        public bool DoPostReformat
        {
            get
            {
                // Post-reformatting applies only when it is enabled and has a non-empty
                // expression; enabled with empty text counts as off.
                return (FileNamePostFormatEnabled &&
                        !string.IsNullOrEmpty(FileNamePostFormat));
            }
        }
        public string FileNameFormatWithoutNewline
        {
            // Removes Environment.NewLine sequences so a multi-line format evaluates as one path,
            // e.g. "inv\r\n.pdf" becomes "inv.pdf" on Windows.
            get { return FileNameFormat.Replace(Environment.NewLine, string.Empty); }

        }

        /// <summary>
        /// With reformatting true the post-format is used as written, newlines kept; otherwise the
        /// newline-stripped main format is used. incrementValue is passed by ref so the caller's
        /// counter advances across calls. Returns an empty string when the format is empty or the
        /// first parse fails; if a later retry fails, the loop ends and the last built path is
        /// returned.
        /// </summary>
        internal string GetSuggestionFilePath(string defaultSaveFolder, ScanToPDFDocument document, ref long incrementValue, bool reformatting)
        {
            string formatString = reformatting ? FileNamePostFormat : FileNameFormatWithoutNewline;
            string filename = string.Empty;
            if (!string.IsNullOrEmpty(formatString))
            {
                // The version restarts at 0 on each call, so the first tried version is 1, while
                // the increment continues from the caller's value.
                int tempVersion = 0;
                bool success = true;
                do
                {
                    if (DoIncrement(formatString))
                    {
                        incrementValue++;
                        // Wraps only when reset is on and the maximum is positive. Example: min 5,
                        // max 10, value 10 becomes 11, which is over 10, so it is set to 5 and
                        // used as is. With min 12 and max 10, the value wraps to 0 instead.
                        if (Parent.AutomaticReset &&
                            (incrementValue > Parent.AutomaticResetMax && Parent.AutomaticResetMax > 0))
                        {
                            long resetValue = Parent.AutomaticResetMin;
                            if (resetValue >= Parent.AutomaticResetMax)
                                resetValue = 0;
                            incrementValue = resetValue;
                        }
                        // Publishes the new value under the same name as the token before parsing,
                        // so the expression evaluated below can see it.
                        Parent.MasterInstance.ScanToPDFInstance.GlobalVars.Write(PlugInMain.STR_Increment, incrementValue);
                    }
                    if (DoVersion(formatString))
                    {
                        tempVersion++;
                        Parent.MasterInstance.ScanToPDFInstance.GlobalVars.Write(PlugInMain.STR_Version, tempVersion);
                    }

                    var result = string.Empty;

                    // A parser is fetched on each pass and bound to the document, so each retry
                    // evaluates with the freshly written counters.
                    ExpressionParser expParser = Parent.MasterInstance.ScanToPDFInstance.GetExpressionParser(formatString);
                    expParser.ContextualDocument = document;

                    success = expParser.TryParseExpression(out result);

                    if (success)
                    {
                        string root = null;
                        try
                        {
                            // A result that GetPathRoot rejects counts as a failure and ends the
                            // loop.
                            root = System.IO.Path.GetPathRoot(result);
                        }
                        catch (Exception)
                        {
                            success = false;
                        }

                        // Relative results go under the default folder, e.g. "C:\Scans" plus
                        // "inv\a.pdf" gives "C:\Scans\inv\a.pdf". A rooted result such as
                        // "D:\x.pdf" is kept as is.
                        if (success && string.IsNullOrEmpty(root))
                        {
                            try
                            {
                                filename = Path.Combine(defaultSaveFolder, result);
                            }
                            catch (Exception)
                            {
                                success = false;
                            }
                        }
                        else
                        {
                            filename = result;
                        }

                        // Retrying only makes sense when a token can change between passes;
                        // without one, an existing file is returned unchanged rather than looping
                        // forever.
                        if (success && NeedFileUniqueness(formatString) && File.Exists(filename))
                        {
                            // try with next possible values: incrementValue && tempVersion
                            continue;
                        }

                        break;
                    }
                } while (success);
            }
            return filename;
        }
        #region Import/export

        /// <summary>
        /// The format, autocreatefolder and showfilesavedialog attributes are required; a missing
        /// one leaves Attributes[name] null and the InnerText access throws. The other attributes
        /// are optional, and failures leave the current value in place. Condition is not read in
        /// this layout.
        /// </summary>
        public void ImportFromXmlElementLegacy(XmlElement element)
        {
            try
            {
                // Enum.Parse here is case-sensitive, so the text must match a member name as
                // written by ExportToXmlElement.
                OnErrorProceedWith = (ProceedWithAction)Enum.Parse(typeof(ProceedWithAction), element.Attributes["onerrorproceedwith"].InnerText);
            }
            catch
            {
            }
            FileNameFormat = Convert.ToString(element.Attributes["format"].InnerText);
            AutoCreateFolder = Convert.ToBoolean(element.Attributes["autocreatefolder"].InnerText);
            ShowFileSaveDialog = Convert.ToBoolean(element.Attributes["showfilesavedialog"].InnerText);
            try
            {
                AppendChoice = (AppendChoice)EnumHelper.GetInternalValueFromText(typeof(AppendChoice), element.Attributes["appendchoice"].InnerText);
            }
            catch
            {
            }
            try
            {
                ShowAppendChoiceDialog = Convert.ToBoolean(element.Attributes["showappendchoicedialog"].InnerText);
            }
            catch
            {
            }

            try
            {
                ForceErrorIfGeneratedFilenameAlreadyExist = Convert.ToBoolean(element.Attributes["erroronfileexists"].InnerText);
            }
            catch
            {

            }

            try
            {
                FileNamePostFormatEnabled = Convert.ToBoolean(element.Attributes["postformatenabled"].InnerText);
            }
            catch
            {

            }

            try
            {
                FileNamePostFormat = Convert.ToString(element.Attributes["postformat"].InnerText);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Here showfilesavedialog and showappendchoicedialog are required. Child elements are
        /// matched by exact name, unknown ones are ignored, and a repeated child overwrites the
        /// earlier value.
        /// </summary>
        public void ImportFromXmlElement(XmlElement element)
        {
            ShowFileSaveDialog = Convert.ToBoolean(element.Attributes["showfilesavedialog"].InnerText);
            try
            {
                AppendChoice = (AppendChoice)EnumHelper.GetInternalValueFromText(typeof(AppendChoice), element.Attributes["appendchoice"].InnerText);
            }
            catch
            {
            }
            ShowAppendChoiceDialog = Convert.ToBoolean(element.Attributes["showappendchoicedialog"].InnerText);
            try
            {
                OnErrorProceedWith = (ProceedWithAction)Enum.Parse(typeof(ProceedWithAction), element.Attributes["onerrorproceedwith"].InnerText);
            }
            catch
            {
            }
            foreach (XmlElement subElement in element.ChildNodes.OfType<XmlElement>())
            {
                if (subElement.Name == "Condition")
                {
                    Condition = subElement.InnerText;
                }
                else if (subElement.Name == "Path")
                {
                    FileNameFormat = subElement.InnerText;
                    // Inside Path, autocreatefolder is required and erroronfileexists is optional.
                    AutoCreateFolder = Convert.ToBoolean(subElement.Attributes["autocreatefolder"].InnerText);
                    try
                    {
                        ForceErrorIfGeneratedFilenameAlreadyExist = Convert.ToBoolean(subElement.Attributes["erroronfileexists"].InnerText);
                    }
                    catch
                    {
                    }
                }
                else if (subElement.Name == "PostFormat")
                {
                    try
                    {
                        FileNamePostFormatEnabled = Convert.ToBoolean(subElement.Attributes["postformatenabled"].InnerText);
                    }
                    catch
                    {
                    }

                    // The PostFormat text is taken even when its enabled attribute is missing or
                    // unreadable.
                    FileNamePostFormat = subElement.InnerText;
                }
            }
        }
        /// <summary>
        /// Writes onto subElement in the layout ImportFromXmlElement reads. Path is always written,
        /// and AutoCreateFolder is written both on the root and on Path. Boolean ToString yields
        /// "True" or "False", which Convert.ToBoolean accepts on import.
        /// </summary>
        public void ExportToXmlElement(XmlDocument doc, XmlElement subElement)
        {
            var attribute = doc.CreateAttribute("onerrorproceedwith");
            attribute.InnerText = OnErrorProceedWith.ToString();
            subElement.Attributes.Append(attribute);

            attribute = doc.CreateAttribute("autocreatefolder");
            attribute.InnerText = AutoCreateFolder.ToString();
            subElement.Attributes.Append(attribute);

            attribute = doc.CreateAttribute("showfilesavedialog");
            attribute.InnerText = ShowFileSaveDialog.ToString();
            subElement.Attributes.Append(attribute);

            attribute = doc.CreateAttribute("appendchoice");
            // Stores the enum member name; import maps it back through
            // EnumHelper.GetInternalValueFromText.
            attribute.InnerText = AppendChoice.ToString();
            subElement.Attributes.Append(attribute);

            attribute = doc.CreateAttribute("showappendchoicedialog");
            attribute.InnerText = ShowAppendChoiceDialog.ToString();
            subElement.Attributes.Append(attribute);

            var eltemp = doc.CreateElement("Path");
            eltemp.InnerText = FileNameFormat;

            attribute = doc.CreateAttribute("autocreatefolder");
            attribute.InnerText = AutoCreateFolder.ToString();
            eltemp.Attributes.Append(attribute);

            attribute = doc.CreateAttribute("erroronfileexists");
            attribute.InnerText = ForceErrorIfGeneratedFilenameAlreadyExist.ToString();
            eltemp.Attributes.Append(attribute);

            subElement.AppendChild(eltemp);

            // if postformat content is not empty OR check valut is ON then we can write it
            if (!string.IsNullOrWhiteSpace(FileNamePostFormat) || FileNamePostFormatEnabled)
            {
                var elTempPostFormat = doc.CreateElement("PostFormat");
                elTempPostFormat.InnerText = FileNamePostFormat;

                attribute = doc.CreateAttribute("postformatenabled");
                attribute.InnerText = FileNamePostFormatEnabled.ToString();
                elTempPostFormat.Attributes.Append(attribute);
                subElement.AppendChild(elTempPostFormat);
            }

            // A blank Condition is omitted, so a later import leaves Condition at its current
            // value, which is empty from the constructor.
            if (!string.IsNullOrWhiteSpace(Condition))
            {
                var condition = doc.CreateElement("Condition");
                condition.InnerText = Condition;
                subElement.AppendChild(condition);
            }
        }
        #endregion
    }
}
