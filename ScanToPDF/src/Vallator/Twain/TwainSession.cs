using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;

namespace Vallator.Twain
{
    /// <summary>
    /// A session with a TWAIN data source manager, driven by the triplets of the TWAIN 2 specification: open the DSM,
    /// list and open sources, negotiate capabilities, enable the source and transfer its images (native transfer), and
    /// close again. State follows the specification's state model (1 to 7); Dispose unwinds from any state.
    /// </summary>
    public sealed class TwainSession : IDisposable
    {
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        private delegate ushort CallbackProc(IntPtr pOrigin, IntPtr pDest, uint dg, ushort dat, ushort msg, IntPtr pData);

        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        private delegate IntPtr MemAllocateProc(uint size);

        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        private delegate void MemFreeProc(IntPtr handle);

        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        private delegate IntPtr MemLockProc(IntPtr handle);

        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        private delegate void MemUnlockProc(IntPtr handle);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalAlloc(uint flags, UIntPtr size);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalFree(IntPtr handle);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalLock(IntPtr handle);

        [DllImport("kernel32.dll")]
        private static extern bool GlobalUnlock(IntPtr handle);

        private readonly ITwainDsm dsm;
        private readonly IntPtr appIdentity;
        private readonly CallbackProc callback;
        private readonly ManualResetEvent sourceMessage = new ManualResetEvent(false);
        private IntPtr parent;
        private IntPtr sourceIdentity;
        private MemAllocateProc memAllocate;
        private MemFreeProc memFree;
        private MemLockProc memLock;
        private MemUnlockProc memUnlock;
        private volatile TwMSG lastSourceMessage;

        public TwainSession(ITwainDsm dsm)
        {
            this.dsm = dsm;
            State = 1;
            TwIdentity identity = new TwIdentity
            {
                Version = new TwVersion { MajorNum = 1, MinorNum = 0, Language = 2, Country = 1, Info = "ScanToPDF" },
                ProtocolMajor = 2,
                ProtocolMinor = 4,
                SupportedGroups = (uint)(TwDG.DG_CONTROL | TwDG.DG_IMAGE) | TwIdentity.DF_APP2,
                Manufacturer = "ScanToPDF",
                ProductFamily = "ScanToPDF",
                ProductName = "ScanToPDF",
            };
            appIdentity = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TwIdentity)));
            Marshal.StructureToPtr(identity, appIdentity, false);
            callback = OnSourceMessage;
        }

        public ITwainDsm Dsm { get { return dsm; } }

        // 1 pre-session, 2 DSM loaded, 3 DSM open, 4 source open, 5 source enabled, 6 transfer ready, 7 transferring.
        public int State { get; private set; }
        public TwRC LastReturnCode { get; private set; }
        public TWCC LastConditionCode { get; private set; }
        public TwIdentity CurrentSource { get; private set; }

        public void OpenDsm(IntPtr parentWindow)
        {
            State = 2;
            parent = Marshal.AllocHGlobal(IntPtr.Size);
            Marshal.WriteIntPtr(parent, parentWindow);
            Check("DG_CONTROL/DAT_PARENT/MSG_OPENDSM", Call(IntPtr.Zero, TwDG.DG_CONTROL, TwDAT.DAT_PARENT, TwMSG.MSG_OPENDSM, parent));
            State = 3;
            TwIdentity identity = (TwIdentity)Marshal.PtrToStructure(appIdentity, typeof(TwIdentity));
            if ((identity.SupportedGroups & TwIdentity.DF_DSM2) != 0)
            {
                TwEntryPoint entryPoint = new TwEntryPoint { Size = (uint)Marshal.SizeOf(typeof(TwEntryPoint)) };
                if (Call(IntPtr.Zero, TwDG.DG_CONTROL, TwDAT.DAT_ENTRYPOINT, TwMSG.MSG_GET, ref entryPoint) == TwRC.TWRC_SUCCESS)
                {
                    memAllocate = FunctionPointer<MemAllocateProc>(entryPoint.DSM_MemAllocate);
                    memFree = FunctionPointer<MemFreeProc>(entryPoint.DSM_MemFree);
                    memLock = FunctionPointer<MemLockProc>(entryPoint.DSM_MemLock);
                    memUnlock = FunctionPointer<MemUnlockProc>(entryPoint.DSM_MemUnlock);
                }
            }
        }

        public void CloseDsm()
        {
            if (State != 3)
                return;
            Check("DG_CONTROL/DAT_PARENT/MSG_CLOSEDSM", Call(IntPtr.Zero, TwDG.DG_CONTROL, TwDAT.DAT_PARENT, TwMSG.MSG_CLOSEDSM, parent));
            State = 2;
        }

        public List<TwIdentity> GetSources()
        {
            List<TwIdentity> sources = new List<TwIdentity>();
            TwIdentity identity = new TwIdentity();
            TwRC rc = Call(IntPtr.Zero, TwDG.DG_CONTROL, TwDAT.DAT_IDENTITY, TwMSG.MSG_GETFIRST, ref identity);
            while (rc == TwRC.TWRC_SUCCESS)
            {
                sources.Add(identity);
                identity = new TwIdentity();
                rc = Call(IntPtr.Zero, TwDG.DG_CONTROL, TwDAT.DAT_IDENTITY, TwMSG.MSG_GETNEXT, ref identity);
            }
            if (rc != TwRC.TWRC_ENDOFLIST && !(rc == TwRC.TWRC_FAILURE && LastConditionCode == TWCC.NODS))
                Check("DG_CONTROL/DAT_IDENTITY/MSG_GETNEXT", rc);
            return sources;
        }

        public void OpenSource(string productName)
        {
            TwIdentity? found = null;
            foreach (TwIdentity identity in GetSources())
            {
                if (identity.ProductName == productName)
                    found = identity;
            }
            if (!found.HasValue)
                throw new TwainException("DG_CONTROL/DAT_IDENTITY/MSG_OPENDS " + productName, TwRC.TWRC_FAILURE, TWCC.NODS);
            sourceIdentity = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TwIdentity)));
            Marshal.StructureToPtr(found.Value, sourceIdentity, false);
            Check("DG_CONTROL/DAT_IDENTITY/MSG_OPENDS", Call(IntPtr.Zero, TwDG.DG_CONTROL, TwDAT.DAT_IDENTITY, TwMSG.MSG_OPENDS, sourceIdentity));
            State = 4;
            CurrentSource = (TwIdentity)Marshal.PtrToStructure(sourceIdentity, typeof(TwIdentity));
            TwCallback registration = new TwCallback { CallBackProc = Marshal.GetFunctionPointerForDelegate(callback) };
            Check("DG_CONTROL/DAT_CALLBACK/MSG_REGISTER_CALLBACK", Call(sourceIdentity, TwDG.DG_CONTROL, TwDAT.DAT_CALLBACK, TwMSG.MSG_REGISTER_CALLBACK, ref registration));
        }

        public void CloseSource()
        {
            if (State != 4)
                return;
            Check("DG_CONTROL/DAT_IDENTITY/MSG_CLOSEDS", Call(IntPtr.Zero, TwDG.DG_CONTROL, TwDAT.DAT_IDENTITY, TwMSG.MSG_CLOSEDS, sourceIdentity));
            State = 3;
            Marshal.FreeHGlobal(sourceIdentity);
            sourceIdentity = IntPtr.Zero;
        }

        // MSG_GET, MSG_GETCURRENT, MSG_GETDEFAULT or MSG_RESET; null when the source refuses (see LastConditionCode).
        public TwainCapabilityContainer GetCapability(TwCap capability, TwMSG message)
        {
            TwCapability cap = new TwCapability { Cap = (ushort)capability, ConType = TwCapability.TWON_DONTCARE16 };
            TwRC rc = Call(sourceIdentity, TwDG.DG_CONTROL, TwDAT.DAT_CAPABILITY, message, ref cap);
            if (rc != TwRC.TWRC_SUCCESS || cap.hContainer == IntPtr.Zero)
                return null;
            try
            {
                IntPtr container = MemLock(cap.hContainer);
                try
                {
                    return TwainCapabilityContainer.Read((TwOn)cap.ConType, container);
                }
                finally
                {
                    MemUnlock(cap.hContainer);
                }
            }
            finally
            {
                MemFree(cap.hContainer);
            }
        }

        // Sets a TW_ONEVALUE; true when the source took the value (TWRC_CHECKSTATUS: it took a near one).
        public bool SetCapability(TwCap capability, TwTY itemType, float value)
        {
            IntPtr handle = MemAllocate((uint)(2 + Math.Max(4, TwainCapabilityContainer.ItemSize(itemType))));
            try
            {
                IntPtr container = MemLock(handle);
                Marshal.WriteInt16(container, 0, (short)itemType);
                TwainCapabilityContainer.WriteItem(container, 2, itemType, value);
                MemUnlock(handle);
                TwCapability cap = new TwCapability { Cap = (ushort)capability, ConType = (ushort)TwOn.TWON_ONEVALUE, hContainer = handle };
                TwRC rc = Call(sourceIdentity, TwDG.DG_CONTROL, TwDAT.DAT_CAPABILITY, TwMSG.MSG_SET, ref cap);
                return rc == TwRC.TWRC_SUCCESS || rc == TwRC.TWRC_CHECKSTATUS;
            }
            finally
            {
                MemFree(handle);
            }
        }

        public bool GetImageLayout(out TwImageLayout layout)
        {
            layout = new TwImageLayout();
            return Call(sourceIdentity, TwDG.DG_IMAGE, TwDAT.DAT_IMAGELAYOUT, TwMSG.MSG_GET, ref layout) == TwRC.TWRC_SUCCESS;
        }

        // The frame is in the source's current units (ICAP_UNITS).
        public bool SetImageLayout(RectangleF frame)
        {
            TwImageLayout layout = new TwImageLayout
            {
                Frame = new TwFrame
                {
                    Left = TwFix32.FromFloat(frame.Left),
                    Top = TwFix32.FromFloat(frame.Top),
                    Right = TwFix32.FromFloat(frame.Right),
                    Bottom = TwFix32.FromFloat(frame.Bottom),
                },
                DocumentNumber = 0xffffffff,
                PageNumber = 0xffffffff,
                FrameNumber = 0xffffffff,
            };
            TwRC rc = Call(sourceIdentity, TwDG.DG_IMAGE, TwDAT.DAT_IMAGELAYOUT, TwMSG.MSG_SET, ref layout);
            return rc == TwRC.TWRC_SUCCESS || rc == TwRC.TWRC_CHECKSTATUS;
        }

        public void EnableSource(bool showUI, IntPtr parentWindow)
        {
            sourceMessage.Reset();
            lastSourceMessage = TwMSG.MSG_NULL;
            TwUserInterface ui = new TwUserInterface { ShowUI = (ushort)(showUI ? 1 : 0), ModalUI = 0, hParent = parentWindow };
            TwRC rc = Call(sourceIdentity, TwDG.DG_CONTROL, TwDAT.DAT_USERINTERFACE, TwMSG.MSG_ENABLEDS, ref ui);
            if (rc != TwRC.TWRC_CHECKSTATUS)
                Check("DG_CONTROL/DAT_USERINTERFACE/MSG_ENABLEDS", rc);
            State = 5;
        }

        public void DisableSource()
        {
            if (State != 5)
                return;
            TwUserInterface ui = new TwUserInterface();
            Check("DG_CONTROL/DAT_USERINTERFACE/MSG_DISABLEDS", Call(sourceIdentity, TwDG.DG_CONTROL, TwDAT.DAT_USERINTERFACE, TwMSG.MSG_DISABLEDS, ref ui));
            State = 4;
        }

        // Waits for the source's next MSG_XFERREADY (true) or MSG_CLOSEDSREQ / MSG_CLOSEDSOK / cancellation (false).
        public bool WaitForTransferReady(CancellationToken cancellationToken)
        {
            if (WaitHandle.WaitAny(new WaitHandle[] { sourceMessage, cancellationToken.WaitHandle }) != 0)
                return false;
            TwMSG message = lastSourceMessage;
            sourceMessage.Reset();
            if (message != TwMSG.MSG_XFERREADY)
                return false;
            State = 6;
            return true;
        }

        public TwImageInfo GetImageInfo()
        {
            TwImageInfo info = new TwImageInfo { BitsPerSample = new short[8] };
            Check("DG_IMAGE/DAT_IMAGEINFO/MSG_GET", Call(sourceIdentity, TwDG.DG_IMAGE, TwDAT.DAT_IMAGEINFO, TwMSG.MSG_GET, ref info));
            return info;
        }

        // DG_IMAGE/DAT_IMAGENATIVEXFER/MSG_GET: TWRC_XFERDONE with the image, TWRC_CANCEL when the user cancelled it.
        public TwRC TransferNativeImage(out Bitmap bitmap)
        {
            bitmap = null;
            IntPtr pHandle = Marshal.AllocHGlobal(IntPtr.Size);
            try
            {
                Marshal.WriteIntPtr(pHandle, IntPtr.Zero);
                TwRC rc = Call(sourceIdentity, TwDG.DG_IMAGE, TwDAT.DAT_IMAGENATIVEXFER, TwMSG.MSG_GET, pHandle);
                if (rc == TwRC.TWRC_XFERDONE || rc == TwRC.TWRC_CANCEL)
                    State = 7;
                else
                    Check("DG_IMAGE/DAT_IMAGENATIVEXFER/MSG_GET", rc);
                IntPtr handle = Marshal.ReadIntPtr(pHandle);
                if (rc == TwRC.TWRC_XFERDONE && handle != IntPtr.Zero)
                {
                    try
                    {
                        bitmap = DibToBitmap(MemLock(handle));
                        MemUnlock(handle);
                    }
                    finally
                    {
                        MemFree(handle);
                    }
                }
                return rc;
            }
            finally
            {
                Marshal.FreeHGlobal(pHandle);
            }
        }

        // DG_CONTROL/DAT_PENDINGXFERS/MSG_ENDXFER: the transfers left (-1: an unknown number, 0: none).
        public int EndTransfer()
        {
            TwPendingXfers pending = new TwPendingXfers();
            Check("DG_CONTROL/DAT_PENDINGXFERS/MSG_ENDXFER", Call(sourceIdentity, TwDG.DG_CONTROL, TwDAT.DAT_PENDINGXFERS, TwMSG.MSG_ENDXFER, ref pending));
            State = pending.Count == 0 ? 5 : 6;
            return pending.Count == 0xffff ? -1 : pending.Count;
        }

        public void ResetTransfers()
        {
            TwPendingXfers pending = new TwPendingXfers();
            Check("DG_CONTROL/DAT_PENDINGXFERS/MSG_RESET", Call(sourceIdentity, TwDG.DG_CONTROL, TwDAT.DAT_PENDINGXFERS, TwMSG.MSG_RESET, ref pending));
            State = 5;
        }

        public void Dispose()
        {
            try
            {
                if (State == 7)
                    Unwind(() => EndTransfer(), 6);
                if (State == 6)
                    Unwind(ResetTransfers, 5);
                Unwind(DisableSource, 4);
                Unwind(CloseSource, 3);
                Unwind(CloseDsm, 2);
            }
            finally
            {
                if (sourceIdentity != IntPtr.Zero)
                    Marshal.FreeHGlobal(sourceIdentity);
                if (parent != IntPtr.Zero)
                    Marshal.FreeHGlobal(parent);
                Marshal.FreeHGlobal(appIdentity);
                sourceIdentity = parent = IntPtr.Zero;
                sourceMessage.Close();
                State = 1;
            }
        }

        // A failing step of the unwinding still moves on to the next state, so that everything opened gets closed.
        private void Unwind(Action step, int stateAfter)
        {
            try
            {
                step();
            }
            catch (TwainException)
            {
                State = stateAfter;
            }
        }

        private ushort OnSourceMessage(IntPtr pOrigin, IntPtr pDest, uint dg, ushort dat, ushort msg, IntPtr pData)
        {
            TwMSG message = (TwMSG)msg;
            if (message == TwMSG.MSG_XFERREADY || message == TwMSG.MSG_CLOSEDSREQ || message == TwMSG.MSG_CLOSEDSOK)
            {
                lastSourceMessage = message;
                sourceMessage.Set();
            }
            return (ushort)TwRC.TWRC_SUCCESS;
        }

        private TwRC Call(IntPtr dest, TwDG dg, TwDAT dat, TwMSG msg, IntPtr data)
        {
            TwRC rc = (TwRC)dsm.Entry(appIdentity, dest, (uint)dg, (ushort)dat, (ushort)msg, data);
            LastReturnCode = rc;
            LastConditionCode = rc == TwRC.TWRC_FAILURE ? GetStatus(dest) : TWCC.SUCCESS;
            return rc;
        }

        private TwRC Call<T>(IntPtr dest, TwDG dg, TwDAT dat, TwMSG msg, ref T data) where T : struct
        {
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(T)));
            try
            {
                Marshal.StructureToPtr(data, p, false);
                TwRC rc = Call(dest, dg, dat, msg, p);
                data = (T)Marshal.PtrToStructure(p, typeof(T));
                return rc;
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
        }

        private TWCC GetStatus(IntPtr dest)
        {
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TwStatus)));
            try
            {
                Marshal.StructureToPtr(new TwStatus(), p, false);
                if ((TwRC)dsm.Entry(appIdentity, dest, (uint)TwDG.DG_CONTROL, (ushort)TwDAT.DAT_STATUS, (ushort)TwMSG.MSG_GET, p) != TwRC.TWRC_SUCCESS)
                    return TWCC.BUMMER;
                return (TWCC)((TwStatus)Marshal.PtrToStructure(p, typeof(TwStatus))).ConditionCode;
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
        }

        private void Check(string operation, TwRC rc)
        {
            if (rc != TwRC.TWRC_SUCCESS)
                throw new TwainException(operation, rc, LastConditionCode);
        }

        // TWAIN 2 DSMs hand out their memory functions (DAT_ENTRYPOINT); older Windows DSMs use global memory.
        private IntPtr MemAllocate(uint size)
        {
            return memAllocate != null ? memAllocate(size) : GlobalAlloc(0x0042, new UIntPtr(size));
        }

        private void MemFree(IntPtr handle)
        {
            if (memFree != null)
                memFree(handle);
            else
                GlobalFree(handle);
        }

        private IntPtr MemLock(IntPtr handle)
        {
            return memLock != null ? memLock(handle) : GlobalLock(handle);
        }

        private void MemUnlock(IntPtr handle)
        {
            if (memUnlock != null)
                memUnlock(handle);
            else
                GlobalUnlock(handle);
        }

        // Mono hands back the original delegate for a pointer made from a managed delegate, whatever type is asked.
        private static T FunctionPointer<T>(IntPtr pointer) where T : class
        {
            Delegate function = Marshal.GetDelegateForFunctionPointer(pointer, typeof(T));
            return (function as T) ?? (T)(object)Delegate.CreateDelegate(typeof(T), function.Target, function.Method);
        }

        // A packed DIB (BITMAPINFOHEADER, colour table, rows bottom-up unless the height is negative) into a Bitmap.
        private static Bitmap DibToBitmap(IntPtr dib)
        {
            int headerSize = Marshal.ReadInt32(dib, 0);
            int width = Marshal.ReadInt32(dib, 4);
            int height = Marshal.ReadInt32(dib, 8);
            int bitCount = Marshal.ReadInt16(dib, 14);
            int compression = Marshal.ReadInt32(dib, 16);
            int xPelsPerMeter = Marshal.ReadInt32(dib, 24);
            int yPelsPerMeter = Marshal.ReadInt32(dib, 28);
            int colorsUsed = Marshal.ReadInt32(dib, 32);
            if (compression != 0 && compression != 3)
                throw new NotSupportedException("DIB compression " + compression);
            PixelFormat format;
            switch (bitCount)
            {
                case 1: format = PixelFormat.Format1bppIndexed; break;
                case 4: format = PixelFormat.Format4bppIndexed; break;
                case 8: format = PixelFormat.Format8bppIndexed; break;
                case 24: format = PixelFormat.Format24bppRgb; break;
                case 32: format = PixelFormat.Format32bppRgb; break;
                default: throw new NotSupportedException("DIB of " + bitCount + " bits per pixel");
            }
            int paletteSize = bitCount <= 8 ? (colorsUsed != 0 ? colorsUsed : 1 << bitCount) : 0;
            IntPtr palette = dib + headerSize + (compression == 3 && headerSize == 40 ? 12 : 0);
            IntPtr bits = palette + paletteSize * 4;
            bool bottomUp = height > 0;
            height = Math.Abs(height);
            int stride = ((width * bitCount + 31) / 32) * 4;

            Bitmap bitmap = new Bitmap(width, height, format);
            if (paletteSize > 0)
            {
                ColorPalette colors = bitmap.Palette;
                for (int i = 0; i < paletteSize && i < colors.Entries.Length; i++)
                {
                    int bgr = Marshal.ReadInt32(palette, i * 4);
                    colors.Entries[i] = Color.FromArgb((bgr >> 16) & 0xff, (bgr >> 8) & 0xff, bgr & 0xff);
                }
                bitmap.Palette = colors;
            }
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, format);
            try
            {
                byte[] row = new byte[stride];
                int length = Math.Min(stride, Math.Abs(data.Stride));
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(bits + (bottomUp ? height - 1 - y : y) * stride, row, 0, stride);
                    Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, length);
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
            if (xPelsPerMeter > 0 && yPelsPerMeter > 0)
                bitmap.SetResolution(xPelsPerMeter * 0.0254F, yPelsPerMeter * 0.0254F);
            return bitmap;
        }
    }
}
