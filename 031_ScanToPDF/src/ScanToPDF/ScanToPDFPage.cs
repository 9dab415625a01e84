using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using ScanToPDF.Plugin;

namespace ScanToPDF
{
    /// <summary>
    /// A captured page: its image file in the batch's temporary folder, its thumbnail and what was recognised on it.
    /// </summary>
    public class ScanToPDFPage
    {
        public ScanToPDFPage(string filePath)
        {
            FilePath = filePath;
            IncludeInOutputDocument = true;
            BarcodeList = new List<IBarcodeToken>();
            OCRTokenList = new List<IOCRToken>();
        }

        public string FilePath { get; set; }

        private Size thumbnailSize;

        /// <summary>
        /// The size the thumbnail fits in; a new size makes the thumbnail anew.
        /// </summary>
        public Size ThumbnaillSize
        {
            get { return thumbnailSize; }
            set
            {
                if (value != thumbnailSize)
                    thumbnail = null;
                thumbnailSize = value;
            }
        }

        private Image thumbnail;

        /// <summary>
        /// The page's image scaled to fit the thumbnail size, made when first asked for.
        /// </summary>
        public Image Thumbnail
        {
            get
            {
                if (thumbnail == null)
                {
                    using (Bitmap bitmap = ReadBitmapFromFile())
                    {
                        Size box = ThumbnaillSize.IsEmpty ? new Size(100, 100) : ThumbnaillSize;
                        double scale = Math.Min((double)box.Width / bitmap.Width, (double)box.Height / bitmap.Height);
                        thumbnail = new Bitmap(bitmap, Math.Max(1, (int)(bitmap.Width * scale)), Math.Max(1, (int)(bitmap.Height * scale)));
                    }
                }
                return thumbnail;
            }
        }

        public PageAttributeState _IsBlank = PageAttributeState.Unknown;

        public bool IsBlank { get { return _IsBlank == PageAttributeState.Yes; } }

        public bool IncludeInOutputDocument { get; set; }

        public int DocumentNumberId { get; set; }

        public bool ManualDocumentBreak { get; set; }

        public List<IBarcodeToken> BarcodeList { get; set; }

        public List<IOCRToken> OCRTokenList { get; set; }

        public string OCRPlainText
        {
            get
            {
                StringBuilder text = new StringBuilder();
                foreach (IOCRToken token in OCRTokenList)
                    text.Append(token.Text).Append(' ');
                return text.ToString().Trim();
            }
        }

        /// <summary>
        /// The page's image, read without keeping its file open.
        /// </summary>
        public Bitmap ReadBitmapFromFile()
        {
            using (FileStream stream = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (Image image = Image.FromStream(stream))
                return new Bitmap(image);
        }

        public void Rotate(RotateFlipType rotateFlipType) { throw new NotImplementedException(); }

        public void Crop(Rectangle rectangle) { throw new NotImplementedException(); }
    }
}
