// Stand-in for the TWAIN data source manager (TWAINDSM.dll / twain_32.dll) and a scanner driver: the constants and
// memory layout of the TWAIN 2 structures (twain.h, packed to 2 bytes) as this virtual DSM and its source see them,
// and the DSM's memory functions (DSM_MemAllocate, DSM_MemFree, DSM_MemLock, DSM_MemUnlock).
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace VirtualScanner
{
    internal static class Tw
    {
        public const uint DG_CONTROL = 0x0001, DG_IMAGE = 0x0002;
        public const uint DF_APP2 = 0x10000000, DF_DSM2 = 0x20000000, DF_DS2 = 0x40000000;

        public const ushort DAT_NULL = 0x0000, DAT_CAPABILITY = 0x0001, DAT_IDENTITY = 0x0003, DAT_PARENT = 0x0004,
            DAT_PENDINGXFERS = 0x0005, DAT_STATUS = 0x0008, DAT_USERINTERFACE = 0x0009, DAT_XFERGROUP = 0x000a,
            DAT_CALLBACK = 0x0010, DAT_ENTRYPOINT = 0x0403, DAT_IMAGEINFO = 0x0101, DAT_IMAGELAYOUT = 0x0102,
            DAT_IMAGENATIVEXFER = 0x0104;

        public const ushort MSG_GET = 0x0001, MSG_GETCURRENT = 0x0002, MSG_GETDEFAULT = 0x0003, MSG_GETFIRST = 0x0004,
            MSG_GETNEXT = 0x0005, MSG_SET = 0x0006, MSG_RESET = 0x0007, MSG_QUERYSUPPORT = 0x0008, MSG_XFERREADY = 0x0101,
            MSG_CLOSEDSREQ = 0x0102, MSG_OPENDSM = 0x0301, MSG_CLOSEDSM = 0x0302, MSG_OPENDS = 0x0401, MSG_CLOSEDS = 0x0402,
            MSG_USERSELECT = 0x0403, MSG_DISABLEDS = 0x0501, MSG_ENABLEDS = 0x0502, MSG_ENDXFER = 0x0701,
            MSG_REGISTER_CALLBACK = 0x0902;

        public const ushort TWRC_SUCCESS = 0, TWRC_FAILURE = 1, TWRC_CHECKSTATUS = 2, TWRC_CANCEL = 3, TWRC_XFERDONE = 6,
            TWRC_ENDOFLIST = 7;

        public const ushort TWCC_SUCCESS = 0, TWCC_BUMMER = 1, TWCC_LOWMEMORY = 2, TWCC_NODS = 3, TWCC_OPERATIONERROR = 5,
            TWCC_BADCAP = 6, TWCC_BADPROTOCOL = 9, TWCC_BADVALUE = 10, TWCC_SEQERROR = 11, TWCC_BADDEST = 12,
            TWCC_CAPUNSUPPORTED = 13, TWCC_CAPBADOPERATION = 14;

        public const ushort TWON_ARRAY = 3, TWON_ENUMERATION = 4, TWON_ONEVALUE = 5, TWON_RANGE = 6;

        public const ushort TWTY_INT8 = 0, TWTY_INT16 = 1, TWTY_INT32 = 2, TWTY_UINT8 = 3, TWTY_UINT16 = 4, TWTY_UINT32 = 5,
            TWTY_BOOL = 6, TWTY_FIX32 = 7;

        public const ushort CAP_XFERCOUNT = 0x0001, ICAP_COMPRESSION = 0x0100, ICAP_PIXELTYPE = 0x0101, ICAP_UNITS = 0x0102,
            ICAP_XFERMECH = 0x0103, CAP_FEEDERENABLED = 0x1002, CAP_FEEDERLOADED = 0x1003, CAP_SUPPORTEDCAPS = 0x1005,
            CAP_AUTOFEED = 0x1007, CAP_INDICATORS = 0x100b, CAP_UICONTROLLABLE = 0x100e, CAP_DUPLEX = 0x1012,
            ICAP_BRIGHTNESS = 0x1101, ICAP_CONTRAST = 0x1103, ICAP_ORIENTATION = 0x1110, ICAP_PHYSICALWIDTH = 0x1111,
            ICAP_PHYSICALHEIGHT = 0x1112, ICAP_XRESOLUTION = 0x1118, ICAP_YRESOLUTION = 0x1119, ICAP_SUPPORTEDSIZES = 0x1122,
            ICAP_THRESHOLD = 0x1123;

        public const ushort TWPT_BW = 0, TWPT_GRAY = 1, TWPT_RGB = 2;
        public const ushort TWUN_INCHES = 0, TWUN_CENTIMETERS = 1;
        public const ushort TWOR_PORTRAIT = 0, TWOR_LANDSCAPE = 3;

        // TW_IDENTITY: Id, Version (MajorNum, MinorNum, Language, Country, Info[34]), ProtocolMajor, ProtocolMinor,
        // SupportedGroups, Manufacturer[34], ProductFamily[34], ProductName[34].
        public const int IdentitySize = 156, IdentityProductName = 122;

        public static void WriteIdentity(IntPtr p, uint id, string name)
        {
            for (int i = 0; i < IdentitySize; i++)
                Marshal.WriteByte(p, i, 0);
            Marshal.WriteInt32(p, 0, (int)id);
            Marshal.WriteInt16(p, 4, 1);
            Marshal.WriteInt16(p, 6, 0);
            Marshal.WriteInt16(p, 8, 2);
            Marshal.WriteInt16(p, 10, 1);
            WriteString(p, 12, "1.0");
            Marshal.WriteInt16(p, 46, 2);
            Marshal.WriteInt16(p, 48, 4);
            Marshal.WriteInt32(p, 50, (int)(DG_CONTROL | DG_IMAGE | DF_DS2));
            WriteString(p, 54, name);
            WriteString(p, 88, name);
            WriteString(p, IdentityProductName, name);
        }

        public static string ReadString(IntPtr p, int offset)
        {
            byte[] bytes = new byte[34];
            Marshal.Copy(p + offset, bytes, 0, bytes.Length);
            int length = Array.IndexOf(bytes, (byte)0);
            return Encoding.ASCII.GetString(bytes, 0, length < 0 ? bytes.Length : length);
        }

        public static void WriteString(IntPtr p, int offset, string value)
        {
            byte[] bytes = new byte[34];
            Encoding.ASCII.GetBytes(value, 0, Math.Min(value.Length, 33), bytes, 0);
            Marshal.Copy(bytes, 0, p + offset, bytes.Length);
        }

        public static float ReadFix32(IntPtr p, int offset)
        {
            return Marshal.ReadInt16(p, offset) + (ushort)Marshal.ReadInt16(p, offset + 2) / 65536F;
        }

        public static void WriteFix32(IntPtr p, int offset, float value)
        {
            int fixedValue = (int)Math.Round(value * 65536.0);
            Marshal.WriteInt16(p, offset, (short)(fixedValue >> 16));
            Marshal.WriteInt16(p, offset + 2, (short)(fixedValue & 0xffff));
        }

        public static int ItemSize(ushort itemType)
        {
            switch (itemType)
            {
                case TWTY_INT8: case TWTY_UINT8: return 1;
                case TWTY_INT16: case TWTY_UINT16: case TWTY_BOOL: return 2;
                case TWTY_INT32: case TWTY_UINT32: case TWTY_FIX32: return 4;
                default: return 0;
            }
        }

        public static float ReadItem(IntPtr p, int offset, ushort itemType)
        {
            switch (itemType)
            {
                case TWTY_INT8: return (sbyte)Marshal.ReadByte(p, offset);
                case TWTY_UINT8: return Marshal.ReadByte(p, offset);
                case TWTY_INT16: return Marshal.ReadInt16(p, offset);
                case TWTY_UINT16: case TWTY_BOOL: return (ushort)Marshal.ReadInt16(p, offset);
                case TWTY_INT32: return Marshal.ReadInt32(p, offset);
                case TWTY_UINT32: return (uint)Marshal.ReadInt32(p, offset);
                case TWTY_FIX32: return ReadFix32(p, offset);
                default: return float.NaN;
            }
        }

        public static void WriteItem(IntPtr p, int offset, ushort itemType, float value)
        {
            switch (itemType)
            {
                case TWTY_INT8: case TWTY_UINT8: Marshal.WriteByte(p, offset, (byte)(int)value); break;
                case TWTY_INT16: case TWTY_UINT16: case TWTY_BOOL: Marshal.WriteInt16(p, offset, (short)(int)value); break;
                case TWTY_INT32: case TWTY_UINT32: Marshal.WriteInt32(p, offset, (int)(long)value); break;
                case TWTY_FIX32: WriteFix32(p, offset, value); break;
            }
        }

        // The DSM's memory: a handle is the block itself, so locking returns it unchanged.
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate IntPtr MemAllocateProc(uint size);

        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate void MemHandleProc(IntPtr handle);

        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate IntPtr MemLockProc(IntPtr handle);

        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate ushort CallbackProc(IntPtr pOrigin, IntPtr pDest, uint dg, ushort dat, ushort msg, IntPtr pData);

        public static readonly MemAllocateProc MemAllocate = Alloc;
        public static readonly MemHandleProc MemFree = Marshal.FreeHGlobal;
        public static readonly MemLockProc MemLock = handle => handle;
        public static readonly MemHandleProc MemUnlock = handle => { };

        public static IntPtr Alloc(uint size)
        {
            IntPtr handle = Marshal.AllocHGlobal((int)Math.Max(size, 1));
            byte[] zeros = new byte[Math.Min(size, 65536)];
            for (uint done = 0; done < size; done += (uint)zeros.Length)
                Marshal.Copy(zeros, 0, handle + (int)done, (int)Math.Min(zeros.Length, size - done));
            return handle;
        }
    }
}
