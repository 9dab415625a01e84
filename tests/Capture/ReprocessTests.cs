using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using ScanToPDF.Plugin;
using Xunit;

namespace ScanToPDF.Tests.Capture
{
    /// <summary>
    /// Reprocess capture runs the batch's pages through the plug-ins' capture work again (004 AutoRotate).
    /// </summary>
    public class ReprocessTests
    {
        [Fact]
        public void ReprocessRotatesThePagesAgain()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("AutoRotate"))
                {
                    dynamic settings = ((dynamic)program.Core.PlugInCollection["AutoRotate"].ActivatedInstance).PlugInSettings;
                    settings.RotationAngle = 90;
                    settings.RotationMode = (dynamic)Enum.Parse(settings.RotationMode.GetType(), "RotateAll");
                    program.Core.ImportFileList(0, new[] { program.WriteImage("portrait.png", 60, 90, ImageFormat.Png) });
                    Assert.Equal(new Size(90, 60), program.Core.CapturedPageCollection[0].ReadBitmapFromFile().Size);

                    program.Core.QueueCommand(ScanToPDFCommand.ReprocessCapture);

                    Assert.Equal(new Size(60, 90), program.Core.CapturedPageCollection.Single().ReadBitmapFromFile().Size);
                    Assert.True(program.Core.IsIdleOrWaitingForSave);
                }
            }
        }
    }
}
