using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using ScanToPDF.Tests.Save;
using Xunit;

namespace ScanToPDF.Tests.DigitalSignature
{
    /// <summary>
    /// Plug-in 012 DigitalSignature: the saved PDF signed with a certificate from a file or the user's store,
    /// checked with poppler's pdfsig.
    /// </summary>
    public class DigitalSignatureTests
    {
        private static string Run(string folder, string program, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(program, arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// A self-signed certificate and its key as name.pfx (password "secret", in the format Mono reads) and name.cer;
        /// an expired one is valid in January 2020 only.
        /// </summary>
        private static X509Certificate2 MakeCertificate(string folder, string name, string commonName, bool expired = false)
        {
            if (expired)
            {
                File.WriteAllText(Path.Combine(folder, "ca.cnf"), "[ca]\ndefault_ca=d\n[d]\ndatabase=index.txt\nnew_certs_dir=.\nserial=serial\ndefault_md=sha256\npolicy=p\n[p]\ncommonName=supplied\n");
                File.WriteAllText(Path.Combine(folder, "index.txt"), string.Empty);
                File.WriteAllText(Path.Combine(folder, "serial"), "01\n");
                Run(folder, "openssl", "req -new -newkey rsa:2048 -nodes -keyout " + name + ".key -out " + name + ".csr -subj \"/CN=" + commonName + "\"");
                Run(folder, "openssl", "ca -batch -selfsign -config ca.cnf -keyfile " + name + ".key -in " + name + ".csr -out " + name + ".pem -startdate 20200101000000Z -enddate 20200201000000Z");
            }
            else
                Run(folder, "openssl", "req -x509 -newkey rsa:2048 -nodes -days 30 -keyout " + name + ".key -out " + name + ".pem -subj \"/CN=" + commonName + "\"");
            Run(folder, "openssl", "pkcs12 -export -legacy -passout pass:secret -inkey " + name + ".key -in " + name + ".pem -out " + name + ".pfx");
            Run(folder, "openssl", "x509 -in " + name + ".pem -outform der -out " + name + ".cer");
            return new X509Certificate2(Path.Combine(folder, name + ".cer"));
        }

        /// <summary>
        /// Puts the certificate in the user's personal store, its key where Mono's store finds it (certmgr).
        /// </summary>
        private static void AddToUserStore(string folder, string name, X509Certificate2 certificate)
        {
            Run(folder, "certmgr", "-importKey -c -p secret My " + name + ".pfx");
            X509Store store = new X509Store(StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(certificate);
            store.Close();
        }

        private static dynamic PlugIn(TestProgram program)
        {
            return program.Core.PlugInCollection["DigitalSignature"].ActivatedInstance;
        }

        private static SaveCancellationReason SaveCancelled(TestProgram program, string name)
        {
            SaveCancellationReason reason = SaveCancellationReason.None;
            program.Core.plugInSaveCancelled += (s, e) => reason = e.Reason;
            string path = program.OutputTo(name);
            program.Core.ImportFileList(0, new[] { program.WriteImage("page.png", 192, 288, System.Drawing.Imaging.ImageFormat.Png) });
            Assert.False(program.Core.Save(ScanToPDFCommand.Save));
            Assert.False(File.Exists(path));
            return reason;
        }

        [Fact]
        public void SavedPdfIsSignedWithTheCertificateFileAndTheSettingsDetails()
        {
            using (TestProgram.KeepSettings())
            {
                TestProgram.EnablePlugIns("DigitalSignature");
                string folder = Path.Combine(Path.GetTempPath(), "ScanToPDFTests", Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                MakeCertificate(folder, "signer", "Test Signer");
                using (TestProgram program = new TestProgram())
                {
                    // set and saved as the settings page does (the password is kept encoded), read back at the next start
                    dynamic settings = PlugIn(program).PlugInSettings;
                    settings.CertificatePath = Path.Combine(folder, "signer.pfx");
                    settings.CertificatePassword = "secret";
                    settings.Name = "A. Signer";
                    settings.Location = "Office";
                    settings.Reason = "Approved";
                    settings.ContactInfo = "555 0100";
                    PlugIn(program).SaveEditSettings(settings);
                }
                using (TestProgram program = new TestProgram())
                {
                    string path = OutputPlugInTests.ImportAndSave(program, "signed.pdf", 2);

                    string report = Run(program.Folder, "pdfsig", "\"" + path + "\"");
                    Assert.Contains("Signer Certificate Common Name: Test Signer", report);
                    Assert.Contains("Signature is Valid", report);
                    Assert.Contains("Total document signed", report);
                    using (PdfDocument pdf = PdfReader.Open(path, PdfDocumentOpenMode.Import))
                    {
                        PdfDictionary signature = pdf.Internals.GetAllObjects().OfType<PdfDictionary>().Single(d => d.Elements.GetName("/Type") == "/Sig");
                        Assert.Equal("A. Signer", signature.Elements.GetString("/Name"));
                        Assert.Equal("Office", signature.Elements.GetString("/Location"));
                        Assert.Equal("Approved", signature.Elements.GetString("/Reason"));
                        Assert.Equal("555 0100", signature.Elements.GetString("/ContactInfo"));
                    }
                }
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void StoreCertificateIsFoundByThumbprintOnlyWhileTimeValid()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("DigitalSignature"))
                {
                    X509Certificate2 valid = MakeCertificate(program.Folder, "valid", "Store Signer");
                    AddToUserStore(program.Folder, "valid", valid);
                    dynamic settings = PlugIn(program).PlugInSettings;
                    settings.GetFromStore = true;
                    settings.X509FindCriteria = X509FindType.FindByThumbprint;
                    settings.CertificateStoreAttribute = valid.Thumbprint;

                    string path = OutputPlugInTests.ImportAndSave(program, "store.pdf", 1);

                    Assert.Contains("Signer Certificate Common Name: Store Signer", Run(program.Folder, "pdfsig", "\"" + path + "\""));
                }
                using (TestProgram program = new TestProgram())
                {
                    X509Certificate2 expired = MakeCertificate(program.Folder, "expired", "Expired Signer", true);
                    AddToUserStore(program.Folder, "expired", expired);
                    dynamic settings = PlugIn(program).PlugInSettings;
                    settings.GetFromStore = true;
                    settings.X509FindCriteria = X509FindType.FindByThumbprint;
                    settings.CertificateStoreAttribute = expired.Thumbprint;

                    Assert.Equal(SaveCancellationReason.PlugInCancelled, SaveCancelled(program, "expired.pdf"));
                }
            }
        }

        [Fact]
        public void WrongCertificatePasswordCancelsTheSave()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("DigitalSignature"))
                {
                    MakeCertificate(program.Folder, "signer", "Test Signer");
                    dynamic settings = PlugIn(program).PlugInSettings;
                    settings.CertificatePath = Path.Combine(program.Folder, "signer.pfx");
                    settings.CertificatePassword = "wrong";

                    Assert.Equal(SaveCancellationReason.PlugInCancelled, SaveCancelled(program, "unsigned.pdf"));
                }
            }
        }
    }
}
