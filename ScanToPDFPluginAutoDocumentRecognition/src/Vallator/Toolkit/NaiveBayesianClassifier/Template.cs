/*
 * Describes a classification template as a list of zones. Each zone is a rectangle with an
 * optional name, a type and a fingerprint text, and the template converts the list to and from
 * XML. Template takes its Path and Filename from the BayesianClassification it was built with and
 * returns null for both when there is none. ImportFromXmlElement rebuilds Zones from the Zone
 * children of an ExclusionZones element, and ExportToXmlElement writes them back in the same
 * shape. The constructor leaves Zones null until an import or an assignment, and the export
 * handles that case.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using System.IO;

#endregion

namespace Vallator.Toolkit.NaiveBayesianClassifier
{
    public class Template : ICloneable
    {
        #region public static XML element definitions

        public const string STR_Template = "Template";
        /// <summary>
        /// Defines the element tag for the exclusion zones list.
        /// </summary>
        private const string STR_ExclusionZones = "ExclusionZones";
        private const string STR_Zone = "Zone";

        private const string STR_ZoneName = "name";

        private const string STR_ZoneType = "type";

        private const string STR_Fingerprint = "fingerprint";

        #endregion

        private BayesianClassification parentClassification
        {
            get;
            set;
        }
        
        public string Path
        {
            get
            {
                if(parentClassification == null)
                {
                    return null;
                }
                else
                {
                    return parentClassification.UniquePath;
                }
            }
        }

        public string Filename
        {
            get
            {
                // Path.GetFileName returns null for a null path, so a template without a
                // classification has no file name either.
                return System.IO.Path.GetFileName(this.Path);
            }
        }

        public List<Zone> Zones{ get; set; }

        public Template(BayesianClassification classification)
        {
            parentClassification = classification;
        }

        /// <summary>
        /// Loads the default values.
        /// </summary>
        private void SetDefaults()
        {
            Zones = new List<Zone>();
        }

        #region Settings management

        /// <summary>
        /// Starts from an empty list, so any zones already held are discarded, even when the
        /// element is null or has no ExclusionZones child.
        /// </summary>
        public void ImportFromXmlElement(XmlElement templateElement)
        {
            SetDefaults();
            if(templateElement != null)
            {
                foreach(XmlElement element in templateElement.OfType<XmlElement>())
                {
                    if(element.Name == STR_ExclusionZones)
                    {
                        foreach(XmlElement child in element.OfType<XmlElement>())
                        {
                            System.Drawing.RectangleF coordinate;
                            // A Zone child whose inner XML RectangleFHelper.TryParse rejects is
                            // skipped entirely, and children with other names are ignored.
                            if(child.Name == STR_Zone && RectangleFHelper.TryParse(child.InnerXml, out coordinate))
                            {
                                Zone zone = new Zone(coordinate);
                                XmlAttribute nameAttribute = child.Attributes[STR_ZoneName];
                                string attrValue = nameAttribute != null ? nameAttribute.Value : null;
                                if (!string.IsNullOrEmpty(attrValue))
                                {
                                    zone.Name = attrValue;
                                }

                                ZoneType zoneType = ZoneType.Exclusion;
                                string zoneTypeAsText = null;
                                // When the type attribute is missing, the indexer returns null and
                                // reading Value throws; the catch leaves the text null, so the
                                // zone keeps Exclusion. Unknown type names also keep Exclusion,
                                // because zone.Type is set only after a successful parse.
                                try
                                {
                                    zoneTypeAsText = child.Attributes[STR_ZoneType].Value;
                                }
                                catch { }
                                if (!string.IsNullOrEmpty(zoneTypeAsText) &&
                                    Enum.TryParse<ZoneType>(zoneTypeAsText, out zoneType))
                                {
                                    zone.Type = zoneType;
                                }

                                // A missing fingerprint attribute is caught the same way, which
                                // leaves the empty string set by the Zone constructor.
                                try
                                {
                                    zone.Fingerprint = child.Attributes[STR_Fingerprint].Value;
                                }
                                catch { }

                                Zones.Add(zone);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a bare Template element when Zones is null or empty, and that imports back as an
        /// empty list. Type and fingerprint are always written for each zone, and the name only
        /// when it is not empty, so an import restores the same values.
        /// </summary>
        public XmlElement ExportToXmlElement(XmlDocument doc)
        {
            XmlElement thisSettingsElement = doc.CreateElement(Template.STR_Template);

            if (this.Zones != null && Zones.Count > 0)
            {
                XmlElement zoneElement = doc.CreateElement(Template.STR_ExclusionZones);
                thisSettingsElement.AppendChild(zoneElement);
                foreach (Zone zone in this.Zones)
                {
                    XmlElement child = doc.CreateElement(Template.STR_Zone);
                    child.InnerXml = RectangleFHelper.ToString(zone.Coordinates);

                    if (!string.IsNullOrEmpty(zone.Name))
                    {
                        XmlAttribute zoneName = doc.CreateAttribute(
                            STR_ZoneName);
                        zoneName.InnerText = zone.Name;
                        child.Attributes.Append(zoneName);
                    }

                    XmlAttribute zoneType = doc.CreateAttribute(
                            STR_ZoneType);
                    zoneType.InnerText = zone.Type.ToString();
                    child.Attributes.Append(zoneType);

                    XmlAttribute fingerprint = doc.CreateAttribute(
                            STR_Fingerprint);
                    fingerprint.InnerText = zone.Fingerprint.ToString();
                    child.Attributes.Append(fingerprint);

                    zoneElement.AppendChild(child);
                }
            }

            return thisSettingsElement;
        }

        #endregion

        #region Implementation of ICloneable

        /// <summary>
        /// The clone gets its own list, but the Zone objects in it are the same instances. Changing
        /// a zone's properties therefore shows in both templates, while adding or removing zones
        /// affects only one.
        /// </summary>
        public Object Clone()
        {
            Template clonedTemplate = new Template(parentClassification);

            clonedTemplate.Zones = new List<Zone>(Zones);

            return clonedTemplate;
        }

        #endregion
    }

    /// <summary>
    /// One rectangular area of a template. The parameterless constructor gives an empty rectangle,
    /// type Exclusion and an empty fingerprint, and the other constructors start from those
    /// defaults before setting their arguments.
    /// </summary>
    public class Zone
    {
        public string Name { get; set; }
        public RectangleF Coordinates { get; set; }
        public ZoneType Type { get; set; }
        public string Fingerprint { get; set; }

        public Zone()
        {
            Coordinates = RectangleF.Empty;
            Type = ZoneType.Exclusion;
            Fingerprint = String.Empty;
        }

        public Zone(RectangleF coordinates): this()
        {
            Coordinates = coordinates;
        }

        public Zone(RectangleF coordinates, ZoneType type): this()
        {
            Coordinates = coordinates;
            Type = type;
        }

        public bool IsExclusion
        {
            get
            {
                return Type == ZoneType.Exclusion;
            }
        }
    }
}
