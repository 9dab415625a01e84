/*
 * Binds the four Leptonica calls the plugin uses to read an image, deskew it, write it and free
 * it, and locates the native library before any of them runs. Initialise must be called first.
 * Where P/Invoke is available it loads the DLL from an architecture-specific subfolder of the
 * plugin folder; otherwise it only checks that the library can be bound. Its result tells the
 * caller whether the engine is usable.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

using ScanToPDF.Core.Kernel32;

namespace ScanToPDF.Plugin.PageDeskew
{
    /// <summary>
    /// Public calls to Leptonica library (http://leptonica.org/)
    /// </summary>
    internal static class Leptonica
    {
	    // Leptonica DLL folder keyword,
		private const string STR_Leptonicax86Folder = "Leptonica\\x86";
		private const string STR_Leptonicax64Folder = "Leptonica\\x64";
        
        public static readonly string Version = "1.68";
        
        /// <summary>
        /// Must match the name in every DllImport attribute, so the module loaded by Initialise is
        /// the one the imports bind to.
        /// </summary>
        private const string dllName = "liblept168.dll";
        
        //
        // Public methods exported by DLL
        //
		[DllImport ("liblept168.dll", CallingConvention=CallingConvention.Cdecl)]
        public static extern IntPtr pixRead(string fileName);
        
		[DllImport ("liblept168.dll", CallingConvention=CallingConvention.Cdecl)]
        public static extern IntPtr pixDeskew(IntPtr pixPtr, int flag);
        
		[DllImport ("liblept168.dll", CallingConvention=CallingConvention.Cdecl)]
        public static extern IntPtr pixWrite(string fileName, IntPtr pixPtr, int v);
        
		[DllImport ("liblept168.dll", CallingConvention=CallingConvention.Cdecl)]
        public static extern void pixDestroy(ref IntPtr ptr);
           
        /// <summary>
        /// Leptonica file formats used by pixRead (numbered as liblept5, 1.82, numbers them)
        /// </summary>
        public enum FileFormat
        {
            IFF_UNKNOWN       = 0,
            IFF_BMP           = 1,
            IFF_JFIF_JPEG     = 2,
            IFF_PNG           = 3,
            IFF_TIFF          = 4,
            IFF_TIFF_PACKBITS = 5,
            IFF_TIFF_RLE      = 6,
            IFF_TIFF_G3       = 7,
            IFF_TIFF_G4       = 8,
            IFF_TIFF_LZW      = 9,
            IFF_TIFF_ZIP      = 10,
            IFF_PNM           = 11,
            IFF_PS            = 12,
            IFF_GIF           = 13,
            IFF_JP2           = 14,
            IFF_WEBP          = 15,
            IFF_LPDF          = 16,
            IFF_TIFF_JPEG     = 17,
            /// <summary>
            /// Passed as the int format argument of pixWrite; the plugin writes with this value so
            /// the output keeps the file's format.
            /// </summary>
            IFF_DEFAULT       = 18,
            IFF_SPIX          = 19
        }
        
        /// <summary>
        /// Deskew dll path or name
        /// </summary>
        /// <param name="pluginFolder"></param>
        /// <returns></returns>
        private static string GetDllPath(string pluginFolder)
        {
            // The folder follows the bitness of the process, because a process can load only a
            // native DLL built for its own architecture; a 64-bit process gets
            // pluginFolder\Leptonica\x64\liblept168.dll.
            string cpuFolder = Environment.Is64BitProcess ? STR_Leptonicax64Folder : STR_Leptonicax86Folder;
			
			return Path.Combine(Path.Combine(pluginFolder, cpuFolder), dllName);
        }
        
        public static bool Initialise(string pluginFolder)
        {
            // Without Win32 the library is the system's, named by the <dllmap> of the module's .config.
            if (!ScanToPDF.Core.EnvironmentHelper.PInvokeOK)
            {
                // Prelink binds pixRead at once, so a missing library shows up here as
                // DllNotFoundException and a false result, rather than on the first page.
                try { Marshal.Prelink(typeof(Leptonica).GetMethod("pixRead")); return true; }
                catch (DllNotFoundException) { return false; }
            }
            // Loading the DLL by full path puts a module with the imported name into the process,
            // and later calls to the imported functions use it; a zero handle gives false, and the
            // plugin then treats the engine as unavailable.
            return NativeMethods.LoadLibrary(GetDllPath(pluginFolder)) != IntPtr.Zero;
        }
       
    }
}
