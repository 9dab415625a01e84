/*
 * Holds a FileNamer plugin's settings: a main, an alternate and a backup file namer, a backup
 * condition script, and counter reset options, and moves them to and from XML. The constructor and
 * SetDefaults give each namer a fresh instance and set the counter defaults. ImportFromXmlElement
 * walks the child elements by name, using a legacy reader when a "format" attribute is present.
 * ExportToXmlElements writes the same element names back in a fixed order, so that the output of
 * export can be read by import.
 */
using System;
using System.Xml;
using System.Collections.Generic;
namespace ScanToPDF.Plugin.FileNamer
{
	public class FileNamerSettings: ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>
	{
		private const string cstDestinations="Destinations";
		private const string cstDestination="Destination";
    private const string cstDestinationError = "DestinationError";
    private const string cstDestinationBackup = "DestinationBackup";
    private const string cstBackupConditionScript = "BackupConditionScript";
    private const string cstFile="File";
    private const string cstCounter = "Counter";

    /// <summary>
    /// Only set to false here, by SetDefaults.
    /// </summary>
    internal bool AdvancedEnabled { get; private set; }

    internal FileNamer FileNamer { get; private set; }
    internal bool UseAltFileNamer { get; set; }
    internal FileNamer FileNamerAlt { get; private set; }
    internal string BackupConditionScript { get; set; }
    internal FileNamer FileNamerBackup { get; private set; }

    internal bool AutomaticReset { get; set; }
    internal Int64 AutomaticResetMin { get; set; }
    internal Int64 AutomaticResetMax { get; set; }

    public FileNamerSettings(PlugInMain plugInMain)
      : base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
		{
			SetDefaults();
      // Set after SetDefaults, so that call cannot override it.
      CanBeDefaultedInUnattendedMode = false;
    }

    public override void SetDefaults()
    {
      base.SetDefaults();
      AutomaticReset = false;
      AutomaticResetMin = 0;
      // Ten nines, above the Int32 range, which is why the limits are Int64.
      AutomaticResetMax = 9999999999;
      AdvancedEnabled = false;

      // Replacing the instances, rather than resetting them, discards everything a previous import
      // loaded into them.
      FileNamer = new FileNamer(this);
      UseAltFileNamer = false;
      FileNamerAlt = new FileNamer(this);

      BackupConditionScript = string.Empty;
      FileNamerBackup = new FileNamer(this);
    }

    /// <summary>
    /// creates a new plugin settings instance from this settings instance
    /// </summary>
    /// <returns></returns>
    public override IPlugInSettings Create()
    {
      // The new instance gets default values; only the master plugin instance is shared with this
      // one.
      var settings = new FileNamerSettings(MasterInstance);
      return settings;
    }

    /// <summary>
    /// imports settings from xml element structure
    /// </summary>
    /// <param name="element"></param>
    /// <returns></returns>
    public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
		{
      base.ImportFromXmlElement(doc, element);
			if(element != null)
			{
        // Children are matched by local name, and unknown names are ignored; an element that
        // appears twice is imported twice into the same target.
        foreach (XmlNode node in element.ChildNodes)
        {
          if (node.LocalName == cstDestination)
          {
            // A "format" attribute marks the older layout and routes the element to the legacy
            // reader.
            if (node.Attributes["format"] != null)
            {
              try
              {
                // Failures here are traced; the matching failures for the other elements below are
                // swallowed except the error destination's non-legacy import.
                FileNamer.ImportFromXmlElementLegacy((XmlElement)node);
              }
              catch (Exception ex)
              {
                if (Tracer.TraceSwitch.TraceError)
                  Tracer.WriteLine(MasterInstance.InternalName, "error loading destination settings: " + ex.ToString());
              }
            }
            else
            {
              try
              {
                FileNamer.ImportFromXmlElement((XmlElement)node);
              }
              catch
              { }
            }
          }
          else if (node.LocalName == cstDestinationError)
          {
            if (node.Attributes["format"] != null)
            {
              try
              {
                FileNamerAlt.ImportFromXmlElementLegacy((XmlElement)node);
              }
              catch
              { }
            }
            else
            {
              try
              {
                FileNamerAlt.ImportFromXmlElement((XmlElement)node);
              }
              catch (Exception ex)
              {
                if (Tracer.TraceSwitch.TraceError)
                  Tracer.WriteLine(MasterInstance.InternalName, "error loading error destination settings: " + ex.ToString());
              }
            }
          }
          else if (node.LocalName == cstBackupConditionScript)
          {
            // If the element is absent, the script keeps its prior value, the empty default for a
            // fresh instance.
            BackupConditionScript = node.InnerText;
          }
          else if (node.LocalName == cstDestinationBackup)
          {
            if (node.Attributes["format"] != null)
            {
              try
              {
                FileNamerBackup.ImportFromXmlElementLegacy((XmlElement)node);
              }
              catch
              { }
            }
            else
            {
              try
              {
                FileNamerBackup.ImportFromXmlElement((XmlElement)node);
              }
              catch
              { }
            }
          }
          else if (node.LocalName == cstCounter)
          {
            XmlElement xml = (XmlElement)node;
            try
            {
              // The three attributes are read in order inside one try, so a missing or malformed
              // one stops the rest; for example, if "min" is missing, "reset" is already updated
              // while "min" and "max" keep their previous values.
              AutomaticReset = Convert.ToBoolean(xml.Attributes["reset"].InnerText);
              if (Tracer.TraceSwitch.TraceVerbose)
                Tracer.WriteLine(MasterInstance.InternalName, "load reset value=" + AutomaticReset.ToString());
              AutomaticResetMin = Convert.ToInt64(xml.Attributes["min"].InnerText);
              if (Tracer.TraceSwitch.TraceVerbose)
                Tracer.WriteLine(MasterInstance.InternalName, "load min value=" + AutomaticResetMin.ToString());
              AutomaticResetMax = Convert.ToInt64(xml.Attributes["max"].InnerText);
              if (Tracer.TraceSwitch.TraceVerbose)
                Tracer.WriteLine(MasterInstance.InternalName, "load max value=" + AutomaticResetMax.ToString());
            }
            catch
            { }
          }
        }
			}
		}
		
    /// <summary>
    /// exports settings to xml element structure.
    /// </summary>
    /// <param name="parentElement"></param>
    public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
		{
      base.ExportToXmlElements(doc, parentElement);
      List<XmlElement> elements = new List<XmlElement>();

      XmlAttribute xmlAttribute;
      // The order is Destination, DestinationError, DestinationBackup, the optional script, then
      // Counter.
      XmlElement destinationElement = doc.CreateElement(cstDestination);
      FileNamer.ExportToXmlElement(doc, destinationElement);
      elements.Add(destinationElement);

      XmlElement destinationErrorElement = doc.CreateElement(cstDestinationError);
      FileNamerAlt.ExportToXmlElement(doc, destinationErrorElement);
      elements.Add(destinationErrorElement);

      XmlElement destinationBackupElement = doc.CreateElement(cstDestinationBackup);
      FileNamerBackup.ExportToXmlElement(doc, destinationBackupElement);
      elements.Add(destinationBackupElement);

      // A blank or whitespace-only script is not written, which import reads back as the default
      // empty script.
      if (!string.IsNullOrWhiteSpace(BackupConditionScript))
      {
        XmlElement backupConditionScriptElement = doc.CreateElement(cstBackupConditionScript);
        backupConditionScriptElement.InnerText = BackupConditionScript;
        elements.Add(backupConditionScriptElement);
      }

      var counterElement = doc.CreateElement(cstCounter);
      xmlAttribute = doc.CreateAttribute("reset");
      // Boolean ToString gives "True" or "False", which Convert.ToBoolean accepts on import.
      xmlAttribute.InnerText = AutomaticReset.ToString();
      counterElement.Attributes.Append(xmlAttribute);
      xmlAttribute = doc.CreateAttribute("min");
      xmlAttribute.InnerText = AutomaticResetMin.ToString();
      counterElement.Attributes.Append(xmlAttribute);
      xmlAttribute = doc.CreateAttribute("max");
      xmlAttribute.InnerText = AutomaticResetMax.ToString();
      counterElement.Attributes.Append(xmlAttribute);
      elements.Add(counterElement);

      return elements.ToArray();
		}
	}
}
