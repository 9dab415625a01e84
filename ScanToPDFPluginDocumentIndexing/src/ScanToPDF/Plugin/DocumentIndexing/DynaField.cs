/*
 * Holds the definition of one index field, read from a single XML element: its type, prompt,
 * mandatory flag, validation pattern and message, default formats, casing and height. SetDefaults
 * runs first, so any attribute that is missing or fails to parse leaves a known default instead.
 * Each optional conversion is wrapped in an empty catch for this reason. FormControl and FormLabel
 * start as null and are not set in this class, and the element's inner XML is kept unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using ScanToPDF;

namespace ScanToPDF.Plugin.DocumentIndexing
{
  public class DynaField
  {
    public enum FieldType
    {
      TextBox,
      CheckBox,
      ListBox,
      DropDownList,
      DropDownCombo,
      DropDownSimple,
      Label,
      Date,
      TreeView
    }

    /// <summary>
    /// The element's tag name is used as the field name, not an attribute.
    /// </summary>
    internal string Name { get; private set; }
    internal bool IncludeInPDFMetaData { get; private set; }
    internal string Prompt { get; private set; }

    internal FieldType fieldType;

    internal bool Mandatory { get; private set; }

    internal string ValidationPattern { get; private set; }
    internal string ValidationError { get; private set; }

    internal string DefaultValueFormat { get; private set; }
    internal string DefaultValueListFormat { get; private set; }

    internal System.Drawing.Point Position { get; private set; }
    internal Size size;
    internal CharacterCasing characterCasing;

    internal string InnerXML { get; private set; }

    internal DynaField(XmlElement element)
    {
      SetDefaults();

      this.Name = element.Name;

      try
      {
        this.IncludeInPDFMetaData = Convert.ToBoolean(ScanToPDFCoreHelper.ReadXmlAttribute(element, "includeinpdfmetadata"));
        }
        catch
        {
        }

      this.Prompt = ScanToPDFCoreHelper.ReadXmlAttribute(element, "Prompt");

      try
      {
        this.Mandatory = Convert.ToBoolean(ScanToPDFCoreHelper.ReadXmlAttribute(element, "Mandatory"));
        }
        catch
        {
        }

      try
      {
        // Parsing ignores case, so "dropdownlist" selects DropDownList. A missing or unknown type
        // raises an exception, and the type stays TextBox.
        this.fieldType = (FieldType)Enum.Parse(typeof(FieldType), ScanToPDFCoreHelper.ReadXmlAttribute(element, "Type"), true);
      }
      catch
      {
      }

      this.ValidationPattern = ScanToPDFCoreHelper.ReadXmlAttribute(element, "Pattern");
      this.ValidationError = ScanToPDFCoreHelper.ReadXmlAttribute(element, "Error");

      this.DefaultValueFormat = ScanToPDFCoreHelper.ReadXmlAttribute(element, "Default");
      this.DefaultValueListFormat = ScanToPDFCoreHelper.ReadXmlAttribute(element, "DefaultList");

      try
      {
        // Accepts the CharacterCasing enum names (Normal, Upper, Lower) in any case; anything else
        // keeps Normal.
        this.characterCasing = (CharacterCasing)Enum.Parse(typeof(CharacterCasing), ScanToPDFCoreHelper.ReadXmlAttribute(element, "CharacterCasing"), true);
      }
      catch
      {
      }


      // Only the height is read; the width stays 0 from Size.Empty. Unlike the conversions above,
      // int.Parse here is not caught, so a non-numeric height throws out of the constructor.
      string height = ScanToPDFCoreHelper.ReadXmlAttribute(element, "Height");
      if (!String.IsNullOrEmpty(height))
        size.Height = int.Parse(height);

      this.InnerXML = element.InnerXml;
    }

    private void SetDefaults()
    {
      Name = string.Empty;
      IncludeInPDFMetaData = false;
      Prompt = string.Empty;
      fieldType = DynaField.FieldType.TextBox;
      Mandatory = false;
      ValidationPattern = string.Empty;
      ValidationError = string.Empty;
      DefaultValueFormat = string.Empty;
      DefaultValueListFormat = string.Empty;
      Position = Point.Empty;
      size = Size.Empty;
      characterCasing = CharacterCasing.Normal;

      FormControl = null;
      FormLabel = null;

      InnerXML = string.Empty;
    }

    /// <summary>
    /// True for every type except CheckBox and Label.
    /// </summary>
    public bool RequiresPromptLabel
    {
      get
      {
        return fieldType == FieldType.TextBox ||
          fieldType == FieldType.ListBox ||
          fieldType == FieldType.DropDownList ||
          fieldType == FieldType.DropDownCombo ||
          fieldType == FieldType.DropDownSimple ||
          fieldType == FieldType.Date ||
          fieldType == FieldType.TreeView;
      }
    }

    internal IDynaControl FormControl;
    internal Label FormLabel;
  }

}
