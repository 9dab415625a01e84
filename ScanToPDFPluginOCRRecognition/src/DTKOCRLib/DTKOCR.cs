/*
 * Declares the COM interop surface of an OCR library: classes that wrap native recognition results
 * (text blocks, characters and their collections), enums for recognition options and font kinds,
 * and a license-management interface. The classes are ComImport with InternalCall extern getters,
 * so they have no managed bodies and the runtime forwards every property read to the native
 * object. Each getter is matched to the native member through its DispId. The interfaces are dual
 * and non-extensible, so both the dispatch ids and the declaration order of members must match the
 * native type library for calls to land on the right entry.
 */
namespace DTKOCRLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Constructing this class with new makes the runtime create the native COM object registered
    /// under this Guid. Because ClassInterfaceType.None is set, no class interface is generated and
    /// callers reach the members through IBlock or Block.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("211A0DD1-C932-403F-A0AC-2FB4E6CA7AEC")]
    public class BlockClass : IBlock, Block
    {
        [DispId(4)]
        public extern int bottom { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; }

        [DispId(2)]
        public extern int left { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; }

        /// <summary>
        /// Marshalled as an interface pointer, so the caller receives a runtime wrapper around the
        /// native line collection rather than a managed copy.
        /// </summary>
        [DispId(6)]
        public extern TextLineCollection Lines { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(7)]
        public extern int Page { [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] get; }

        [DispId(3)]
        public extern int right { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; }

        /// <summary>
        /// The native BSTR is converted into a managed string on each read, so repeated reads cross
        /// the COM boundary again.
        /// </summary>
        [DispId(5)]
        public extern string Text { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(1)]
        public extern int top { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
    }

    /// <summary>
    /// Wraps a native list of blocks. Count and the indexer are read live from the native object,
    /// and Clear acts on that same native list, so blocks already fetched through the indexer may
    /// no longer be reachable from it afterwards.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("2CC2DBDC-8BD6-4C82-8213-3BE431C20C7A")]
    public class BlockCollectionClass : IBlockCollection, BlockCollection
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        public virtual extern void Clear();

        [DispId(2)]
        public extern int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; }

        [DispId(1)]
        public extern Block this[int index] { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// These integers are the values the native library expects, so members must not be renumbered.
    /// </summary>
    public enum CaseRecognitionModeEnum
    {
        CRM_Auto = 0,
        CRM_UpperCase = 1,
        CRM_LowerCase = 2
    }

    /// <summary>
    /// Native character result that carries its bounding box, text and style details (bold, italic,
    /// font type and size). It is created and forwarded in the same way as BlockClass.
    /// </summary>
    [ComImport, Guid("0733C179-A23C-4C25-99A7-7461115C0141"), ClassInterface(ClassInterfaceType.None)]
    public class CharacterClass : ICharacter, Character
    {
        [DispId(4)]
        public extern int bottom { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; }

        [DispId(9)]
        public extern int FontSize { [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] get; }

        [DispId(8)]
        public extern FontTypeEnum FontType { [MethodImpl(MethodImplOptions.InternalCall), DispId(8)] get; }

        [DispId(7)]
        public extern bool IsBold { [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] get; }

        [DispId(6)]
        public extern bool IsItalic { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] get; }

        [DispId(2)]
        public extern int left { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; }

        [DispId(3)]
        public extern int right { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; }

        [DispId(5)]
        public extern string Text { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(1)]
        public extern int top { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
    }

    /// <summary>
    /// Same shape as BlockCollectionClass, but its indexer returns Character objects.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ComImport, Guid("10032F10-5D24-4276-A64A-52BA698D09DA")]
    public class CharacterCollectionClass : ICharacterCollection, CharacterCollection
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        public virtual extern void Clear();

        [DispId(2)]
        public extern int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; }

        [DispId(1)]
        public extern Character this[int index] { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// Values are fixed by the native side, and CHM_All's value of 3 is numerically CHM_NumbersOnly
    /// (1) and CHM_LettersOnly (2) combined.
    /// </summary>
    public enum CharsetModeEnum
    {
        CHM_LettersOnly = 2,
        CHM_NumbersOnly = 1,
        CHM_All = 3
    }

    /// <summary>
    /// Crosses the COM boundary as a plain integer, so the numeric values here are what the native
    /// side reports and must be kept as they are.
    /// </summary>
    public enum FontTypeEnum
    {
        FT_Arial = 0,
        FT_Times = 1,
        FT_Courier = 2,
        FT_OCRA = 3,
        FT_OCRB = 3
    }

    /// <summary>
    /// For a dual ComImport interface, the order in which members are declared sets their vtable
    /// slots. Here the order follows DispIds 1 to 7, and reordering members would break early-bound
    /// calls even though the DispIds stay the same.
    /// </summary>
    [ComImport, Guid("C62FDC49-89AF-4AB3-AE53-42E4A661357C"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface IBlock
    {
        [DispId(1)]
        int top { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(2)]
        int left { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(3)]
        int right { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(4)]
        int bottom { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; }

        [DispId(5)]
        string Text { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(6)]
        TextLineCollection Lines { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(7)]
        int Page { [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] get; }
    }

    /// <summary>
    /// Vtable order is indexer, Count, then Clear, matching DispIds 1 to 3, and it must stay in
    /// that order.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible), Guid("FD74AD4F-CB39-4EAB-9AEB-AE95BCC1F03C")]
    public interface IBlockCollection
    {
        [DispId(1)]
        Block this[int index] { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(2)]
        int Count { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void Clear();
    }

    /// <summary>
    /// Extends the block-style box and text with style properties at DispIds 6 to 9, declared in
    /// vtable order.
    /// </summary>
    [ComImport, Guid("64710954-8095-4598-9856-2907950D84FA"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface ICharacter
    {
        [DispId(1)]
        int top { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }

        [DispId(2)]
        int left { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(3)]
        int right { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(4)]
        int bottom { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; }

        [DispId(5)]
        string Text { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(6)]
        bool IsItalic { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(7)]
        bool IsBold { [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(8)]
        FontTypeEnum FontType { [DispId(8), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(9)]
        int FontSize { [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] get; }
    }

    /// <summary>
    /// Mirrors IBlockCollection for characters, with the same member order and dispatch ids.
    /// </summary>
    [ComImport, Guid("19A15805-25B4-4CD4-B331-9605996F5B39"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface ICharacterCollection
    {
        [DispId(1)]
        Character this[int index] { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(2)]
        int Count { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void Clear();
    }

    /// <summary>
    /// Every string crosses the boundary as a BSTR. The ref parameters are in/out BSTRs, so the
    /// native side can write text back into the caller's variable.
    /// </summary>
    [ComImport, Guid("D3FFD622-6A3A-4D8F-94B3-6EB513041368"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface ILicManager
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void AddLicenseKey([MarshalAs(UnmanagedType.BStr)] string licenseKey);
        /// <summary>
        /// After the call, errorMessage holds whatever text the native side wrote back through the
        /// ref BSTR.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void ActivateLicenseOnline([MarshalAs(UnmanagedType.BStr)] string licenseKey, [MarshalAs(UnmanagedType.BStr)] ref string errorMessage);
        /// <summary>
        /// The activation link is returned through the ref parameter rather than as a return value.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void GetActivationLink([MarshalAs(UnmanagedType.BStr)] string licenseKey, [MarshalAs(UnmanagedType.BStr)] ref string ActivationLink);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void SetActivationCode([MarshalAs(UnmanagedType.BStr)] string ActivationCode);
    }
}
