/*
 * Declares the types the plugin shares: engine flags, content preservation levels, render colour
 * modes and a pair of Ghostscript revision structs. GS_Revision holds raw pointers, while
 * GhostScriptRevision holds strings. StdioCallBack receives a handle, a text pointer and a count.
 */
using O2S.Components.PDFRender4NET;
using System;

namespace ScanToPDF.Plugin.PDFImport
{
    internal struct GS_Revision
    {
        public IntPtr strProduct;
        public IntPtr strCopyright;
        public int intRevision;
        public int intRevisionDate;
    }

    public struct GhostScriptRevision
    {
        public string ProductInformation;
        public string CopyrightInformations;
        public int intRevision;
        public int intRevisionDate;
    }

    /// <summary>
    /// Values combine bitwise, for example GhostScript|MuPDF equals 0xC. The settings page tests
    /// them with HasFlag.
    /// </summary>
    [Flags]
    public enum RenderingEngine
    {
        None = 0x0,
        PDF4Net = 0x1,
        Xfinium = 0x2,
        GhostScript = 0x4,
        MuPDF = 0x8
    }

    public enum ContentPreservation
    {
        None = 0,
        ContentWithoutAnnotations = 1,
        EntireContent = 2,
        /// <summary><see cref="None"/> under another name.</summary>
        NoContentPreservation = None,
        /// <summary><see cref="EntireContent"/> under another name.</summary>
        ContentStream = EntireContent
    }

    public enum RenderType
    {
        RGB,
        Grayscale,
        Monochrome
    }

    public delegate int StdioCallBack(IntPtr handle, IntPtr strptr, int count);
}
