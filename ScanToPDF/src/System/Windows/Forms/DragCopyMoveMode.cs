using System;

namespace System.Windows.Forms
{
    public enum DragCopyMoveMode
    {
        Copy,
        DragCopy,
        DragMove,
        Move,
    }
}
