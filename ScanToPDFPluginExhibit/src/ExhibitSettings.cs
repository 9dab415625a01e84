/*
 * Holds the exhibit plug-in's options and converts them to and from XML. The constructor applies
 * defaults. ImportFromXmlElement then overwrites each option whose attribute parses, and
 * ExportToXmlElements writes the same attribute names back onto a parent element. Name/syntax
 * pairs live in SyntaxFormatList: they are read from FileNameFormat child elements and exported as
 * new FileNameFormat elements that are handed to the caller rather than appended. Both XML methods
 * call the base class first.
 */
using ScanToPDF.Plugin;
using System.Collections.Generic;
using System.Xml;

namespace ScanToPDF.Plugin.Exhibit
{
    public class ExhibitSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>
    {
        /// <summary>
        /// Set by SetDefaults but neither read nor written by this class's XML methods.
        /// </summary>
        public bool VisibleOnUI { get; set; }
        public bool PromptForEachDocument { get; set; }
        public bool SaveDocumentIntoJobArchive { get; set; }
        public bool PreviewVisibleOnUI { get; set; }
        public bool PreviewInBold { get; set; }
        public bool SecondCounterVisible { get; set; }
        public bool AutoCounterReset { get; set; }
        /// <summary>
        /// Maps a format name to its syntax text; keys come from the Name child and values from the
        /// Syntax child of each FileNameFormat element.
        /// </summary>
        public Dictionary<string, string> SyntaxFormatList { get; set; }

        public ExhibitSettings(PlugInMain plugInMain) : base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
        {
            // Runs SetDefaults so a fresh instance has every option set before any import.
            SetDefaults();
        }

        public override void SetDefaults()
        {
            base.SetDefaults();
            VisibleOnUI = true;
            PromptForEachDocument = true;
            SaveDocumentIntoJobArchive = true;

            PreviewVisibleOnUI = true;
            PreviewInBold = true;
            SecondCounterVisible = true;

            // The only option here that defaults to off.
            AutoCounterReset = false;

            SyntaxFormatList = new Dictionary<string, string>();
        }

        public override IPlugInSettings Create()
        {
            // Gives a new instance with defaults from the same master, not a copy of this
            // instance's values.
            return new ExhibitSettings(this.MasterInstance);
        }

        public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
        {
            base.ImportFromXmlElement(doc, element);

            // Each attribute is parsed in its own try, so a missing attribute or text that
            // bool.Parse rejects leaves the current value. For example, with previewvisible="yes"
            // PreviewVisibleOnUI stays true, while a valid promptforeachdocument="False" still
            // applies.
            try
            {
                this.PromptForEachDocument = bool.Parse(element.Attributes["promptforeachdocument"].InnerText);
            }
            catch { }

            try
            {
                this.PreviewVisibleOnUI = bool.Parse(element.Attributes["previewvisible"].InnerText);
            }
            catch { }

            try
            {
                this.PreviewInBold = bool.Parse(element.Attributes["previewinbold"].InnerText);
            }
            catch { }

            try
            {
                this.SecondCounterVisible = bool.Parse(element.Attributes["counter2visible"].InnerText);
            }
            catch { }

            try
            {
                this.AutoCounterReset = bool.Parse(element.Attributes["autocounterreset"].InnerText);
            }
            catch { }

            try
            {
                this.SaveDocumentIntoJobArchive = bool.Parse(element.Attributes["saveintoarchive"].InnerText);
            }
            catch { }


            // The dictionary is replaced, not merged, so formats from an earlier import are
            // dropped even when the element has no FileNameFormat children.
            SyntaxFormatList = new Dictionary<string, string>();
            if (element.HasChildNodes)
            {
                foreach (XmlNode node in element.ChildNodes)
                {
                    if (node.Name == "FileNameFormat" && node.HasChildNodes)
                    {
                        string name = null;
                        string formatSyntax = null;

                        // If a Name or Syntax child repeats inside one FileNameFormat, the last
                        // one wins.
                        foreach (XmlNode childnode in node.ChildNodes)
                        {
                            if (childnode.Name == "Name")
                            {
                                name = childnode.InnerText;
                            }
                            else if (childnode.Name == "Syntax")
                            {
                                formatSyntax = childnode.InnerText;
                            }
                        }

                        // Pairs missing either part, or with empty text, are skipped. A name
                        // already in the dictionary makes Add throw, and that exception is not
                        // caught here.
                        if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(formatSyntax))
                        {
                            SyntaxFormatList.Add(name, formatSyntax);
                        }
                    }
                }
            }
        }

        public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
        {
            // The base result is not used; only this class's FileNameFormat elements are returned.
            base.ExportToXmlElements(doc, parentElement);

            List<XmlElement> list = null;

            if (parentElement != null)
            {
                XmlAttribute attr = doc.CreateAttribute("promptforeachdocument");
                // bool.ToString writes True or False, which bool.Parse reads back
                // case-insensitively on import.
                attr.InnerText = this.PromptForEachDocument.ToString();
                parentElement.Attributes.Append(attr);

                attr = doc.CreateAttribute("previewvisible");
                attr.InnerText = this.PreviewVisibleOnUI.ToString();
                parentElement.Attributes.Append(attr);

                attr = doc.CreateAttribute("previewinbold");
                attr.InnerText = this.PreviewInBold.ToString();
                parentElement.Attributes.Append(attr);

                attr = doc.CreateAttribute("counter2visible");
                attr.InnerText = this.SecondCounterVisible.ToString();
                parentElement.Attributes.Append(attr);

                attr = doc.CreateAttribute("autocounterreset");
                attr.InnerText = this.AutoCounterReset.ToString();
                parentElement.Attributes.Append(attr);

                attr = doc.CreateAttribute("saveintoarchive");
                attr.InnerText = this.SaveDocumentIntoJobArchive.ToString();
                parentElement.Attributes.Append(attr);

                //FileNameFormat
                if (SyntaxFormatList != null)
                {
                    // An empty dictionary yields no elements, so the method returns null rather
                    // than an empty array.
                    if (SyntaxFormatList.Count > 0)
                    {
                        //<FileNameFormat> < Name />< Syntax /></FileNameFormat>
                        list = new List<XmlElement>();
                        foreach (KeyValuePair<string, string> keypair in SyntaxFormatList)
                        {
                            XmlElement child = doc.CreateElement("FileNameFormat");

                            XmlElement namenode;
                            namenode = doc.CreateElement("Name");
                            namenode.InnerText = keypair.Key;
                            child.AppendChild(namenode);
                            XmlElement valueNode;
                            valueNode = doc.CreateElement("Syntax");
                            valueNode.InnerText = keypair.Value;
                            child.AppendChild(valueNode);
                            // The elements are created by doc but not attached to parentElement;
                            // the caller must insert them.
                            list.Add(child);
                        }
                    }
                }
            }

            if (list != null)
            {
                return list.ToArray();
            }

            // Null also results when parentElement is null, in which case no attributes are
            // written either.
            return null;
        }
    }

}
