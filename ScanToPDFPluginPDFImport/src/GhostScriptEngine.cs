using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace ScanToPDF.Plugin.PDFImport
{
    /// <summary>
    /// Converts a PDF file to images through the Ghostscript library (gsdll: gsdll32/64.dll on Windows, libgs elsewhere
    /// through the plug-in's dllmap), with the output device and settings given.
    /// </summary>
    public class GhostScriptEngine
    {
        private const string GhostscriptDll = "gsdll";

        [DllImport(GhostscriptDll, EntryPoint = "gsapi_revision")]
        private static extern int gsapi_revision(IntPtr revision, int length);

        [DllImport(GhostscriptDll, EntryPoint = "gsapi_new_instance")]
        private static extern int gsapi_new_instance(out IntPtr instance, IntPtr callerHandle);

        [DllImport(GhostscriptDll, EntryPoint = "gsapi_set_stdio")]
        private static extern int gsapi_set_stdio(IntPtr instance, StdioCallBack stdin, StdioCallBack stdout, StdioCallBack stderr);

        [DllImport(GhostscriptDll, EntryPoint = "gsapi_init_with_args")]
        private static extern int gsapi_init_with_args(IntPtr instance, int argc, [In] string[] argv);

        [DllImport(GhostscriptDll, EntryPoint = "gsapi_exit")]
        private static extern int gsapi_exit(IntPtr instance);

        [DllImport(GhostscriptDll, EntryPoint = "gsapi_delete_instance")]
        private static extern void gsapi_delete_instance(IntPtr instance);

        private static readonly object ghostscriptLock = new object();

        public GhostScriptEngine()
        {
            TextAlphaBit = 4;
            GraphicsAlphaBit = 4;
            FirstPageToConvert = -1;
            LastPageToConvert = -1;
            JPEGQuality = 75;
            OutputFormat = "tiff24nc";
            ResolutionX = ResolutionY = 200;
        }

        /// <summary>Threads for rendering; 0: all cores but one.</summary>
        public int RenderingThreads { get; set; }

        public int TextAlphaBit { get; set; }

        public int GraphicsAlphaBit { get; set; }

        /// <summary>One output file a page (the output name then holds %d) instead of one file.</summary>
        public bool OutputToMultipleFile { get; set; }

        /// <summary>First page (from 1) to convert; -1: from the first.</summary>
        public int FirstPageToConvert { get; set; }

        /// <summary>Last page to convert; -1: to the last.</summary>
        public int LastPageToConvert { get; set; }

        public bool FitPage { get; set; }

        public int JPEGQuality { get; set; }

        /// <summary>The Ghostscript output device (tiff24nc, tiffgray, tiffg4, jpeg...).</summary>
        public string OutputFormat { get; set; }

        public int ResolutionX { get; set; }

        public int ResolutionY { get; set; }

        /// <summary>
        /// Whether the Ghostscript library can be loaded (from the folder given, or where the system finds it).
        /// </summary>
        public static bool CheckDll(string folder)
        {
            // the library's revision record holds C longs (8 bytes on 64-bit Linux): room is given for either size
            IntPtr record = Marshal.AllocHGlobal(64);
            try
            {
                return gsapi_revision(record, 64) == 0;
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
            finally
            {
                Marshal.FreeHGlobal(record);
            }
        }

        /// <summary>
        /// Converts the input file into the output file; false (or the error thrown, when throwOnError) when
        /// Ghostscript fails. The callback, when given, receives Ghostscript's messages.
        /// </summary>
        public bool Convert(string inputFile, string outputFile, bool throwOnError, StdioCallBack messages)
        {
            List<string> args = new List<string> { "gs", "-q", "-dNOPAUSE", "-dBATCH", "-dSAFER", "-sDEVICE=" + OutputFormat };
            args.Add(string.Format(CultureInfo.InvariantCulture, "-r{0}x{1}", ResolutionX, ResolutionY));
            args.Add("-dTextAlphaBits=" + TextAlphaBit);
            args.Add("-dGraphicsAlphaBits=" + GraphicsAlphaBit);
            int threads = RenderingThreads > 0 ? RenderingThreads : Math.Max(1, Environment.ProcessorCount - 1);
            args.Add("-dNumRenderingThreads=" + threads);
            args.Add("-dJPEGQ=" + JPEGQuality);
            if (FitPage)
                args.Add("-dPDFFitPage");
            if (FirstPageToConvert > 0)
                args.Add("-dFirstPage=" + FirstPageToConvert);
            if (LastPageToConvert > 0)
                args.Add("-dLastPage=" + LastPageToConvert);
            string output = OutputToMultipleFile
                ? Path.Combine(Path.GetDirectoryName(outputFile), Path.GetFileNameWithoutExtension(outputFile) + "%d" + Path.GetExtension(outputFile))
                : outputFile;
            args.Add("-sOutputFile=" + output);
            args.Add(inputFile);

            int code;
            lock (ghostscriptLock)
            {
                IntPtr instance;
                code = gsapi_new_instance(out instance, IntPtr.Zero);
                if (code == 0)
                {
                    try
                    {
                        if (messages != null)
                            gsapi_set_stdio(instance, null, messages, messages);
                        code = gsapi_init_with_args(instance, args.Count, args.ToArray());
                        int exitCode = gsapi_exit(instance);
                        if (code == 0)
                            code = exitCode;
                    }
                    finally
                    {
                        gsapi_delete_instance(instance);
                    }
                }
            }
            if (code != 0 && throwOnError)
                throw new InvalidOperationException(string.Format("Ghostscript could not convert {0} (error {1})", inputFile, code));
            return code == 0;
        }
    }
}
