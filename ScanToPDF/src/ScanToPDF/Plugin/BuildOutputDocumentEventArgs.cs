using System.Drawing;
using Vallator.ToolKit.PDF;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The building of an output document: a plug-in may hand over its own producer, or set how the PDF producer works.
    /// </summary>
    public class BuildOutputDocumentEventArgs : DocumentProductionEventArgs
    {
        public BuildOutputDocumentEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFDocument document)
            : base(scanToPDFInstance, document)
        {
        }

        /// <summary>
        /// The producer that writes the document; null for the core's PDF producer.
        /// </summary>
        public IDocumentProducer DocumentProducer { get; set; }

        /// <summary>
        /// Whether the colours from TransparencyColorStart to TransparencyColorEnd are left transparent in the page images.
        /// </summary>
        public bool UseColorTransparency { get; set; }

        public Color TransparencyColorStart { get; set; }

        public Color TransparencyColorEnd { get; set; }

        /// <summary>
        /// Whether the page images carry the product stamp (the trial is over or the licence is invalid).
        /// </summary>
        public bool StampIt { get; set; }

        /// <summary>
        /// The text of the product stamp.
        /// </summary>
        public string ProductionStamp { get; set; }

        /// <summary>
        /// Arguments for another build with the same settings (producer, transparency, stamp) and document.
        /// </summary>
        public BuildOutputDocumentEventArgs Copy()
        {
            return (BuildOutputDocumentEventArgs)MemberwiseClone();
        }
    }
}
