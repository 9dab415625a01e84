// Stand-in for a scanner driver (a TWAIN data source) behind the stand-in of the TWAIN data source manager: a sheet-fed
// "Virtual Scanner" that negotiates its capabilities (resolution, pixel type, units, paper size, frame, orientation,
// brightness, contrast, threshold, transfer count), has no user interface of its own (ShowUI is accepted and shows
// nothing), and transfers its pages (VirtualScannerPages) as native DIBs, following the TWAIN states 4 to 7.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;

namespace VirtualScanner
{
    internal sealed class VirtualScannerSource
    {
        private const float PhysicalWidth = 8.5F, PhysicalHeight = 14F;

        private sealed class Capability
        {
            public ushort Id;
            public ushort ItemType;
            public ushort ContainerType;
            public float[] Values = new float[0];
            public float Min, Max, Step;
            public float Current, Default;
            public bool ReadOnly;
        }

        // Paper sizes (TWSS_) offered, in inches.
        private static readonly Dictionary<int, SizeF> PaperSizes = new Dictionary<int, SizeF>
        {
            { 1, new SizeF(8.27F, 11.69F) },  // A4
            { 3, new SizeF(8.5F, 11F) },      // US letter
            { 4, new SizeF(8.5F, 14F) },      // US legal
            { 5, new SizeF(5.83F, 8.27F) },   // A5
            { 10, new SizeF(7.25F, 10.5F) },  // US executive
            { 13, new SizeF(4.13F, 5.83F) },  // A6
            { 29, new SizeF(6.93F, 9.84F) },  // ISO B5
            { 52, new SizeF(5.5F, 8.5F) },    // US statement
            { 53, new SizeF(3.54F, 2.17F) },  // business card
        };

        private static readonly float[] Resolutions = { 75F, 100F, 150F, 200F, 240F, 300F, 400F, 600F };

        private readonly object sync = new object();
        private readonly Dictionary<ushort, Capability> capabilities = new Dictionary<ushort, Capability>();
        private int state = 4;
        private ushort condition;
        private RectangleF frame;
        private List<VirtualScannerPages.Page> pages;
        private int nextPage;
        private int pending;
        private bool showUI;

        public VirtualScannerSource(uint id, uint applicationId, string name)
        {
            Id = id;
            ApplicationId = applicationId;
            Identity = Marshal.AllocHGlobal(Tw.IdentitySize);
            Tw.WriteIdentity(Identity, id, name);
            float[] sizes = new float[PaperSizes.Count + 1];
            int index = 1;
            foreach (int size in PaperSizes.Keys)
                sizes[index++] = size;
            Add(Tw.CAP_XFERCOUNT, Tw.TWTY_INT16, Tw.TWON_ONEVALUE, -1F);
            Add(Tw.CAP_UICONTROLLABLE, Tw.TWTY_BOOL, Tw.TWON_ONEVALUE, 1F).ReadOnly = true;
            Add(Tw.CAP_INDICATORS, Tw.TWTY_BOOL, Tw.TWON_ENUMERATION, 1F, 0F, 1F);
            Add(Tw.CAP_FEEDERENABLED, Tw.TWTY_BOOL, Tw.TWON_ENUMERATION, 1F, 1F);
            Add(Tw.CAP_FEEDERLOADED, Tw.TWTY_BOOL, Tw.TWON_ONEVALUE, 1F).ReadOnly = true;
            Add(Tw.CAP_AUTOFEED, Tw.TWTY_BOOL, Tw.TWON_ENUMERATION, 1F, 0F, 1F);
            Add(Tw.CAP_DUPLEX, Tw.TWTY_UINT16, Tw.TWON_ONEVALUE, 0F).ReadOnly = true;
            Add(Tw.ICAP_XFERMECH, Tw.TWTY_UINT16, Tw.TWON_ENUMERATION, 0F, 0F);
            Add(Tw.ICAP_COMPRESSION, Tw.TWTY_UINT16, Tw.TWON_ENUMERATION, 0F, 0F);
            Add(Tw.ICAP_PIXELTYPE, Tw.TWTY_UINT16, Tw.TWON_ENUMERATION, Tw.TWPT_RGB, Tw.TWPT_BW, Tw.TWPT_GRAY, Tw.TWPT_RGB);
            Add(Tw.ICAP_UNITS, Tw.TWTY_UINT16, Tw.TWON_ENUMERATION, Tw.TWUN_INCHES, Tw.TWUN_INCHES, Tw.TWUN_CENTIMETERS);
            Add(Tw.ICAP_XRESOLUTION, Tw.TWTY_FIX32, Tw.TWON_ENUMERATION, 200F, Resolutions);
            Add(Tw.ICAP_YRESOLUTION, Tw.TWTY_FIX32, Tw.TWON_ENUMERATION, 200F, Resolutions);
            Add(Tw.ICAP_PHYSICALWIDTH, Tw.TWTY_FIX32, Tw.TWON_ONEVALUE, PhysicalWidth).ReadOnly = true;
            Add(Tw.ICAP_PHYSICALHEIGHT, Tw.TWTY_FIX32, Tw.TWON_ONEVALUE, PhysicalHeight).ReadOnly = true;
            Add(Tw.ICAP_SUPPORTEDSIZES, Tw.TWTY_UINT16, Tw.TWON_ENUMERATION, 1F, sizes);
            Add(Tw.ICAP_ORIENTATION, Tw.TWTY_UINT16, Tw.TWON_ENUMERATION, Tw.TWOR_PORTRAIT, Tw.TWOR_PORTRAIT, Tw.TWOR_LANDSCAPE);
            AddRange(Tw.ICAP_BRIGHTNESS, -1000F, 1000F, 1F, 0F);
            AddRange(Tw.ICAP_CONTRAST, -1000F, 1000F, 1F, 0F);
            AddRange(Tw.ICAP_THRESHOLD, 0F, 255F, 1F, 128F);
            Capability supported = Add(Tw.CAP_SUPPORTEDCAPS, Tw.TWTY_UINT16, Tw.TWON_ARRAY, 0F);
            supported.ReadOnly = true;
            List<float> ids = new List<float>();
            foreach (ushort capability in capabilities.Keys)
                ids.Add(capability);
            supported.Values = ids.ToArray();
            frame = new RectangleF(PointF.Empty, PaperSizes[1]);
        }

        public uint Id { get; private set; }
        public uint ApplicationId { get; private set; }
        public IntPtr Identity { get; private set; }

        // MSG_CLOSEDS: only from state 4 (enabled sources must be disabled first).
        public bool Close()
        {
            lock (sync)
            {
                if (state != 4)
                    return false;
                state = 3;
                Marshal.FreeHGlobal(Identity);
                return true;
            }
        }

        public ushort Entry(uint dg, ushort dat, ushort msg, IntPtr pData)
        {
            lock (sync)
            {
                if (dg == Tw.DG_CONTROL && dat == Tw.DAT_STATUS && msg == Tw.MSG_GET && pData != IntPtr.Zero)
                {
                    Marshal.WriteInt16(pData, 0, (short)condition);
                    Marshal.WriteInt16(pData, 2, 0);
                    condition = Tw.TWCC_SUCCESS;
                    return Tw.TWRC_SUCCESS;
                }
                if (pData == IntPtr.Zero)
                    return Fail(Tw.TWCC_BADVALUE);
                if (dg == Tw.DG_CONTROL && dat == Tw.DAT_CAPABILITY)
                    return CapabilityEntry(msg, pData);
                if (dg == Tw.DG_CONTROL && dat == Tw.DAT_USERINTERFACE)
                    return UserInterface(msg, pData);
                if (dg == Tw.DG_CONTROL && dat == Tw.DAT_PENDINGXFERS)
                    return PendingTransfers(msg, pData);
                if (dg == Tw.DG_CONTROL && dat == Tw.DAT_XFERGROUP && msg == Tw.MSG_GET)
                {
                    Marshal.WriteInt32(pData, 0, (int)Tw.DG_IMAGE);
                    return Tw.TWRC_SUCCESS;
                }
                if (dg == Tw.DG_IMAGE && dat == Tw.DAT_IMAGELAYOUT)
                    return ImageLayout(msg, pData);
                if (dg == Tw.DG_IMAGE && dat == Tw.DAT_IMAGEINFO && msg == Tw.MSG_GET)
                    return ImageInfo(pData);
                if (dg == Tw.DG_IMAGE && dat == Tw.DAT_IMAGENATIVEXFER && msg == Tw.MSG_GET)
                    return NativeTransfer(pData);
                return Fail(Tw.TWCC_BADPROTOCOL);
            }
        }

        private Capability Add(ushort id, ushort itemType, ushort containerType, float current, params float[] values)
        {
            Capability capability = new Capability { Id = id, ItemType = itemType, ContainerType = containerType, Current = current, Default = current, Values = values };
            capabilities[id] = capability;
            return capability;
        }

        private void AddRange(ushort id, float min, float max, float step, float current)
        {
            Capability capability = Add(id, Tw.TWTY_FIX32, Tw.TWON_RANGE, current);
            capability.Min = min;
            capability.Max = max;
            capability.Step = step;
        }

        private float Value(ushort id)
        {
            return capabilities[id].Current;
        }

        // Lengths are kept in inches and resolutions in dots per inch; the application sees them in its ICAP_UNITS.
        private float UnitsPerInch
        {
            get { return Value(Tw.ICAP_UNITS) == Tw.TWUN_CENTIMETERS ? 2.54F : 1F; }
        }

        private float ToUnits(ushort id, float value)
        {
            if (id == Tw.ICAP_XRESOLUTION || id == Tw.ICAP_YRESOLUTION)
                return value / UnitsPerInch;
            if (id == Tw.ICAP_PHYSICALWIDTH || id == Tw.ICAP_PHYSICALHEIGHT)
                return value * UnitsPerInch;
            return value;
        }

        private float FromUnits(ushort id, float value)
        {
            if (id == Tw.ICAP_XRESOLUTION || id == Tw.ICAP_YRESOLUTION)
                return value * UnitsPerInch;
            return value;
        }

        private ushort CapabilityEntry(ushort msg, IntPtr pData)
        {
            ushort id = (ushort)Marshal.ReadInt16(pData, 0);
            Capability capability;
            if (!capabilities.TryGetValue(id, out capability))
                return Fail(Tw.TWCC_CAPUNSUPPORTED);
            if (id == Tw.CAP_FEEDERLOADED)
                capability.Current = state >= 5 ? (pending != 0 ? 1F : 0F) : 1F;
            switch (msg)
            {
                case Tw.MSG_GET:
                    WriteContainer(pData, capability, capability.ContainerType);
                    return Tw.TWRC_SUCCESS;
                case Tw.MSG_GETCURRENT:
                case Tw.MSG_GETDEFAULT:
                    WriteOneValue(pData, capability.ItemType, ToUnits(id, msg == Tw.MSG_GETCURRENT ? capability.Current : capability.Default));
                    return Tw.TWRC_SUCCESS;
                case Tw.MSG_QUERYSUPPORT:
                    WriteOneValue(pData, Tw.TWTY_INT32, capability.ReadOnly ? 0x0d : 0x1f);
                    return Tw.TWRC_SUCCESS;
                case Tw.MSG_RESET:
                    if (state != 4)
                        return Fail(Tw.TWCC_SEQERROR);
                    if (!capability.ReadOnly)
                        Apply(capability, capability.Default);
                    WriteContainer(pData, capability, capability.ContainerType);
                    return Tw.TWRC_SUCCESS;
                case Tw.MSG_SET:
                    return SetCapability(capability, pData);
                default:
                    return Fail(Tw.TWCC_CAPBADOPERATION);
            }
        }

        private ushort SetCapability(Capability capability, IntPtr pData)
        {
            if (state != 4)
                return Fail(Tw.TWCC_SEQERROR);
            if (capability.ReadOnly)
                return Fail(Tw.TWCC_CAPBADOPERATION);
            ushort containerType = (ushort)Marshal.ReadInt16(pData, 2);
            IntPtr handle = Marshal.ReadIntPtr(pData, 4);
            if (containerType != Tw.TWON_ONEVALUE || handle == IntPtr.Zero)
                return Fail(Tw.TWCC_BADVALUE);
            IntPtr container = Tw.MemLock(handle);
            ushort itemType = (ushort)Marshal.ReadInt16(container, 0);
            if (Tw.ItemSize(itemType) == 0)
                return Fail(Tw.TWCC_BADVALUE);
            float value = FromUnits(capability.Id, Tw.ReadItem(container, 2, itemType));
            float taken = value;
            if (capability.ContainerType == Tw.TWON_ENUMERATION)
            {
                if (Array.FindIndex(capability.Values, v => Math.Abs(v - value) < 0.01F) < 0)
                    return Fail(Tw.TWCC_BADVALUE);
            }
            else if (capability.ContainerType == Tw.TWON_RANGE)
            {
                taken = Math.Max(capability.Min, Math.Min(capability.Max, value));
                taken = capability.Min + (float)Math.Round((taken - capability.Min) / capability.Step) * capability.Step;
            }
            else if (capability.Id == Tw.CAP_XFERCOUNT && value != -1F && (value < 1F || value > 32767F))
                return Fail(Tw.TWCC_BADVALUE);
            Apply(capability, taken);
            return Math.Abs(taken - value) > 0.001F ? Tw.TWRC_CHECKSTATUS : Tw.TWRC_SUCCESS;
        }

        private void Apply(Capability capability, float value)
        {
            capability.Current = value;
            if (capability.Id == Tw.ICAP_SUPPORTEDSIZES && value != 0F)
                frame = new RectangleF(PointF.Empty, PaperSizes[(int)value]);
        }

        private void WriteContainer(IntPtr pData, Capability capability, ushort containerType)
        {
            int size = Tw.ItemSize(capability.ItemType);
            IntPtr handle;
            if (containerType == Tw.TWON_ENUMERATION)
            {
                handle = Tw.Alloc((uint)(14 + capability.Values.Length * size));
                Marshal.WriteInt16(handle, 0, (short)capability.ItemType);
                Marshal.WriteInt32(handle, 2, capability.Values.Length);
                Marshal.WriteInt32(handle, 6, Math.Max(0, Array.FindIndex(capability.Values, v => Math.Abs(v - capability.Current) < 0.01F)));
                Marshal.WriteInt32(handle, 10, Math.Max(0, Array.FindIndex(capability.Values, v => Math.Abs(v - capability.Default) < 0.01F)));
                for (int i = 0; i < capability.Values.Length; i++)
                    Tw.WriteItem(handle, 14 + i * size, capability.ItemType, ToUnits(capability.Id, capability.Values[i]));
            }
            else if (containerType == Tw.TWON_ARRAY)
            {
                handle = Tw.Alloc((uint)(6 + capability.Values.Length * size));
                Marshal.WriteInt16(handle, 0, (short)capability.ItemType);
                Marshal.WriteInt32(handle, 2, capability.Values.Length);
                for (int i = 0; i < capability.Values.Length; i++)
                    Tw.WriteItem(handle, 6 + i * size, capability.ItemType, capability.Values[i]);
            }
            else if (containerType == Tw.TWON_RANGE)
            {
                handle = Tw.Alloc(22);
                Marshal.WriteInt16(handle, 0, (short)capability.ItemType);
                Tw.WriteItem(handle, 2, capability.ItemType, capability.Min);
                Tw.WriteItem(handle, 6, capability.ItemType, capability.Max);
                Tw.WriteItem(handle, 10, capability.ItemType, capability.Step);
                Tw.WriteItem(handle, 14, capability.ItemType, capability.Default);
                Tw.WriteItem(handle, 18, capability.ItemType, capability.Current);
            }
            else
            {
                WriteOneValue(pData, capability.ItemType, ToUnits(capability.Id, capability.Current));
                return;
            }
            Marshal.WriteInt16(pData, 2, (short)containerType);
            Marshal.WriteIntPtr(pData, 4, handle);
        }

        private static void WriteOneValue(IntPtr pData, ushort itemType, float value)
        {
            IntPtr handle = Tw.Alloc(6);
            Marshal.WriteInt16(handle, 0, (short)itemType);
            Tw.WriteItem(handle, 2, itemType, value);
            Marshal.WriteInt16(pData, 2, (short)Tw.TWON_ONEVALUE);
            Marshal.WriteIntPtr(pData, 4, handle);
        }

        // TW_IMAGELAYOUT: Frame (Left, Top, Right, Bottom as TW_FIX32), DocumentNumber, PageNumber, FrameNumber.
        private ushort ImageLayout(ushort msg, IntPtr pData)
        {
            float units = UnitsPerInch;
            switch (msg)
            {
                case Tw.MSG_SET:
                    {
                        if (state != 4)
                            return Fail(Tw.TWCC_SEQERROR);
                        float left = Tw.ReadFix32(pData, 0) / units, top = Tw.ReadFix32(pData, 4) / units;
                        float right = Tw.ReadFix32(pData, 8) / units, bottom = Tw.ReadFix32(pData, 12) / units;
                        if (right <= left || bottom <= top)
                            return Fail(Tw.TWCC_BADVALUE);
                        RectangleF asked = RectangleF.FromLTRB(left, top, right, bottom);
                        frame = RectangleF.Intersect(asked, new RectangleF(0F, 0F, PhysicalWidth, PhysicalHeight));
                        if (frame.Width <= 0F || frame.Height <= 0F)
                        {
                            frame = new RectangleF(PointF.Empty, PaperSizes[1]);
                            return Fail(Tw.TWCC_BADVALUE);
                        }
                        capabilities[Tw.ICAP_SUPPORTEDSIZES].Current = 0F;
                        return frame == asked ? Tw.TWRC_SUCCESS : Tw.TWRC_CHECKSTATUS;
                    }
                case Tw.MSG_RESET:
                    if (state != 4)
                        return Fail(Tw.TWCC_SEQERROR);
                    Apply(capabilities[Tw.ICAP_SUPPORTEDSIZES], 1F);
                    break;
                case Tw.MSG_GET:
                case Tw.MSG_GETCURRENT:
                    break;
                case Tw.MSG_GETDEFAULT:
                    WriteLayout(pData, new RectangleF(PointF.Empty, PaperSizes[1]), units);
                    return Tw.TWRC_SUCCESS;
                default:
                    return Fail(Tw.TWCC_BADPROTOCOL);
            }
            WriteLayout(pData, frame, units);
            return Tw.TWRC_SUCCESS;
        }

        private void WriteLayout(IntPtr pData, RectangleF rectangle, float units)
        {
            Tw.WriteFix32(pData, 0, rectangle.Left * units);
            Tw.WriteFix32(pData, 4, rectangle.Top * units);
            Tw.WriteFix32(pData, 8, rectangle.Right * units);
            Tw.WriteFix32(pData, 12, rectangle.Bottom * units);
            Marshal.WriteInt32(pData, 16, 1);
            Marshal.WriteInt32(pData, 20, nextPage + 1);
            Marshal.WriteInt32(pData, 24, 1);
        }

        // TW_USERINTERFACE: ShowUI, ModalUI, hParent. There is no driver dialog: enabling starts the feeder at once.
        private ushort UserInterface(ushort msg, IntPtr pData)
        {
            if (msg == Tw.MSG_ENABLEDS)
            {
                if (state != 4)
                    return Fail(Tw.TWCC_SEQERROR);
                // ShowUI (offset 0) TRUE or FALSE: this driver has no dialog to show either way; with TRUE, the dialog it
                // stands for is closed at once after the last page (MSG_CLOSEDSREQ).
                showUI = Marshal.ReadInt16(pData, 0) != 0;
                pages = VirtualScannerPages.Load();
                nextPage = 0;
                int count = (int)Value(Tw.CAP_XFERCOUNT);
                pending = count > 0 ? Math.Min(count, pages.Count) : pages.Count;
                state = 5;
                ushort message = pending > 0 ? Tw.MSG_XFERREADY : Tw.MSG_CLOSEDSREQ;
                if (pending == 0)
                    System.Diagnostics.Trace.WriteLine("Virtual Scanner: no page to scan (" + VirtualScannerPages.Describe() + ")");
                ThreadPool.QueueUserWorkItem(_ => Signal(message));
                return Tw.TWRC_SUCCESS;
            }
            if (msg == Tw.MSG_DISABLEDS)
            {
                if (state != 5)
                    return Fail(Tw.TWCC_SEQERROR);
                state = 4;
                pages = null;
                pending = 0;
                return Tw.TWRC_SUCCESS;
            }
            return Fail(Tw.TWCC_BADPROTOCOL);
        }

        private void Signal(ushort message)
        {
            lock (sync)
            {
                if (state != 5)
                    return;
                if (message == Tw.MSG_XFERREADY)
                    state = 6;
            }
            TwainDsm.PostMessage(this, message);
        }

        private SizeF PagePixels(out float xResolution, out float yResolution)
        {
            xResolution = Value(Tw.ICAP_XRESOLUTION);
            yResolution = Value(Tw.ICAP_YRESOLUTION);
            SizeF size = new SizeF(frame.Width * xResolution, frame.Height * yResolution);
            if (Value(Tw.ICAP_ORIENTATION) == Tw.TWOR_LANDSCAPE)
            {
                size = new SizeF(frame.Height * yResolution, frame.Width * xResolution);
                float swap = xResolution;
                xResolution = yResolution;
                yResolution = swap;
            }
            return size;
        }

        // TW_IMAGEINFO: XResolution, YResolution, ImageWidth, ImageLength, SamplesPerPixel, BitsPerSample[8], BitsPerPixel,
        // Planar, PixelType, Compression.
        private ushort ImageInfo(IntPtr pData)
        {
            if (state != 6 && state != 7)
                return Fail(Tw.TWCC_SEQERROR);
            float xResolution, yResolution;
            SizeF size = PagePixels(out xResolution, out yResolution);
            int pixelType = (int)Value(Tw.ICAP_PIXELTYPE);
            Tw.WriteFix32(pData, 0, xResolution);
            Tw.WriteFix32(pData, 4, yResolution);
            Marshal.WriteInt32(pData, 8, (int)Math.Round(size.Width));
            Marshal.WriteInt32(pData, 12, (int)Math.Round(size.Height));
            int samples = pixelType == Tw.TWPT_RGB ? 3 : 1;
            Marshal.WriteInt16(pData, 16, (short)samples);
            for (int i = 0; i < 8; i++)
                Marshal.WriteInt16(pData, 18 + 2 * i, (short)(i < samples ? (pixelType == Tw.TWPT_BW ? 1 : 8) : 0));
            Marshal.WriteInt16(pData, 34, (short)(pixelType == Tw.TWPT_BW ? 1 : pixelType == Tw.TWPT_GRAY ? 8 : 24));
            Marshal.WriteInt16(pData, 36, 0);
            Marshal.WriteInt16(pData, 38, (short)pixelType);
            Marshal.WriteInt16(pData, 40, 0);
            return Tw.TWRC_SUCCESS;
        }

        // pData points to a TW_HANDLE that receives the page as a packed DIB in DSM memory; the application frees it.
        private ushort NativeTransfer(IntPtr pData)
        {
            if (state != 6)
                return Fail(Tw.TWCC_SEQERROR);
            float xResolution, yResolution;
            SizeF size = PagePixels(out xResolution, out yResolution);
            IntPtr dib;
            try
            {
                using (Bitmap page = VirtualScannerPages.Render(pages[nextPage], nextPage + 1, pages.Count, frame.Size,
                    Value(Tw.ICAP_XRESOLUTION), Value(Tw.ICAP_YRESOLUTION), (int)Value(Tw.ICAP_PIXELTYPE)))
                using (Bitmap turned = Value(Tw.ICAP_ORIENTATION) == Tw.TWOR_LANDSCAPE ? VirtualScannerPages.RotateLeft(page) : null)
                {
                    dib = VirtualScannerPages.ToDib(turned ?? page, (int)Value(Tw.ICAP_PIXELTYPE), xResolution, yResolution,
                        Value(Tw.ICAP_BRIGHTNESS), Value(Tw.ICAP_CONTRAST), Value(Tw.ICAP_THRESHOLD));
                }
            }
            catch (OutOfMemoryException)
            {
                return Fail(Tw.TWCC_LOWMEMORY);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Virtual Scanner: " + ex.Message);
                return Fail(Tw.TWCC_OPERATIONERROR);
            }
            Marshal.WriteIntPtr(pData, dib);
            state = 7;
            return Tw.TWRC_XFERDONE;
        }

        // TW_PENDINGXFERS: Count, EOJ.
        private ushort PendingTransfers(ushort msg, IntPtr pData)
        {
            switch (msg)
            {
                case Tw.MSG_ENDXFER:
                    if (state != 6 && state != 7)
                        return Fail(Tw.TWCC_SEQERROR);
                    nextPage++;
                    pending--;
                    state = pending > 0 ? 6 : 5;
                    if (pending == 0 && showUI)
                        ThreadPool.QueueUserWorkItem(_ => Signal(Tw.MSG_CLOSEDSREQ));
                    break;
                case Tw.MSG_RESET:
                    if (state != 6)
                        return Fail(Tw.TWCC_SEQERROR);
                    pending = 0;
                    state = 5;
                    break;
                case Tw.MSG_GET:
                    if (state < 4)
                        return Fail(Tw.TWCC_SEQERROR);
                    break;
                default:
                    return Fail(Tw.TWCC_BADPROTOCOL);
            }
            Marshal.WriteInt16(pData, 0, (short)Math.Max(0, pending));
            Marshal.WriteInt32(pData, 2, 0);
            return Tw.TWRC_SUCCESS;
        }

        private ushort Fail(ushort conditionCode)
        {
            condition = conditionCode;
            return Tw.TWRC_FAILURE;
        }
    }
}
