// Stand-in for Win32Interop.Enums.ShowWindowCommandEnum (the Win32Interop wrappers): ShowWindow commands.
namespace Win32Interop.Enums
{
    public enum ShowWindowCommandEnum
    {
        SW_RESTORE = 9
    }
}
