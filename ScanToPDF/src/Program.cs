/*
 * Starts the Windows Forms application in one of two ways. If a /multipleinstance or /randomserial
 * switch is present, it always starts a fresh instance. Otherwise a named mutex guards startup,
 * and a second launch only forwards its arguments to the running window. The first instance builds
 * a ScanToPDFCore, embeds the MainFrame in a TabbedMainFrame when the OS and visual styles allow,
 * attaches the UI to the core and runs the message loop. While that loop runs, a
 * ThreadExceptionHandler holding the same core is subscribed to Application.ThreadException. After
 * the loop ends, the code waits for the telemetry upload and may restart the process, releasing
 * the mutex first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Win32Interop.User32;
using ScanToPDF.Core;
using ScanToPDF.UI;
using ScanToPDF.Plugin;
namespace ScanToPDF
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs the main thread to be a single-threaded apartment; without this,
        /// controls and common dialogs that rely on COM can fail.
        /// </summary>
        [STAThread]
        static void Main(string[] Args)
        {
            // Initialize our UI Thread
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            bool multipleInstance = false;
            if (Args != null)
            {
                foreach (string ss in Args)
                {
                    // Matching ignores case, so /MultipleInstance also counts, and either switch
                    // bypasses the single-instance mutex entirely.
                    if ((string.Compare(ss, "/multipleinstance", true) == 0) || (string.Compare(ss, "/randomserial", true) == 0))
                    {
                        multipleInstance = true;
                        break;
                    }
                }
            }
            // Are we allowed to have multiple instances of ScanToPDF launched?
            if (multipleInstance)
            {
                // Always launch a new instance
                LaunchNewInstance(Args);
                return;
            }
            else
            {
                bool FirstInstance = true;
                // The mutex name is the assembly name followed by this identifier, and whichever
                // process creates it first owns it and becomes the running instance.
                using (SingleProgramInstance spi = new SingleProgramInstance("pelsatraScanToPDF"))
                {
                    // A later launch opens no window of its own: it restores and focuses the
                    // existing instance, hands it the command line, then leaves the using block
                    // and exits.
                    if (spi.IsSingleInstance == false)
                    {
                        FirstInstance = false;
                        spi.RaiseOtherProcess(Args);
                    }
                    if (FirstInstance == true)
                    {
                        // The instance object is passed in so it can be disposed before a restart;
                        // otherwise it lives until this using block ends with the application.
                        LaunchNewInstance(Args, spi);
                        FirstInstance = false;
                    }
                    // make sure the sync object stays valid
                    GC.KeepAlive(spi._processSync);
                }
                if (FirstInstance == true)
                {
                    LaunchNewInstance(Args);
                }
            }
        }

        private static void LaunchNewInstance(string[] Args, SingleProgramInstance spi = null)
        {
            // The tabbed frame is used only on Vista or later, when platform invoke is usable and
            // visual styles are active; otherwise the plain MainFrame is the top-level window.
            bool useTabbedView = false;
            if ((EnvironmentHelper.IsVistaOrHigher()))
            {
                if ((EnvironmentHelper.PInvokeOK) && (Application.RenderWithVisualStyles))
                {
                    useTabbedView = true;
                }
            }

            // The core is disposed only after the message loop, any restart handling and the
            // telemetry wait have all finished.
            using (ScanToPDFCore Core = new ScanToPDFCore(ScanToPDFMode.ProgramFirstInstance, Args))
            {
                if (Core != null)
                {
                    MainFrame formScanToPDF = null;
                    TabbedMainFrame formTabbed = null;

                    if (useTabbedView)
                    {
                        formTabbed = new TabbedMainFrame(Core);
                        formTabbed.AeroPeekEnabled = true;
                    }

                    try
                    {
                        // MainFrame receives the tabbed frame, which may be null, and is
                        // registered as a resource supplier before being embedded as the main tab;
                        // both frames start hidden so nothing appears before Application.Run.
                        formScanToPDF = new MainFrame(Core, formTabbed);
                        Core.ResourceSuppliers.Add(formScanToPDF);
                        if (formTabbed != null)
                        {
                            formScanToPDF.Visible = false;
                            formTabbed.Visible = false;
                            if (EnvironmentHelper.IsWin10())
                            {
                                formTabbed.AeroPeekEnabled = false;
                            }
                            formTabbed.AddMainTab(formScanToPDF);
                        }

                    }
                    catch (Exception exx)
                    {
                        // A construction failure is only reported; with no MainFrame the method
                        // returns without running a message loop, so the process ends.
                        MessageBox.Show(exx.Message);
                    }

                    if (formScanToPDF == null)
                    {
                        return;
                    }

                    // The tabbed frame, when present, is the window given to Application.Run,
                    // since the MainFrame then lives inside it as a tab.
                    Form MainWindow = ((formTabbed == null) ? (Form)formScanToPDF : (Form)formTabbed);
                    string pp = Path.GetFileNameWithoutExtension(ScanToPDFCore.GetPathFromAssembly(Assembly.GetExecutingAssembly()));
                    // The about box is shown at startup only when the executable's file name
                    // without extension is exactly one of these four names; the comparison is
                    // case-sensitive.
                    if (pp == "ScanToPDF" || pp == "ScanToEmail" || pp == "ScanToPDF32" || pp == "ScanToPDFx64")
                    {
                        formScanToPDF.ExecuteCommand(UICommand.ShowAboutBox);
                    }
                    // If attaching the UI fails, no loop runs and the method falls through to
                    // dispose the core.
                    if (Core.AttachUI(formScanToPDF, true))
                    {
                        ThreadExceptionHandler t = new ThreadExceptionHandler(Core);
                        Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(t.Application_ThreadException);
                        // Begin to run the application
                        Application.Run(MainWindow);

                        // Unsubscribe. (Not necessary, but good practice.)
                        Application.ThreadException -= new ThreadExceptionEventHandler(t.Application_ThreadException);

                        // The mutex is released here because Application.Restart starts the new
                        // process before this one exits; a still-owned mutex would make the new
                        // process treat itself as a second instance and only forward its
                        // arguments.
                        if (formScanToPDF.IsRestarting == true)
                        {
                            // Dispose the SingleInstance, otherwise the new instance of ScanToPDF won't run properly
                            if (spi != null)
                            {
                                spi.Dispose();
                                spi = null;
                            }
                            // fall through...
                        }
                        else
                        {
                            if (formTabbed != null)
                            {
                                // A graceful exit is requested explicitly only when the tabbed
                                // frame was used.
                                Core.ExitApplication(TerminationMode.Graceful);
                            }
                        }

                        if (Core.TelemetryUploadTask != null)
                        {
                            // Blocking on the upload keeps the process alive until pending
                            // telemetry finishes, both on a normal exit and before a restart.
                            Core.TelemetryUploadTask.Wait();
                        }
                        if (formScanToPDF.IsRestarting == true)
                        {
                            // Start a new instance of the application
                            Application.Restart();
                        }
                        // Application has stopped...
                    }
                }
            }
        }
        /// <summary>
        /// Routes unhandled UI-thread exceptions either to a dialog or, for unattended runs, to an
        /// immediate exit; it holds the core only to read its Unattended flag.
        /// </summary>
        internal class ThreadExceptionHandler
        {
            // this is the core in use
            private ScanToPDFCore scanToPDFCore;

            public ThreadExceptionHandler(ScanToPDFCore parent)
            {
                this.scanToPDFCore = parent;
            }


            // Handle the UI exceptions by showing a dialog box, and asking the user whether
            // or not they wish to abort execution.
            public void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
            {
                // In unattended mode no dialog is shown, so nothing blocks waiting for user input
                // and the application exits at once.
                if (!scanToPDFCore.Unattended)
                {
                    try
                    {
                        // Retry and Ignore both return without action, so the message loop keeps
                        // running after the exception.
                        if (ShowThreadExceptionDialog(e.Exception) == DialogResult.Abort)
                        {
                            // let's exit the application when the user selects the ABORT button
                            Application.Exit();
                        }
                    }
                    catch
                    {
                        // If the detailed dialog itself throws, a minimal message is attempted and
                        // the finally exits the application even if that also fails.
                        try
                        {
                            MessageBox.Show("Fatal Error", "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        finally
                        {
                            Application.Exit();
                        }
                    }
                }
                else
                {
                    Application.Exit();
                }
            }

            // Shows an error dialog to the user when an unhandled exception occurs
            private DialogResult ShowThreadExceptionDialog(Exception ex)
            {
                // The null-conditional operators cover a missing TargetSite, which then shows as
                // an empty section.
                return MessageBox.Show("Unhandled Exception:\n\n" + ex.Message + "\n\n" + ex.GetType()?.ToString() + "\n\nTarget Site:\n" + ex.TargetSite?.ToString() + "\n\nStack Trace:\n" + ex.StackTrace,
                                "Application Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
            }
        }
    }
}
