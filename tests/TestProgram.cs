using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ScanToPDF.Core;
using ScanToPDF.UI;

namespace ScanToPDF.Tests
{
    /// <summary>
    /// The core and the main window joined as Program.Main joins them, without the message loop;
    /// message boxes are silenced. Files go to a folder of the test's own.
    /// </summary>
    public sealed class TestProgram : IDisposable
    {
        public TestProgram(params string[] args)
        {
            Folder = Path.Combine(Path.GetTempPath(), "ScanToPDFTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Core = new ScanToPDFCore(ScanToPDFMode.ProgramFirstInstance, args);
            Core.Silent = true;
            MainFrame = new MainFrame(Core, null);
            Core.ResourceSuppliers.Add(MainFrame);
            Core.AttachUI(MainFrame, true);
        }

        public ScanToPDFCore Core { get; private set; }

        public MainFrame MainFrame { get; private set; }

        public string Folder { get; private set; }

        /// <summary>
        /// Writes an image file of the size given, white with a black bar whose width tells the images apart.
        /// </summary>
        public string WriteImage(string name, int width, int height, ImageFormat format, int bar = 10)
        {
            string path = Path.Combine(Folder, name);
            using (Bitmap bitmap = MakeBitmap(width, height, bar))
                bitmap.Save(path, format);
            return path;
        }

        /// <summary>
        /// Names the output of the saves to come (as a naming plug-in does, no Save dialog): the file named in the test's folder.
        /// </summary>
        public string OutputTo(string name)
        {
            string path = Path.Combine(Folder, name);
            Core.plugInGetOutputPath += (s, e) => { e.Document.OutputFilePath = path; e.JobDoneByPlugIn = true; };
            return path;
        }

        /// <summary>
        /// Saves the batch as the file named in the test's folder (a plug-in names the output) and reads back its page widths.
        /// </summary>
        public double[] SaveAndReadPageWidths(string name)
        {
            string path = OutputTo(name);
            if (!Core.Save(ScanToPDF.Plugin.ScanToPDFCommand.Save))
                return null;
            using (PdfSharp.Pdf.PdfDocument pdf = PdfSharp.Pdf.IO.PdfReader.Open(path, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<PdfSharp.Pdf.PdfPage>(pdf.Pages), p => p.Width.Point));
        }

        public static Bitmap MakeBitmap(int width, int height, int bar)
        {
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                if (bar > 0)
                    g.FillRectangle(Brushes.Black, width / 4, height / 4, bar, height / 2);
            }
            return bitmap;
        }

        /// <summary>
        /// The value of a private field of a window or page, read as the tests reach into the program's forms.
        /// </summary>
        public static object Field(object o, string name)
        {
            return o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);
        }

        private static string CommonFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ScanToPDFCore.ProductName); }
        }

        /// <summary>
        /// Keeps the program's settings folders as they are until the snapshot is disposed.
        /// </summary>
        public static PlugIns.SettingsSnapshot KeepSettings()
        {
            string common = CommonFolder;
            string user = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ScanToPDFCore.ProductName);
            return new PlugIns.SettingsSnapshot(common, user);
        }

        /// <summary>
        /// Enables the optional modules of the plug-ins folder in the application settings.
        /// </summary>
        public static void EnablePlugIns(params string[] names)
        {
            using (TestProgram setup = new TestProgram())
            {
                setup.Core.AppSettings.PlugInPaths = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(names, n => Path.Combine("PlugIns", n + ".xtm")));
                setup.Core.SaveSettings();
            }
        }

        /// <summary>
        /// Starts the program (with the command line given) with the optional module enabled and the plug-in's settings
        /// read from the XML given (its element's content, as the settings file holds it), when there is one.
        /// </summary>
        public static TestProgram WithPlugIn(string name, string settings = null, params string[] args)
        {
            EnablePlugIns(name);
            TestProgram program = new TestProgram(args);
            Xunit.Assert.True(program.Core.PlugInCollection[name].Loaded);
            if (settings != null)
            {
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                xml.LoadXml("<" + name + ">" + settings + "</" + name + ">");
                ((dynamic)program.Core.PlugInCollection[name].ActivatedInstance).PlugInSettings.ImportFromXmlElement(xml, xml.DocumentElement);
            }
            return program;
        }

        /// <summary>
        /// Opens View > Options and runs the steps once its pages are loaded; the steps end the dialog (OK or Cancel).
        /// </summary>
        public void InOptions(Action<Vallator.Gui.OptionsDialog.OptionsDialog> steps)
        {
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    OptionsForm options = Application.OpenForms.OfType<OptionsForm>().FirstOrDefault();
                    var dialog = options == null ? null : (Vallator.Gui.OptionsDialog.OptionsDialog)Field(options, "optionsDialog");
                    if (dialog == null || (bool)Field(dialog, "isLoading"))
                        return;
                    timer.Stop();
                    steps(dialog);
                };
                timer.Start();
                MainFrame.ShowOptions(MainFrame, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs the action with the program's message boxes shown, each closed at once; returns their texts.
        /// </summary>
        public List<string> Messages(Action action)
        {
            List<string> messages = new List<string>();
            Core.Silent = false;
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().FullName.Contains("MessageBox")).ToList())
                    {
                        messages.Add(string.Join("\n", form.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                            .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(form)).Where(t => t != null)));
                        form.Close();
                    }
                };
                timer.Start();
                try
                {
                    action();
                }
                finally
                {
                    Core.Silent = true;
                }
            }
            return messages;
        }

        public void Dispose()
        {
            MainFrame.Dispose();
            Core.Dispose();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
