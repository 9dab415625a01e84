/*
 * Holds the data-gatherer plug-in's settings: a template path and a list of zone fields, stored to
 * and read from XML. Import clears the list, lets the base class read its part, then reads a
 * "template" attribute and one ZoneField per "DataField" child element. Export writes the
 * attribute and appends one element per field. The computed properties resolve the template path,
 * report manual entry and gather variable names. Clone and CopyTo copy the path and a new list
 * that holds the same ZoneField objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Vallator.Core;


namespace ScanToPDF.Plugin.DataGatherer
{
	public class DataGathererSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>,
		ICloneable
	{
		private const string STR_Template = "template";

		public List<ZoneField> ZoneFieldList { get; private set; }

		public string TemplatePath { get; set; }

		/// <summary>
		/// An empty or rooted path is returned as stored. A relative path is resolved by passing it
		/// with the ScanToPDF instance's templates folder to GlobalHelper.GetPathRelativeTo.
		/// </summary>
		public string AbsoluteTemplatePath
		{
			get
			{
				var path = TemplatePath;
				if (!String.IsNullOrEmpty(path) && !Path.IsPathRooted(path))
				{
					path = GlobalHelper.GetPathRelativeTo(path, MasterInstance.ScanToPDFInstance.TemplatesFolder);
				}
				return path;
			}
		}

		/// <summary>
		/// Returns true as soon as one field has ManualEntry set, and false for an empty list.
		/// </summary>
		public bool PageMenuShowEditValues
		{
			get
			{
				foreach (var zoneField in ZoneFieldList)
				{
					if (zoneField.ManualEntry)
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Builds a new list on each read. Fields with a null or empty AssignmentVarName are
		/// skipped, and duplicate names are kept.
		/// </summary>
		public List<String> VariableNameList
		{
			get
			{
				var result = new List<string>();
				if (ZoneFieldList!=null)
				{
					foreach (var zoneField in ZoneFieldList)
					{
						if (!String.IsNullOrEmpty(zoneField.AssignmentVarName))
							result.Add(zoneField.AssignmentVarName);
					}
				}
				return result;
			}
		}

		public DataGathererSettings(PlugInMain plugInMain) : base(plugInMain.ScanToPDFInstance, plugInMain,
			plugInMain.ScanToPDFInstance)
		{
			SetDefaults();
		}

		public override void SetDefaults()
		{
			base.SetDefaults();

			Enabled = true;
			TemplatePath = String.Empty;
			ZoneFieldList = new List<ZoneField>();
		}

		public override IPlugInSettings Create()
		{
			return new DataGathererSettings(MasterInstance);
		}

		public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
		{
			// Clearing first stops fields from an earlier import mixing with these. TemplatePath
			// keeps its old value if the attribute is absent.
			ZoneFieldList.Clear();
			base.ImportFromXmlElement(doc, element);

			if (element != null)
			{
				var elemTemplate = element.Attributes[STR_Template];
				if (elemTemplate != null)
				{
					TemplatePath = elemTemplate.InnerText;
				}

				if (element.HasChildNodes)
				{
					foreach (XmlNode childNode in element.ChildNodes)
					{
						// Text nodes, comments and other elements are skipped.
						if (childNode is XmlElement && childNode.Name == "DataField")
						{
							var zoneField = new ZoneField();
							zoneField.ImportFromXmlElement((XmlElement)childNode);
							ZoneFieldList.Add(zoneField);
						}
					}
				}
			}
		}

		public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
		{
			base.ExportToXmlElements(doc, parentElement);

			if (parentElement != null)
			{
				// An empty path writes no attribute, so a later import keeps whatever TemplatePath
				// it already had.
				if (!String.IsNullOrEmpty(TemplatePath))
				{
					var elemTemplate = doc.CreateAttribute(STR_Template);
					elemTemplate.InnerText = TemplatePath;
					parentElement.Attributes.Append(elemTemplate);
				}

				if (ZoneFieldList != null && ZoneFieldList.Count > 0)
				{
					foreach (var zoneField in ZoneFieldList)
					{
						var zoneFieldElement = zoneField.ExportToXmlElement(doc);
						parentElement.AppendChild(zoneFieldElement);
					}
				}
			}
			// All output goes onto parentElement, and the base result is discarded.
			return null;
		}

		public object Clone()
		{
			// Both lists share the same ZoneField objects, so editing a field shows in both. Only
			// adding or removing entries stays separate.
			return new DataGathererSettings(MasterInstance) {TemplatePath = TemplatePath,
				ZoneFieldList = new List<ZoneField>(ZoneFieldList)};
		}

		public void CopyTo(DataGathererSettings destinationSettings)
		{
			destinationSettings.TemplatePath = TemplatePath;
			destinationSettings.ZoneFieldList = new List<ZoneField>(ZoneFieldList);
		}
	}
}
