// Stand-in for Win32Interop.Shell32.ServerEnum (the Win32Interop wrappers): lists network resources through
// mpr.dll (WNetOpenEnum/WNetEnumResource), descending into containers of the display type asked for. With
// RESOURCEDISPLAYTYPE_SERVER it lists the servers of the container named, as "\\SERVER", and their shares,
// as "\\SERVER\share-share"; otherwise each entry is "name|RESOURCEDISPLAYTYPE_...". mpr.dll exists on
// Windows only; elsewhere the constructor throws DllNotFoundException.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Win32Interop.Shell32
{
    public class ServerEnum : IEnumerable<string>
    {
        public enum ResourceScope
        {
            RESOURCE_CONNECTED = 1,
            RESOURCE_GLOBALNET = 2,
            RESOURCE_REMEMBERED = 3
        }

        public enum ResourceType
        {
            RESOURCETYPE_ANY = 0,
            RESOURCETYPE_DISK = 1,
            RESOURCETYPE_PRINT = 2
        }

        [Flags]
        public enum ResourceUsage
        {
            RESOURCEUSAGE_CONNECTABLE = 0x01,
            RESOURCEUSAGE_CONTAINER = 0x02,
            RESOURCEUSAGE_ATTACHED = 0x10,
            RESOURCEUSAGE_ALL = RESOURCEUSAGE_CONNECTABLE | RESOURCEUSAGE_CONTAINER | RESOURCEUSAGE_ATTACHED
        }

        public enum ResourceDisplayType
        {
            RESOURCEDISPLAYTYPE_GENERIC = 0,
            RESOURCEDISPLAYTYPE_DOMAIN = 1,
            RESOURCEDISPLAYTYPE_SERVER = 2,
            RESOURCEDISPLAYTYPE_SHARE = 3,
            RESOURCEDISPLAYTYPE_FILE = 4,
            RESOURCEDISPLAYTYPE_GROUP = 5,
            RESOURCEDISPLAYTYPE_NETWORK = 6,
            RESOURCEDISPLAYTYPE_ROOT = 7,
            RESOURCEDISPLAYTYPE_SHAREADMIN = 8,
            RESOURCEDISPLAYTYPE_DIRECTORY = 9,
            RESOURCEDISPLAYTYPE_TREE = 10,
            RESOURCEDISPLAYTYPE_NDSCONTAINER = 11
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class NETRESOURCE
        {
            public ResourceScope dwScope;
            public ResourceType dwType;
            public ResourceDisplayType dwDisplayType;
            public ResourceUsage dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        private const int NO_ERROR = 0;
        private const int BufferSize = 16384;

        [DllImport("mpr.dll", CharSet = CharSet.Unicode, EntryPoint = "WNetOpenEnumW")]
        private static extern int WNetOpenEnum(ResourceScope dwScope, ResourceType dwType, ResourceUsage dwUsage, NETRESOURCE lpNetResource, out IntPtr lphEnum);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode, EntryPoint = "WNetEnumResourceW")]
        private static extern int WNetEnumResource(IntPtr hEnum, ref int lpcCount, IntPtr lpBuffer, ref int lpBufferSize);

        [DllImport("mpr.dll")]
        private static extern int WNetCloseEnum(IntPtr hEnum);

        private readonly List<string> entries = new List<string>();

        public ServerEnum(ResourceScope scope, ResourceType type, ResourceUsage usage, ResourceDisplayType displayType, string container)
        {
            NETRESOURCE start = null;
            if (!string.IsNullOrEmpty(container))
                start = new NETRESOURCE { dwScope = scope, dwType = type, dwUsage = ResourceUsage.RESOURCEUSAGE_CONTAINER, lpRemoteName = container };
            Enumerate(start, scope, type, usage, displayType);
        }

        public IEnumerator<string> GetEnumerator()
        {
            return entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void Enumerate(NETRESOURCE container, ResourceScope scope, ResourceType type, ResourceUsage usage, ResourceDisplayType wanted)
        {
            if (WNetOpenEnum(scope, type, usage, container, out IntPtr handle) != NO_ERROR)
                return;
            IntPtr buffer = Marshal.AllocHGlobal(BufferSize);
            try
            {
                int structSize = Marshal.SizeOf(typeof(NETRESOURCE));
                while (true)
                {
                    int count = -1;
                    int size = BufferSize;
                    if (WNetEnumResource(handle, ref count, buffer, ref size) != NO_ERROR)
                        break;
                    for (int i = 0; i < count; i++)
                    {
                        NETRESOURCE resource = new NETRESOURCE();
                        Marshal.PtrToStructure(buffer + i * structSize, resource);
                        if (resource.lpRemoteName == null)
                            continue;
                        if (wanted != ResourceDisplayType.RESOURCEDISPLAYTYPE_SERVER)
                            entries.Add(resource.lpRemoteName + "|" + resource.dwDisplayType);
                        else if (resource.dwDisplayType == ResourceDisplayType.RESOURCEDISPLAYTYPE_SHARE)
                            entries.Add(resource.lpRemoteName + "-share");
                        else
                            entries.Add(resource.lpRemoteName);
                        if ((resource.dwUsage & ResourceUsage.RESOURCEUSAGE_CONTAINER) != 0 && resource.dwDisplayType == wanted)
                            Enumerate(resource, scope, type, usage, wanted);
                    }
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
                WNetCloseEnum(handle);
            }
        }
    }
}
