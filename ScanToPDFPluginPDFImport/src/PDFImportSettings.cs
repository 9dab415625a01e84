/*
 * Keeps a small cache of open PDF file streams and their parsed file objects, and holds the PDF
 * import plugin's settings, which it saves to and loads from XML. MaxCapDictionary pairs
 * dictionary lookup with a queue of keys in insertion order. PDFFileCache uses that queue to evict
 * and dispose of the oldest entry once five are held, and Dispose drains every queued entry. The
 * settings start from SetDefaults. ImportFromXmlElement then overwrites only the values whose
 * attributes parse, and ExportToXmlElements writes them back as attributes of a "File" element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ScanToPDF.Plugin.PDFImport
{
    /// <summary>
    /// Only EnqueueItem keeps the queue and the dictionary in step; entries added through the
    /// inherited Add or indexer are never queued, so DequeueItem never returns them.
    /// </summary>
    internal class MaxCapDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        readonly Queue<TKey> queue = new Queue<TKey>();

        public void EnqueueItem(TKey key, TValue value)
        {
            // base.Add throws on a duplicate key before anything is queued, so a duplicate leaves
            // the queue unchanged.
            base.Add(key, value);
            queue.Enqueue(key);
        }
        public KeyValuePair<TKey, TValue> DequeueItem()
        {
            // Queue.Dequeue throws InvalidOperationException when empty, so both callers check
            // Count first.
            TKey key = queue.Dequeue();
            TValue Tuple = this[key];
            Remove(key);
            return new KeyValuePair<TKey, TValue>(key, Tuple);
        }
    }

    //bit of a hack, doesn't really need to be a Dictionary from an implementation perspective
    internal class PDFFileCache<T> : MaxCapDictionary<string, Tuple<System.IO.FileStream, T>>, IDisposable
    {
        /// <summary>
        /// With five entries cached, adding a sixth path first evicts and disposes the
        /// earliest-added one.
        /// </summary>
        const int MAX_FILES = 5;

        internal void AddPDFFileToCache(string path, System.IO.FileStream srcFileStream, T srcPDFFile)
        {
            // Eviction runs before insertion, so this method never takes Count past MAX_FILES.
            // Re-adding a path already cached still evicts the oldest entry, then throws from
            // base.Add.
            if (Count >= MAX_FILES)
            {
                var last = DequeueItem();
                if (last.Value != null)
                    DisposeOfStreamAndFile(last.Value);
            }
            EnqueueItem(path, new Tuple<System.IO.FileStream, T>(srcFileStream, srcPDFFile));
        }

        public void Dispose()
        {
            // Each DequeueItem removes one dictionary entry, so Count reaches zero once the queue
            // is drained.
            while (Count > 0)
            {
                var KVP = DequeueItem();

                if (KVP.Value != null)
                    DisposeOfStreamAndFile(KVP.Value);
            }
        }

        /// <summary>
        /// Each disposal sits in its own try, so a stream that throws on Dispose still lets the
        /// file object be disposed. Item2 is disposed only when it implements IDisposable.
        /// </summary>
        private void DisposeOfStreamAndFile(Tuple<System.IO.FileStream, T> tuple)
        {
            try
            {
                tuple.Item1.Dispose();
            }
            catch { }
            try
            {
                if (tuple.Item2 is IDisposable disposable)
                    disposable.Dispose();
            }
            catch { }
        }
    }

    public class PDFImportSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>
    {
        const string STR_RenderingEngine = "Engine";
        const string STR_Resolution = "Resolution";
        const string STR_RenderType = "Render";

        const string STR_File = "File";
        const string STR_CollectTextData = "CollectTextData";
        const string STR_ConserveImportedPDFPageContent = "ConserveImportedPDFPageContent";
        const string STR_DoNotAlwaysRender = "DoNotAlwaysRender";

        public float RenderResolution { get; set; }
        public RenderType RenderType { get; set; }
        public bool CollectTextData { get; set; }
        public ContentPreservation ContentPreservation { get; set; }
        public bool DoNotAlwaysRender { get; set; }
        public bool IgnoreFontErrors { get; set; }

        /// <summary>
        /// Defaults are set here, so any attribute missing from an imported element keeps its
        /// default value.
        /// </summary>
        public PDFImportSettings(PlugInMain plugInMain) : base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
        {
            SetDefaults();
        }

        public override void SetDefaults()
        {
            base.SetDefaults();

            this.Enabled = true;
            this.RenderResolution = 200;
            this.RenderType = RenderType.RGB;
            this.CollectTextData = false;
            this.ContentPreservation = ContentPreservation.None;
            this.DoNotAlwaysRender = false;
            this.IgnoreFontErrors = true;
        }

        /// <summary>
        /// Returns a fresh instance holding defaults, not a copy of this instance's current values.
        /// </summary>
        public override IPlugInSettings Create()
        {
            return new PDFImportSettings(this.MasterInstance);
        }

        public override void ImportFromXmlElement(XmlDocument xmlDocument, XmlElement element)
        {
            if (element != null && element.HasChildNodes)
            {
                foreach (XmlNode node in element.ChildNodes)
                {
                    XmlElement elem = null;

                    // Only child elements named "File" are read. If there are several, later ones
                    // overwrite earlier values.
                    if (node.Name == STR_File)
                    {
                        elem = (XmlElement)node;
                        float res = 200.0F;
                        // On a failed parse the property is not assigned, so the earlier value
                        // stays. Parsing uses the current culture, matching the export.
                        if (float.TryParse(elem.ReadXmlAttribute(STR_Resolution), out res))
                            this.RenderResolution = res;
                        try
                        {
                            // Enum.Parse throws for text it cannot match; the catch keeps the
                            // previous RenderType.
                            this.RenderType = (RenderType)System.Enum.Parse(typeof(RenderType), elem.ReadXmlAttribute(STR_RenderType));
                        }
                        catch { }
                        try
                        {
                            if (bool.TryParse(elem.ReadXmlAttribute(STR_CollectTextData), out bool collectTextData))
                                this.CollectTextData = collectTextData;
                            var conserveImportedPDFPageContent = elem.ReadXmlAttribute(STR_ConserveImportedPDFPageContent);
                            // Accepts a boolean or an enum name: "True" maps to ContentStream,
                            // "False" to None, and any other text is tried as a
                            // ContentPreservation name. Empty text changes nothing.
                            if (!String.IsNullOrEmpty(conserveImportedPDFPageContent))
                                if (bool.TryParse(conserveImportedPDFPageContent, out bool boolValue))
                                    this.ContentPreservation = boolValue ? ContentPreservation.ContentStream : ContentPreservation.None;
                                else if (System.Enum.TryParse<ContentPreservation>(conserveImportedPDFPageContent, out var enumValue))
                                    this.ContentPreservation = enumValue;
                        }
                        catch { }
                        try
                        {
                            // bool.Parse throws on absent or non-boolean text; the catch leaves
                            // DoNotAlwaysRender unchanged.
                            this.DoNotAlwaysRender = bool.Parse(elem.ReadXmlAttribute(STR_DoNotAlwaysRender));
                        }
                        catch { }
                    }
                }
            }

        }
        /// <summary>
        /// Appends one "File" element to parentElement and returns null whether or not
        /// parentElement is null.
        /// </summary>
        public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
        {
            base.ExportToXmlElements(doc, parentElement);
            if (parentElement != null)
            {
                var elem = doc.CreateElement(STR_File);
                var attrib = doc.CreateAttribute(STR_Resolution);
                attrib.InnerText = this.RenderResolution.ToString();
                elem.Attributes.Append(attrib);
                attrib = doc.CreateAttribute(STR_RenderType);
                attrib.InnerText = this.RenderType.ToString();
                elem.Attributes.Append(attrib);
                attrib = doc.CreateAttribute(STR_CollectTextData);
                attrib.InnerText = this.CollectTextData.ToString();
                elem.Attributes.Append(attrib);
                attrib = doc.CreateAttribute(STR_ConserveImportedPDFPageContent);
                // Writes the enum name, such as "ContentStream", which the import reads back
                // through its enum branch.
                attrib.InnerText = this.ContentPreservation.ToString();
                elem.Attributes.Append(attrib);
                attrib = doc.CreateAttribute(STR_DoNotAlwaysRender);
                attrib.InnerText = this.DoNotAlwaysRender.ToString();
                elem.Attributes.Append(attrib);
                parentElement.AppendChild(elem);
            }
            return null;
        }
    }
}
