// Stand-in for Win32Interop.User32.WindowsMessages (the Win32Interop wrappers).
namespace Win32Interop.User32
{
    public enum WindowsMessages
    {
        WM_COPYDATA = 0x004A
    }
}
