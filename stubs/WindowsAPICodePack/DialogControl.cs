// Stand-in for MS.WindowsAPICodePack.Internal.DialogControl of the Windows API Code Pack: the base of the
// controls of a dialog, with a name.
namespace MS.WindowsAPICodePack.Internal
{
    public abstract class DialogControl
    {
        protected DialogControl()
        {
        }

        protected DialogControl(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }
}
