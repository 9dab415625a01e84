/*
 * Holds the auto-rotate options (angle, which page orientations to rotate, and an optional
 * condition) and converts them to and from XML child elements. The constructor applies defaults
 * first, so any element missing on import keeps its default value. Export writes the same three
 * element names that import reads, so a saved set loads back unchanged.
 */
using System;
using System.Linq;
using System.Xml;

namespace ScanToPDF.Plugin.AutoRotate
{

   public class AutoRotateSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>
   {

      /// <summary>
      /// The plugin counts as enabled only when an angle is set; an angle of 0 means the page is
      /// left as it is.
      /// </summary>
      public bool Enabled => RotationAngle != 0;

      private const String STR_Rotation = "Rotation";
      private const String STR_RotationMode = "RotationMode";
      private const String STR_RotationCondition = "Condition";

      public Int32 RotationAngle;
      public RotationMode RotationMode = RotationMode.RotateAll;
      public String RotationCondition = String.Empty;

      public AutoRotateSettings(PlugInMain plugInMain) :
         base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
      {
         this.SetDefaults();
      }

      public override void SetDefaults()
      {
         base.SetDefaults();

         RotationAngle = 0;
         RotationMode = RotationMode.RotateAll;
      }

      public override IPlugInSettings Create()
      {
         return new AutoRotateSettings(MasterInstance);
      }

      public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
      {
         base.ImportFromXmlElement(doc, element);

         if (element != null)
         {
            // Children are matched by exact name, so unknown elements are ignored, and if a name
            // repeats, the last one wins.
            foreach (XmlElement eltChild in element.OfType<XmlElement>())
            {
               if (eltChild.Name == STR_Rotation)
               {
                  // Int32.Parse throws if the text is not a whole number.
                  RotationAngle = Int32.Parse(eltChild.InnerText);
               }
               else if (eltChild.Name == STR_RotationMode)
               {
                  // Enum.Parse accepts a member name such as RotatePortrait, a comma-separated
                  // list of names, or a number, and throws on an unknown name.
                  RotationMode = (RotationMode)Enum.Parse(typeof(RotationMode), eltChild.InnerText);
               }
               else if (eltChild.Name == STR_RotationCondition)
               {
                  RotationCondition = eltChild.InnerText;
               }
            }
         }
      }

      public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
      {
         base.ExportToXmlElements(doc, parentElement);

         var eltRotation = doc.CreateElement(STR_Rotation);
         eltRotation.InnerText = RotationAngle.ToString();

         var eltRotationMode = doc.CreateElement(STR_RotationMode);
         eltRotationMode.InnerText = RotationMode.ToString();

         var eltRotationCondition = doc.CreateElement(STR_RotationCondition);
         eltRotationCondition.InnerText = RotationCondition.ToString();

         return new [] { eltRotation, eltRotationMode, eltRotationCondition };
      }
   }
}
