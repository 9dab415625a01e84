/*
 * Holds the hotkeys, window state and position, splitter, thumbnail and view settings, hidden
 * toolbar flags and recently used folders, and round-trips them through an XML file.
 * LoadFromXMLFile first resets the persisted fields through SetDefaults, then reads a UI element
 * through ImportFromXmlElement and a MRU element of Folder children. SaveToXMLFile writes the same
 * two elements, building the UI one with ExportToXmlElement, under a root named after the core's
 * product name. The ScanToPDFCore given to the constructor is shared by every method: it supplies
 * trace output, that product name and the scan-to-email flag that IsVisibleOnUI checks. Read
 * errors are traced and swallowed, so a missing or broken file leaves the defaults in place.
 */
using System.Windows.Forms;
using Vallator.Core.Serialization;
using Vallator.Gui.PictureViewer;
using ScanToPDFUI.WinForms;
using ScanToPDFUI.WinForms.Controls;
using ScanToPDF.Core;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System;
using QWhale.Editor;
using System.IO;

namespace ScanToPDF.UI
{
    public class UISettings : ICloneable
    {
        /// <summary>
        /// Set once by the constructor; Clone copies this same reference.
        /// </summary>
        private ScanToPDFCore scanToPDFCore { get; set; }
        /// <summary>
        /// Element names shared by LoadFromXMLFile and SaveToXMLFile; renaming one makes existing
        /// files lose those settings on load.
        /// </summary>
        const string cstUI = "UI";
        const string cstMRU = "MRU";
        const string cstFolder = "Folder";
        const string rectangleXMLSerialisationChar = ",";
        /// <summary>
        /// Hotkeys are stored as the integer value of Keys, so modifier bits kept with the key code
        /// survive a save and load.
        /// </summary>
        public Keys ScanHotKeyCode;
        public Keys CaptureInterruptionHotKeyCode = Keys.Escape;
        public Keys ManualDocumentBreakHotKeyCode = Keys.Insert;
        public int splitterPosition = 180;
        public ImageRendering imageRendering = ImageRendering.Width;
        public ThumbnailSize ThumbnailSize { get; set; }
        public FormWindowState wndState;
        /// <summary>
        /// Rectangle.Empty stands for no saved position; the value is written and read through
        /// SerializationHelper.
        /// </summary>
        public Rectangle windowPosition = Rectangle.Empty;
        /// <summary>
        /// Bit flags of toolbar items to hide; an item is shown only while its bit is clear, see
        /// IsVisibleOnUI.
        /// </summary>
        public UIObjects HiddenUIObjects { get; set; }
        /// <summary>
        /// Folders in file order; a load keeps at most nine, and saving skips empty entries.
        /// </summary>
        public List<string> MRUList { get; set; }
        public UISettings(ScanToPDFCore scanToPDFCore)
        {
            this.scanToPDFCore = scanToPDFCore;
            SetDefaults();
        }

        /// <summary>
        /// Resets exactly the fields that ExportToXmlElement writes and replaces MRUList with a new
        /// empty list, so reloading never appends to folders read earlier.
        /// </summary>
        void SetDefaults()
        {
            ScanHotKeyCode = Keys.None;
            CaptureInterruptionHotKeyCode = Keys.Escape;
            splitterPosition = 180;
            imageRendering = ImageRendering.Width;
            ThumbnailSize = ThumbnailSize.Regular;
            wndState = FormWindowState.Normal;
            windowPosition = Rectangle.Empty;
            HiddenUIObjects = UIObjects.DocumentViewToggle;
            MRUList = new List<string>();
        }

        public void LoadFromXMLFile(string xmlFilePath)
        {
            if (scanToPDFCore.TraceSwitch.TraceVerbose)
            {
                scanToPDFCore.WriteLine(string.Format("Load file {0}", xmlFilePath));
            }

            // Reset first so that any attribute or element absent from the file falls back to its
            // default rather than to a value from an earlier load.
            SetDefaults();

            // Don't raise an error if the file doesn't exists:
            if (!string.IsNullOrEmpty(xmlFilePath) && File.Exists(xmlFilePath))
            {
                XmlElement rootNode = null;
                XmlDocument xmlDoc = new XmlDocument();
                // A parse failure leaves rootNode null, so after the trace message the method ends
                // with the defaults.
                try
                {
                    xmlDoc.Load(xmlFilePath);
                    rootNode = xmlDoc.DocumentElement;
                }
                catch (Exception ex)
                {
                    if (scanToPDFCore.TraceSwitch.TraceError)
                    {
                        scanToPDFCore.WriteLine(string.Format("An exception has been thrown by trying to load file {0}\n{1}", xmlFilePath, ex.Message));
                    }
                }

                // if XML file actually has data
                if (rootNode != null && rootNode.ChildNodes != null)
                { // Loop through the child nodes of the product element.
                    // The root element's name is not checked; only children named UI or MRU are
                    // used and any others are skipped.
                    foreach (XmlNode node in rootNode.ChildNodes)
                    {
                        if (node.LocalName == cstUI)
                        { // Retrieve UI attributes:
                            try
                            {
                                // ImportFromXmlElement throws when a required attribute is
                                // missing; fields set before the failure keep their loaded values
                                // and the later ones keep their defaults.
                                ImportFromXmlElement((XmlElement)node);
                            }
                            catch (Exception ex)
                            {
                                if (scanToPDFCore.TraceSwitch.TraceError)
                                {
                                    scanToPDFCore.WriteLine(string.Format("An exception has been thrown by trying to load file {0}\n{1}", xmlFilePath, ex.Message));
                                }
                            }
                            continue;
                        }
                        else if (node.LocalName == cstMRU && node.HasChildNodes)
                        { // Retrieve MRU attributes:
                            // Starts at 1 and is tested after each add, so the ninth non-empty
                            // folder raises it to 10 and reading stops there.
                            int mruItemsCount = 1;
                            foreach (XmlElement childNode in node.ChildNodes.OfType<XmlElement>())
                            {
                                if (childNode.Name == cstFolder)
                                {
                                    string folder = childNode.InnerText;
                                    if (!string.IsNullOrEmpty(folder))
                                    {
                                        MRUList.Add(folder);
                                        mruItemsCount++;
                                        if (mruItemsCount >= 10)
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        public void SaveToXMLFile(string xmlFilePath)
        { // Create an XML document.
            XmlDocument xmlDoc = new XmlDocument();

            // Add the root node.
            XmlElement rootNode = xmlDoc.CreateElement(scanToPDFCore.VallatorProductName);

            XmlElement settingsnode = ExportToXmlElement(xmlDoc);
            rootNode.AppendChild(settingsnode);

            // The MRU element is written even when the list is empty.
            XmlElement mruNode = xmlDoc.CreateElement(cstMRU);
            foreach (string MRUItem in MRUList)
            {
                if (!string.IsNullOrEmpty(MRUItem))
                {
                    XmlElement childNode = xmlDoc.CreateElement(cstFolder);
                    childNode.InnerText = MRUItem;
                    mruNode.AppendChild(childNode);
                }
            }
            rootNode.AppendChild(mruNode);

            xmlDoc.AppendChild(rootNode);
            // Any existing file at the path is replaced; I/O errors reach the caller here, while
            // loading traces them instead.
            xmlDoc.Save(xmlFilePath);
        }

        /// <summary>
        /// Reads the attributes written by ExportToXmlElement. Bad values for the two hotkeys, the
        /// thumbnail and the window state keep the current value. The thumbnail, windowState,
        /// windowPosition, splitterPosition and HiddenUIObjects attributes must be present, because
        /// the indexer returns null for a missing one and reading InnerText then throws.
        /// </summary>
        public void ImportFromXmlElement(XmlElement element)
        {
            // Retrieve UI attributes:
            try { ScanHotKeyCode = (Keys)int.Parse(element.Attributes["scanHotKeyCode"].InnerText); } catch { }
            try { CaptureInterruptionHotKeyCode = (Keys)int.Parse(element.Attributes["captureInterruptionHotKeyCode"].InnerText); } catch { }
            string thumb = element.Attributes["thumbnail"].InnerText;
            if (!string.IsNullOrEmpty(thumb))
            {
                try { ThumbnailSize = (ThumbnailSize)Enum.Parse(typeof(ThumbnailSize), thumb); } catch { }
            }
            string state = element.Attributes["windowState"].InnerText;
            if (!string.IsNullOrEmpty(state))
            {
                try { wndState = (FormWindowState)Enum.Parse(typeof(FormWindowState), state); } catch { }
            }
            string position = element.Attributes["windowPosition"].InnerText;
            windowPosition = SerializationHelper.DeSerializeFromXML(position);
            // TryParse writes 0 into splitterPosition when the text is not a number.
            int.TryParse(element.Attributes["splitterPosition"].InnerText, out splitterPosition);
            XmlAttribute imageRenderingAttribute = element.Attributes["imageRendering"];
            if (imageRenderingAttribute != null)
            {
                // This is the only optional attribute; Enum.Parse still throws on a name that
                // ImageRendering does not define.
                imageRendering = (ImageRendering)Enum.Parse(typeof(ImageRendering), imageRenderingAttribute.InnerText);
            }
            // Parsed as a plain integer, so any combination of flag bits is accepted.
            HiddenUIObjects = (UIObjects)int.Parse(element.Attributes["HiddenUIObjects"].InnerText);
        }
        /// <summary>
        /// Builds the UI element with one attribute per setting. Enums are written by name, except
        /// the hotkeys and HiddenUIObjects, which are written as integers, matching how
        /// ImportFromXmlElement parses each one.
        /// </summary>
        public XmlElement ExportToXmlElement(XmlDocument doc)
        {
            XmlElement newElem = doc.CreateElement(cstUI);
            XmlAttribute attr = doc.CreateAttribute("scanHotKeyCode");
            attr.InnerText = ((int)ScanHotKeyCode).ToString();
            newElem.Attributes.Append(attr);
            attr = doc.CreateAttribute("captureInterruptionHotKeyCode");
            attr.InnerText = ((int)CaptureInterruptionHotKeyCode).ToString();
            newElem.Attributes.Append(attr);
            attr = doc.CreateAttribute("thumbnail");
            attr.InnerText = ThumbnailSize.ToString();
            newElem.Attributes.Append(attr);
            attr = doc.CreateAttribute("windowState");
            attr.InnerText = wndState.ToString();
            newElem.Attributes.Append(attr);
            attr = doc.CreateAttribute("windowPosition");
            attr.InnerText = SerializationHelper.SerializeToXML(windowPosition);
            newElem.Attributes.Append(attr);
            attr = doc.CreateAttribute("splitterPosition");
            attr.InnerText = splitterPosition.ToString();
            newElem.Attributes.Append(attr);

            // Zoomed is left out of the element; ImportFromXmlElement treats this attribute as
            // optional.
            if (imageRendering != ImageRendering.Zoomed)
            {
                attr = doc.CreateAttribute("imageRendering");
                attr.InnerText = imageRendering.ToString();
                newElem.Attributes.Append(attr);
            }
            attr = doc.CreateAttribute("HiddenUIObjects");
            attr.InnerText = ((int)HiddenUIObjects).ToString();
            newElem.Attributes.Append(attr);

            return newElem;

        }
        /// <summary>
        /// MemberwiseClone makes a shallow copy: the clone shares MRUList and the core with the
        /// original, so a folder added through one shows in both, while the value fields are
        /// independent.
        /// </summary>
        public Object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// True only when none of the bits in itemId are set; with the default of
        /// DocumentViewToggle hidden, asking for DocumentViewToggle returns false.
        /// </summary>
        internal bool IsVisibleOnUI(UIObjects itemId)
        {
            return (HiddenUIObjects & itemId) == 0;
        }

        /// <summary>
        /// Maps a toolbar item name to its flag. In scan-to-email mode the mail toggle,
        /// scan-and-send and automatic-save items are hidden whatever the flags say, and names not
        /// listed here are shown.
        /// </summary>
        internal bool IsVisibleOnUI(string itemName)
        {
            bool scanToEmail = scanToPDFCore.IsScanToEmail;
            bool ret = true;
            switch (itemName)
            {
                case "tbToggleMailUI":
                    ret = IsVisibleOnUI(UIObjects.MailClientLaunchToggle);
                    if (scanToEmail) { ret = false; }
                    break;
                case "tbScanAndSend":
                    ret = IsVisibleOnUI(UIObjects.ScanAndSend);
                    if (scanToEmail) { ret = false; }
                    break;
                case "tbOptions":
                    ret = IsVisibleOnUI(UIObjects.Options);
                    break;
                case "tbAutomaticSaveUI":
                    ret = IsVisibleOnUI(UIObjects.AutomaticSaveToggle);
                    if (scanToEmail) { ret = false; }
                    break;
                case "tbToggleDeviceUI":
                    ret = IsVisibleOnUI(UIObjects.DeviceUIDisplayToggle);
                    break;
                default:
                    ret = true;
                    break;
            }
            return ret;
        }
    }
}
