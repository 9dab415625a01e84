using System.Xml;
using ScanToPDF.UI;

namespace ScanToPDF.Plugin.PageDeskew
{
    /// <summary>
    /// Deskew plugin settings.
    /// </summary>
    public class DeskewSettings: ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>
    {
        private bool visibleOnUI;
        private bool deskewON;

        #region Public Properties

        /// <summary>
        /// Gets the deskew plugin visible attribute for UIFields.
        /// </summary>
        /// <returns>True if UIFields are visible.</returns>
        public bool VisibleOnUI
        {
            get {return visibleOnUI;}
            set {visibleOnUI = value;}
        }

        /// <summary>
        /// Gets the deskew plugin ON flag for menu Deskew.ON.
        /// </summary>
        /// <returns>True if Deskew enabled.</returns>
        public bool DeskewON
        {
            get {return deskewON;}
            set {deskewON = value;}
        }

        #endregion


        #region Constructor(s)

        /// <summary>
        /// Constructor with parameters.
        /// </summary>
        /// <param name="plugInMain">Deskew parent.</param>
        public DeskewSettings(PlugInMain plugInMain)
            : base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
        {
            SetDefaults();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Set the default values of the Deskew settings, flags, properties.
        /// </summary>
        public override void SetDefaults()
        {
            base.SetDefaults();
            Enabled = true;
            visibleOnUI = true;
            deskewON = true;
        }

        /// <summary>
        /// Creates a Deskew settings.
        /// </summary>
        /// <returns>The new Deskew settings</returns>
        public override IPlugInSettings Create()
        {
            return new DeskewSettings(this.MasterInstance);
        }

        /// <summary>
        /// Import Deskew settings values from an XmlElement.
        /// </summary>
        /// <param name="element">XmlElement where DeskewSettings values have to be read from.</param>
        public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
        {
            base.ImportFromXmlElement(doc, element);
			if (element.HasAttribute("visible"))
				visibleOnUI = bool.Parse(element.GetAttribute("visible"));
			if (element.HasAttribute("on"))
				deskewON = bool.Parse(element.GetAttribute("on"));
        }

        /// <summary>
        /// Export Deskew settings values into an XmlElement.
        /// </summary>
		/// <param name="doc">Current Xml document.</param>
        /// <param name="parentElement">XmlElement where DeskewSettings values have to be saved into</param>
		/// <returns>Always null.</returns>
		public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
		{
			base.ExportToXmlElements(doc, parentElement);
			if (parentElement!=null)
			{
				XmlAttribute attr = doc.CreateAttribute("visible");
				attr.InnerText = visibleOnUI.ToString();
				parentElement.Attributes.Append(attr);

				attr = doc.CreateAttribute("on");
				attr.InnerText = deskewON.ToString();
				parentElement.Attributes.Append(attr);
            }
            return null;
        }

        #endregion

    }
}
