/*
 * Attaches a rotation handler to the host's bitmap and file capture events while the plugin is
 * loaded, and detaches it on unload. For each captured page the handler filters by trigger and by
 * whether a condition is set. It then checks the page's orientation against the rotation mode,
 * evaluates any condition against that page, and rotates by the configured angle.
 */
using System;
using System.Drawing;
using System.Reflection;
using ScanToPDF.Plugin.AutoRotate;
using static ScanToPDF.ScanToPDFModule;
using ScanToPDF.UI;

// ReSharper disable once CheckNamespace
namespace ScanToPDF.Plugin.AutoRotate
{
   public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<AutoRotateSettings, AutoRotateSettingsPage, PlugInMain>, IScanToPDFPlugInSettings
   {

      public PlugInMain()
         : base(
            Assembly.GetExecutingAssembly(), "AutoRotate",
            "Auto rotate", ScanToPDFModuleID.PostprocessingModulePriority1, true, true)
      { }

      public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
      {
         base.Load(sender, plugInLoadEventArgs);

         // Settings are assigned before the handlers are attached, so the handler never runs
         // without settings.
         this.PlugInSettings = new AutoRotateSettings(this);

         plugInLoadEventArgs.ScanToPDFInstance.plugInBitmapCapture += this.RotatePage;
         plugInLoadEventArgs.ScanToPDFInstance.plugInFileCapture += this.RotatePage;
      }

      public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
      {
         base.Unload(sender, plugInUnloadEventArgs);

         // Removes the same delegates added in Load; otherwise the host would keep calling into
         // the unloaded plugin.
         plugInUnloadEventArgs.ScanToPDFInstance.plugInBitmapCapture -= this.RotatePage;
         plugInUnloadEventArgs.ScanToPDFInstance.plugInFileCapture -= this.RotatePage;
      }

      public IPropertyPage[] PropertyPages
      {
         get
         {
            // Reuses the cached page while it is still valid and builds a new one otherwise.
            if (!this.SettingsPageValid)
            {
               this.PropertyPage = new AutoRotateSettingsPage(this);
            }

            return new IPropertyPage[] { this.PropertyPage };
         }
      }

      private void RotatePage(Object sender, ImageEventArgs e)
      {
         if (!IsActive || e.EventTriggerId == EventTriggerId.OledragDrop)
         {
            if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
            {
               ScanToPDFInstance.WriteLine(InternalName, $"Plugin disabled -> Skip [Rotation] ({e.ScanToPDFInstance.DocumentProfile})");
            }
            return;
         }

         // Splits the work between the two event paths. With no condition, only events other than
         // OnPage go on. With a condition, only OnPage events go on, because there the condition
         // can see the page.
         if (string.IsNullOrEmpty(PlugInSettings.RotationCondition))
         {
            if (e.EventTriggerId == EventTriggerId.OnPage)
            {
               // Rotation on page has no condition
               return;
            }
         }
         else
         {
            if (e.EventTriggerId != EventTriggerId.OnPage)
            {
               // Rotation on file has a condition but a condition cannot be checked if we are not on page
               return;
            }
         }

         var rotate = false;
         if (e.Page.Bitmap != null)
         {
            // A square page counts as portrait. Example: a page 3508 wide and 2480 high is
            // landscape; with mode RotatePortrait, 0x01 & 0x02 is 0 and the portrait test needs
            // !landscape, so rotate stays false.
            bool landscape = e.Page.Bitmap.Height < e.Page.Bitmap.Width;
            rotate =
               PlugInSettings.RotationMode == RotationMode.RotateAll ||
               (PlugInSettings.RotationMode & RotationMode.RotateLandscape) != 0 && landscape ||
               (PlugInSettings.RotationMode & RotationMode.RotatePortrait) != 0 && !landscape;
         }

         if (rotate) 
         {
            if (!string.IsNullOrEmpty(PlugInSettings.RotationCondition))
            {
               var expressionParser = ScanToPDFInstance.GetExpressionParser(PlugInSettings.RotationCondition);

               // Clearing the document context makes the condition evaluate against this page
               // alone.
               expressionParser.ContextualDocument = null;
               expressionParser.ContextualPage = e.Page;

               if (!expressionParser.TryParseCondition(out rotate))
               {
                  if (ScanToPDFInstance.TraceSwitch.TraceError)
                  {
                     ScanToPDFInstance.WriteLine(this.InternalName, "Error parsing condition: " + PlugInSettings.RotationCondition);
                  }

                  // A condition that fails to parse does not block rotation; the page is rotated
                  // as if no condition were set.
                  rotate = true;
               }

               if (!rotate)
               {
                  if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                  {
                     ScanToPDFInstance.WriteLine(this.InternalName, "Rotation condition is false -> Skip");
                  }
               }
            }
         }

         if (rotate)
         {
            var rotationFlip = RotateFlipType.RotateNoneFlipNone;

            // Any angle other than 90, 180 or 270, such as 45 read from XML, leaves
            // RotateNoneFlipNone in place.
            switch (PlugInSettings.RotationAngle)
            {
               case 90:
                  rotationFlip = RotateFlipType.Rotate90FlipNone;
                  break;
               case 180:
                  rotationFlip = RotateFlipType.Rotate180FlipNone;
                  break;
               case 270:
                  rotationFlip = RotateFlipType.Rotate270FlipNone;
                  break;
               case 0:
                  // nothing
                  break;
            }

            // Any exception from rotating is swallowed, so it does not propagate to the capture
            // event that called this handler.
            try
            {
               e.Page.Rotate(rotationFlip, false);
            }
            catch
            {
               // NOP
            }
         }
      }
   }
}
