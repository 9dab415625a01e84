/*
 * Declares the .NET interop surface for a COM OCR engine, so managed code can create the engine,
 * license it, feed it an image and read back recognized text. Each class marked ComImport is tied
 * to a CLSID by its Guid, and its extern members have no managed body: every call is forwarded to
 * the underlying COM object. Input goes in through the engine's Read methods, which take a file
 * path, a byte array, an image object or GDI handles. Output comes out of the Result property,
 * which leads to Blocks and, through text lines and words, to text with top, left, right and
 * bottom edges. Recognition options are plain get/set properties on the same engine object.
 */
using System;
using System.Runtime.InteropServices;

namespace DTKOCRLib
{
    /// <summary>
    /// No InterfaceType attribute is given, so the runtime treats this ComImport interface as dual:
    /// members take vtable slots after IDispatch's in declaration order, with a property's getter
    /// before its setter, so inserting or reordering members here shifts every later slot.
    /// </summary>
    [Guid("478DE6BD-B6C8-4FCA-BFB2-EE75FDE68526")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    public interface IOCREngine
    {
        /// <summary>
        /// DispIds are the numbers late-bound IDispatch callers use; each one here equals the
        /// DispId of the same member on OCREngineClass, which lists the members in another order.
        /// </summary>
        [DispId(1)]
        void ReadFromFile(
            [MarshalAs(UnmanagedType.BStr)] string fileName);
        /// <summary>
        /// fileData is marshaled as a SAFEARRAY of VT_UI1 elements, so a byte[] fits; because it is
        /// by ref, the marshaler copies back whatever array the callee leaves in the variable.
        /// </summary>
        [DispId(2)]
        void ReadFromMemFile(
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)] ref Array fileData, int dataLen);
        /// <summary>
        /// Marshaled as a bare IUnknown pointer, so the parameter type puts no limit on which
        /// COM-visible object is passed.
        /// </summary>
        [DispId(3)]
        void ReadFromImage(
            [MarshalAs(UnmanagedType.IUnknown)] object imageObject);
        /// <summary>
        /// Bitmap and palette handles are passed as int values rather than IntPtr.
        /// </summary>
        [DispId(4)]
        void ReadFromBitmap(int hBitmap, int hPalette);
        [DispId(5)]
        void ReadFromDIB(int hDIB);
        /// <summary>
        /// Only a getter is declared, so the license manager object comes from the engine and
        /// cannot be replaced through this property.
        /// </summary>
        [DispId(6)]
        LicManager LicenseManager
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(6)]
            get;
        }
        [DispId(7)]
        bool AutoDeskew
        {
            // Getter and setter share DispId 7; IDispatch tells them apart by the property-get or
            // property-put invoke flag, not by number.
            [DispId(7)]
            get;
            [DispId(7)]
            set;
        }
        [DispId(8)]
        bool ReadItalic
        {
            [DispId(8)]
            get;
            [DispId(8)]
            set;
        }
        /// <summary>
        /// Arguments run left, top, right, bottom here, while line and word boxes list top, left,
        /// right, bottom, so positional calls must follow this signature.
        /// </summary>
        [DispId(9)]
        void SetScanRectangle(int left, int top, int right, int bottom);
        /// <summary>
        /// Result has no setter; callers read output from the object it returns and call its Clear
        /// method on that object.
        /// </summary>
        [DispId(10)]
        Result Result
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(10)]
            get;
        }
        [DispId(11)]
        TextTypeEnum TextType
        {
            [DispId(11)]
            get;
            [DispId(11)]
            set;
        }
        [DispId(12)]
        bool UseDictionary
        {
            [DispId(12)]
            get;
            [DispId(12)]
            set;
        }
        [DispId(13)]
        CaseRecognitionModeEnum CaseRecognitionMode
        {
            [DispId(13)]
            get;
            [DispId(13)]
            set;
        }
        [DispId(14)]
        int ScanPage
        {
            [DispId(14)]
            get;
            [DispId(14)]
            set;
        }
        [DispId(15)]
        CharsetModeEnum CharsetMode
        {
            [DispId(15)]
            get;
            [DispId(15)]
            set;
        }
        [DispId(16)]
        int ImageDespeckle
        {
            [DispId(16)]
            get;
            [DispId(16)]
            set;
        }
        [DispId(17)]
        int ImageDilate
        {
            [DispId(17)]
            get;
            [DispId(17)]
            set;
        }
        [DispId(18)]
        int ImageErode
        {
            [DispId(18)]
            get;
            [DispId(18)]
            set;
        }
        [DispId(19)]
        int ImageInvert
        {
            [DispId(19)]
            get;
            [DispId(19)]
            set;
        }
        [DispId(20)]
        int ImageSharp
        {
            [DispId(20)]
            get;
            [DispId(20)]
            set;
        }
        /// <summary>
        /// version is a by-ref BSTR: the caller passes a string variable and the value the COM side
        /// writes is copied back into it.
        /// </summary>
        [DispId(21)]
        void GetVersion([MarshalAs(UnmanagedType.BStr)] ref string version);
    }

    [Guid("384979E7-11DE-429F-957A-A2ECFF278343")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    public interface IResult
    {
        /// <summary>
        /// Returned as an interface pointer, which the runtime wraps in a runtime callable wrapper.
        /// </summary>
        [DispId(1)]
        BlockCollection Blocks
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1)]
            get;
        }
        [DispId(2)]
        void Clear();
    }

    /// <summary>
    /// IWord repeats DispIds 1 to 6 with the same members, so code reading boxes, text or
    /// characters can treat lines and words alike; only a line adds Words at DispId 7.
    /// </summary>
    [Guid("3DDDB87F-7F2D-435A-BEA8-5A91FBD6A7D1")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    public interface ITextLine
    {
        [DispId(1)]
        int top
        {
            [DispId(1)]
            get;
        }
        [DispId(2)]
        int left
        {
            [DispId(2)]
            get;
        }
        [DispId(3)]
        int right
        {
            [DispId(3)]
            get;
        }
        [DispId(4)]
        int bottom
        {
            [DispId(4)]
            get;
        }
        [DispId(5)]
        string Text
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(5)]
            get;
        }
        [DispId(6)]
        CharacterCollection Characters
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(6)]
            get;
        }
        [DispId(7)]
        WordCollection Words
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(7)]
            get;
        }

    }

    [Guid("0095B395-D97E-4508-8C12-BB01D48402A5")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    public interface ITextLineCollection
    {
        /// <summary>
        /// Indexer and Count share this collection shape with IWordCollection: DispId 1 returns one
        /// item, DispId 2 the count, DispId 3 clears.
        /// </summary>
        [DispId(1)]
        TextLine this[int index]
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1)]
            get;
        }
        [DispId(2)]
        int Count
        {
            [DispId(2)]
            get;
        }
        [DispId(3)]
        void Clear();
    }


    [Guid("DAE7A353-D628-401B-B3CA-B6A74D10EC7D")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    public interface IWord
    {
        [DispId(1)]
        int top
        {
            [DispId(1)]
            get;
        }
        [DispId(2)]
        int left
        {
            [DispId(2)]
            get;
        }
        [DispId(3)]
        int right
        {
            [DispId(3)]
            get;
        }
        [DispId(4)]
        int bottom
        {
            [DispId(4)]
            get;
        }
        [DispId(5)]
        string Text
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(5)]
            get;
        }
        [DispId(6)]
        CharacterCollection Characters
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(6)]
            get;
        }
    }

    [Guid("84C3AF7C-AE77-4CF5-A621-7895DA6DE546")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    public interface IWordCollection
    {
        [DispId(1)]
        Word this[int index]
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1)]
            get;
        }
        [DispId(2)]
        int Count
        {
            [DispId(2)]
            get;
        }
        [DispId(3)]
        void Clear();
    }
    /// <summary>
    /// Writing new LicManagerClass() makes the runtime create the COM object by this GUID;
    /// ClassInterfaceType.None means no class interface is generated, so members are reached
    /// through ILicManager and LicManager.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("64F9C23E-14E8-4D86-86AE-DC5A045AEC39")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport()]
    public class LicManagerClass : ILicManager, LicManager
    {
        /// <summary>
        /// extern with no body: the call is forwarded to the COM object through the matching
        /// interface member.
        /// </summary>
        [DispId(1)]
        public virtual extern void AddLicenseKey([MarshalAs(UnmanagedType.BStr)] string licenseKey);

        /// <summary>
        /// errorMessage is by ref, so the caller's string receives whatever message text the COM
        /// side writes back.
        /// </summary>
        [DispId(2)]
        public virtual extern void ActivateLicenseOnline(
            [MarshalAs(UnmanagedType.BStr)] string licenseKey,
            [MarshalAs(UnmanagedType.BStr)] ref string errorMessage);

        /// <summary>
        /// ActivationLink is by ref and receives the string the COM side writes back.
        /// </summary>
        [DispId(3)]
        public virtual extern void GetActivationLink(
            [MarshalAs(UnmanagedType.BStr)] string licenseKey,
            [MarshalAs(UnmanagedType.BStr)] ref string ActivationLink);

        [DispId(4)]
        public virtual extern void SetActivationCode([MarshalAs(UnmanagedType.BStr)] string ActivationCode);
    }
    /// <summary>
    /// Its extern members are matched to IOCREngine members by name and signature, not by position,
    /// so declaring them in a different order than the interface has no effect on dispatch.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("E010AD7E-F5EB-4215-8102-0C2093957E6B")]
    [ComImport()]
    public class OCREngineClass : IOCREngine, OCREngine
    {
        [DispId(21)]
        public virtual extern void GetVersion([MarshalAs(UnmanagedType.BStr)] ref string version);

        [DispId(4)]
        public virtual extern void ReadFromBitmap(int hBitmap, int hPalette);

        [DispId(5)]
        public virtual extern void ReadFromDIB(int hDIB);

        [DispId(1)]
        public virtual extern void ReadFromFile([MarshalAs(UnmanagedType.BStr)] string fileName);

        [DispId(3)]
        public virtual extern void ReadFromImage([MarshalAs(UnmanagedType.IUnknown)] object imageObject);

        /// <summary>
        /// Same marshaling as the interface: a by-ref SAFEARRAY of VT_UI1 plus an int passed
        /// alongside it.
        /// </summary>
        [DispId(2)]
        public virtual extern void ReadFromMemFile(
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)] ref Array fileData,
            int dataLen);
        [DispId(9)]
        public virtual extern void SetScanRectangle(int left, int top, int right, int bottom);

        /// <summary>
        /// Both accessors carry DispId 7, equal to IOCREngine, so dispatch and vtable calls reach
        /// the same property.
        /// </summary>
        [DispId(7)]
        public extern bool AutoDeskew
        {
            [DispId(7)]
            get;
            [DispId(7)]
            set;
        }
        [DispId(13)]
        public extern CaseRecognitionModeEnum CaseRecognitionMode
        {
            [DispId(13)]
            get;
            [DispId(13)]
            set;
        }
        [DispId(15)]
        public extern CharsetModeEnum CharsetMode
        {
            [DispId(15)]
            get;
            [DispId(15)]
            set;
        }
        [DispId(16)]
        public extern int ImageDespeckle
        {
            [DispId(16)]
            get;
            [DispId(16)]
            set;
        }
        [DispId(17)]
        public extern int ImageDilate
        {
            [DispId(17)]
            get;
            [DispId(17)]
            set;
        }
        [DispId(18)]
        public extern int ImageErode
        {
            [DispId(18)]
            get;
            [DispId(18)]
            set;
        }
        [DispId(19)]
        public extern int ImageInvert
        {
            [DispId(19)]
            get;
            [DispId(19)]
            set;
        }
        [DispId(20)]
        public extern int ImageSharp
        {
            [DispId(20)]
            get;
            [DispId(20)]
            set;
        }
        /// <summary>
        /// Read-only here as on the interface; the returned interface pointer is wrapped by the
        /// runtime.
        /// </summary>
        [DispId(6)]
        public extern LicManager LicenseManager
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(6)]
            get;
        }
        [DispId(8)]
        public extern bool ReadItalic
        {
            [DispId(8)]
            get;
            [DispId(8)]
            set;
        }
        /// <summary>
        /// No setter; the result object is only ever handed out by the engine through this getter.
        /// </summary>
        [DispId(10)]
        public extern Result Result
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(10)]
            get;
        }
        [DispId(14)]
        public extern int ScanPage
        {
            [DispId(14)]
            get;
            [DispId(14)]
            set;
        }
        [DispId(11)]
        public extern TextTypeEnum TextType
        {
            [DispId(11)]
            get;
            [DispId(11)]
            set;
        }
        [DispId(12)]
        public extern bool UseDictionary
        {
            [DispId(12)]
            get;
            [DispId(12)]
            set;
        }
    }
    /// <summary>
    /// Carries no FCanCreate flag in its type-library metadata, unlike the engine and license
    /// manager classes.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("AA653FD5-37C4-4614-9E05-17D4CAFA9013")]
    [ComImport()]
    public class ResultClass : IResult, Result
    {
        /// <summary>
        /// Forwarded to the COM result object; DispId 2 matches IResult.Clear.
        /// </summary>
        [DispId(2)]
        public virtual extern void Clear();

        [DispId(1)]
        public extern BlockCollection Blocks
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1)]
            get;
        }
    }
}
