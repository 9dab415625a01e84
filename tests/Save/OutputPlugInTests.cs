using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using ScanToPDF.Tests.PlugIns;
using Xunit;

namespace ScanToPDF.Tests.Save
{
    /// <summary>
    /// What the plug-ins 030 PDFMetadata and 034 Transparency and the PDF hooks put into the saved file,
    /// read back with PDFsharp.
    /// </summary>
    public class OutputPlugInTests
    {


        /// <summary>
        /// Imports pages of two by three inches (a white page with a black bar) and saves them to name in the test's folder.
        /// </summary>
        internal static string ImportAndSave(TestProgram program, string name, int pageCount)
        {
            string path = program.OutputTo(name);
            program.Core.ImportFileList(0, Enumerable.Range(0, pageCount)
                .Select(i => program.WriteImage("page" + i + ".png", 192, 288, ImageFormat.Png)).ToArray());
            Assert.True(program.Core.Save(ScanToPDFCommand.Save));
            return path;
        }

        [Fact]
        public void PDFMetadataFieldsAndExpandedDocumentInformationReachTheFile()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("PDFMetadata"))
                {
                    dynamic settings = ((dynamic)program.Core.PlugInCollection["PDFMetadata"].ActivatedInstance).PlugInSettings;
                    XmlDocument xml = new XmlDocument();
                    xml.LoadXml("<PDFMetadata><XMPVariables><Department>Accounts</Department><Client>Client {Client}</Client>"
                        + "<Doc>Doc {GetFileNameWithoutExtension(OutputFilePath)}</Doc></XMPVariables></PDFMetadata>");
                    settings.ImportFromXmlElement(xml, xml.DocumentElement);
                    program.Core.GlobalVars.Write("Client", "ACME");
                    program.Core.CoreSettings.PDFPreferences.title = "Scan of {GetFileNameWithoutExtension(OutputFilePath)}";

                    foreach (string name in new[] { "meta1", "meta2" })
                    {
                        string path = ImportAndSave(program, name + ".pdf", 1);

                        using (PdfDocument pdf = PdfReader.Open(path, PdfDocumentOpenMode.Import))
                        {
                            Assert.Equal("Accounts", pdf.Info.Elements.GetString("/Department"));
                            Assert.Equal("Client ACME", pdf.Info.Elements.GetString("/Client"));
                            Assert.Equal("Doc " + name, pdf.Info.Elements.GetString("/Doc"));
                            Assert.Equal("Scan of " + name, pdf.Info.Title);
                        }
                    }
                }
            }
        }

        [Fact]
        public void TransparencyColourRangeMasksTheImages()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("Transparency"))
                {
                    // set and saved as the settings page does, read back at the next start
                    dynamic plugIn = program.Core.PlugInCollection["Transparency"].ActivatedInstance;
                    dynamic settings = plugIn.PlugInSettings;
                    settings.TransparencyColorStart = Color.FromArgb(240, 230, 220);
                    settings.TransparencyColorEnd = Color.FromArgb(250, 255, 245);
                    plugIn.SaveEditSettings(settings);
                }
                using (TestProgram program = new TestProgram())
                {
                    string path = ImportAndSave(program, "transparent.pdf", 2);

                    using (PdfDocument pdf = PdfReader.Open(path, PdfDocumentOpenMode.Import))
                    {
                        Assert.Equal(2, pdf.PageCount);
                        foreach (PdfPage page in pdf.Pages)
                        {
                            PdfDictionary xObjects = page.Resources.Elements.GetDictionary("/XObject");
                            PdfDictionary image = xObjects.Elements.Keys.Select(k => xObjects.Elements.GetDictionary(k))
                                .Single(d => d.Elements.GetName("/Subtype") == "/Image");
                            PdfArray mask = image.Elements.GetArray("/Mask");
                            Assert.Equal(new[] { 240, 250, 230, 255, 220, 245 }, mask.Elements.Select(e => ((PdfInteger)e).Value).ToArray());
                        }
                    }
                }
            }
        }

        [Fact]
        public void TransparencyDisabledLeavesTheImagesUnmasked()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("Transparency"))
                {
                    ((dynamic)program.Core.PlugInCollection["Transparency"].ActivatedInstance).PlugInSettings.Enabled = false;

                    string path = ImportAndSave(program, "opaque.pdf", 1);

                    using (PdfDocument pdf = PdfReader.Open(path, PdfDocumentOpenMode.Import))
                    {
                        PdfDictionary xObjects = pdf.Pages[0].Resources.Elements.GetDictionary("/XObject");
                        Assert.All(xObjects.Elements.Keys, k => Assert.Null(xObjects.Elements.GetDictionary(k).Elements["/Mask"]));
                    }
                }
            }
        }

        [Fact]
        public void BookmarkStampAndSignatureHooksAreRaisedInOrderWhileThePdfIsBuilt()
        {
            using (TestProgram program = new TestProgram())
            {
                List<string> calls = new List<string>();
                program.Core.plugInPDFPageBookmarking += (s, e) => calls.Add(e.EventTriggerId + ":" + e.PageNumber + (e.Page != null ? "+page" : string.Empty) + (e.DocumentProducer is Vallator.ToolKit.PDF.PDFProducer ? "" : "!"));
                program.Core.plugInPDFPageStamping += (s, e) => calls.Add("Stamp:" + e.PageNumber + (e.Page != null ? "+page" : string.Empty));
                program.Core.plugInPDFDigitalSignature += (s, e) => calls.Add("Sign:" + e.PDFDocument.Pages.Count);

                ImportAndSave(program, "hooks.pdf", 2);

                Assert.Equal(new[] { "StartDocument:0", "Stamp:1+page", "PageDone:1+page", "Stamp:2+page", "PageDone:2+page", "EndDocument:0", "Sign:2" }, calls);
            }
        }

        [Fact]
        public void SignatureThatCannotBeMadeCancelsTheSaveAndKeepsTheBatch()
        {
            using (TestProgram program = new TestProgram())
            {
                string path = program.OutputTo("unsigned.pdf");
                SaveCancellationReason reason = SaveCancellationReason.None;
                program.Core.plugInPDFDigitalSignature += (s, e) => e.Cancel = true;
                program.Core.plugInSaveCancelled += (s, e) => reason = e.Reason;
                program.Core.ImportFileList(0, new[] { program.WriteImage("page.png", 192, 288, ImageFormat.Png) });

                Assert.False(program.Core.Save(ScanToPDFCommand.Save));

                Assert.False(File.Exists(path));
                Assert.Equal(SaveCancellationReason.PlugInCancelled, reason);
                Assert.Single(program.Core.CapturedPageCollection);
            }
        }
    }
}
