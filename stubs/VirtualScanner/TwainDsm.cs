// Stand-in for the TWAIN data source manager (TWAINDSM.dll / twain_32.dll, DSM_Entry) in front of a scanner driver:
// it keeps the applications that opened it, lists one source, the "Virtual Scanner" (VirtualScannerSource), opens
// and closes it, routes the triplets addressed to it, hands out its memory functions (DAT_ENTRYPOINT) and passes the
// source's messages (MSG_XFERREADY, MSG_CLOSEDSREQ) to the application's registered callback (DAT_CALLBACK).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace VirtualScanner
{
    public static class TwainDsm
    {
        public const string SourceName = "Virtual Scanner";

        private sealed class Application
        {
            public uint Id;
            public IntPtr Callback;
            public int NextSource;
            public ushort Condition;
        }

        private static readonly object sync = new object();
        private static readonly Dictionary<uint, Application> applications = new Dictionary<uint, Application>();
        private static readonly Dictionary<uint, VirtualScannerSource> sources = new Dictionary<uint, VirtualScannerSource>();
        private static readonly string[] sourceNames = { SourceName };
        private static uint nextId = 1;
        private static ushort condition;

        // DSM_Entry(pOrigin, pDest, DG, DAT, MSG, pData): pOrigin is the application's TW_IDENTITY, pDest the source's
        // (null for the DSM's own triplets).
        public static ushort DSM_Entry(IntPtr pOrigin, IntPtr pDest, uint dg, ushort dat, ushort msg, IntPtr pData)
        {
            if (pOrigin == IntPtr.Zero)
            {
                condition = Tw.TWCC_BADPROTOCOL;
                return Tw.TWRC_FAILURE;
            }
            Application application;
            VirtualScannerSource source = null;
            lock (sync)
            {
                applications.TryGetValue((uint)Marshal.ReadInt32(pOrigin, 0), out application);
                if (application != null && pDest != IntPtr.Zero && !sources.TryGetValue((uint)Marshal.ReadInt32(pDest, 0), out source))
                    return Fail(application, Tw.TWCC_BADDEST);
            }
            if (source != null)
            {
                if (dg == Tw.DG_CONTROL && dat == Tw.DAT_CALLBACK && msg == Tw.MSG_REGISTER_CALLBACK)
                {
                    if (pData == IntPtr.Zero)
                        return Fail(application, Tw.TWCC_BADVALUE);
                    application.Callback = Marshal.ReadIntPtr(pData, 0);
                    return Tw.TWRC_SUCCESS;
                }
                return source.Entry(dg, dat, msg, pData);
            }
            if (dg == Tw.DG_CONTROL && dat == Tw.DAT_STATUS && msg == Tw.MSG_GET)
                return GetStatus(application, pData);
            if (application == null)
            {
                if (dg == Tw.DG_CONTROL && dat == Tw.DAT_PARENT && msg == Tw.MSG_OPENDSM)
                    return OpenDsm(pOrigin);
                condition = Tw.TWCC_SEQERROR;
                return Tw.TWRC_FAILURE;
            }
            if (dg != Tw.DG_CONTROL)
                return Fail(application, Tw.TWCC_BADPROTOCOL);
            switch (dat)
            {
                case Tw.DAT_PARENT:
                    if (msg == Tw.MSG_CLOSEDSM)
                        return CloseDsm(application);
                    return Fail(application, msg == Tw.MSG_OPENDSM ? Tw.TWCC_SEQERROR : Tw.TWCC_BADPROTOCOL);
                case Tw.DAT_ENTRYPOINT:
                    if (msg != Tw.MSG_GET || pData == IntPtr.Zero)
                        return Fail(application, Tw.TWCC_BADPROTOCOL);
                    Marshal.WriteInt32(pData, 0, 4 + 5 * IntPtr.Size);
                    Marshal.WriteIntPtr(pData, 4, IntPtr.Zero);
                    Marshal.WriteIntPtr(pData, 4 + IntPtr.Size, Marshal.GetFunctionPointerForDelegate(Tw.MemAllocate));
                    Marshal.WriteIntPtr(pData, 4 + 2 * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(Tw.MemFree));
                    Marshal.WriteIntPtr(pData, 4 + 3 * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(Tw.MemLock));
                    Marshal.WriteIntPtr(pData, 4 + 4 * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(Tw.MemUnlock));
                    return Tw.TWRC_SUCCESS;
                case Tw.DAT_IDENTITY:
                    return Identity(application, msg, pData);
                default:
                    return Fail(application, Tw.TWCC_BADPROTOCOL);
            }
        }

        // The source tells its application that images are ready (MSG_XFERREADY) or that it wants to be closed.
        internal static void PostMessage(VirtualScannerSource source, ushort msg)
        {
            IntPtr callback;
            lock (sync)
            {
                Application application;
                if (!applications.TryGetValue(source.ApplicationId, out application) || application.Callback == IntPtr.Zero)
                    return;
                callback = application.Callback;
            }
            // Mono hands back the application's own delegate for a pointer made from a managed delegate.
            Delegate proc = Marshal.GetDelegateForFunctionPointer(callback, typeof(Tw.CallbackProc));
            proc.DynamicInvoke(source.Identity, IntPtr.Zero, Tw.DG_CONTROL, Tw.DAT_NULL, msg, IntPtr.Zero);
        }

        private static ushort OpenDsm(IntPtr pOrigin)
        {
            lock (sync)
            {
                Application application = new Application { Id = nextId++ };
                applications.Add(application.Id, application);
                Marshal.WriteInt32(pOrigin, 0, (int)application.Id);
                uint groups = (uint)Marshal.ReadInt32(pOrigin, 50);
                if ((groups & Tw.DF_APP2) != 0)
                    Marshal.WriteInt32(pOrigin, 50, (int)(groups | Tw.DF_DSM2));
            }
            return Tw.TWRC_SUCCESS;
        }

        private static ushort CloseDsm(Application application)
        {
            lock (sync)
            {
                foreach (VirtualScannerSource source in sources.Values)
                {
                    if (source.ApplicationId == application.Id)
                        return Fail(application, Tw.TWCC_SEQERROR);
                }
                applications.Remove(application.Id);
            }
            return Tw.TWRC_SUCCESS;
        }

        private static ushort Identity(Application application, ushort msg, IntPtr pData)
        {
            if (pData == IntPtr.Zero)
                return Fail(application, Tw.TWCC_BADVALUE);
            switch (msg)
            {
                case Tw.MSG_GETFIRST:
                case Tw.MSG_GETNEXT:
                    if (msg == Tw.MSG_GETFIRST)
                        application.NextSource = 0;
                    if (application.NextSource >= sourceNames.Length)
                        return Tw.TWRC_ENDOFLIST;
                    Tw.WriteIdentity(pData, 0, sourceNames[application.NextSource++]);
                    return Tw.TWRC_SUCCESS;
                case Tw.MSG_GETDEFAULT:
                case Tw.MSG_USERSELECT:
                    Tw.WriteIdentity(pData, 0, sourceNames[0]);
                    return Tw.TWRC_SUCCESS;
                case Tw.MSG_OPENDS:
                    {
                        string name = Tw.ReadString(pData, Tw.IdentityProductName);
                        if (name.Length == 0)
                            name = sourceNames[0];
                        if (Array.IndexOf(sourceNames, name) < 0)
                            return Fail(application, Tw.TWCC_NODS);
                        lock (sync)
                        {
                            uint id = nextId++;
                            Tw.WriteIdentity(pData, id, name);
                            sources.Add(id, new VirtualScannerSource(id, application.Id, name));
                        }
                        return Tw.TWRC_SUCCESS;
                    }
                case Tw.MSG_CLOSEDS:
                    {
                        VirtualScannerSource source;
                        lock (sync)
                        {
                            if (!sources.TryGetValue((uint)Marshal.ReadInt32(pData, 0), out source) || source.ApplicationId != application.Id)
                                return Fail(application, Tw.TWCC_NODS);
                            if (!source.Close())
                                return Fail(application, Tw.TWCC_SEQERROR);
                            sources.Remove(source.Id);
                        }
                        return Tw.TWRC_SUCCESS;
                    }
                default:
                    return Fail(application, Tw.TWCC_BADPROTOCOL);
            }
        }

        private static ushort GetStatus(Application application, IntPtr pData)
        {
            if (pData == IntPtr.Zero)
                return Tw.TWRC_FAILURE;
            Marshal.WriteInt16(pData, 0, (short)(application != null ? application.Condition : condition));
            Marshal.WriteInt16(pData, 2, 0);
            if (application != null)
                application.Condition = Tw.TWCC_SUCCESS;
            else
                condition = Tw.TWCC_SUCCESS;
            return Tw.TWRC_SUCCESS;
        }

        private static ushort Fail(Application application, ushort conditionCode)
        {
            if (application != null)
                application.Condition = conditionCode;
            else
                condition = conditionCode;
            return Tw.TWRC_FAILURE;
        }
    }
}
