using System;
using System.Runtime.InteropServices;

namespace MS.WindowsAPICodePack.Internal
{
    /// <summary>
    /// Base class for safe handles based on a native handle value that uses zero for invalid, closed, or uninitialized values.
    /// </summary>
    public abstract class ZeroInvalidHandle : SafeHandle
    {
        /// <summary>
        /// Constructs a new ZeroInvalidHandle instance.
        /// </summary>
        protected ZeroInvalidHandle() : base(System.IntPtr.Zero, true) { }
        /// <summary>
        /// Gets a value that indicates whether the handle is invalid.
        /// </summary>
        public override bool IsInvalid { get { return handle == System.IntPtr.Zero; } }
    }
}
