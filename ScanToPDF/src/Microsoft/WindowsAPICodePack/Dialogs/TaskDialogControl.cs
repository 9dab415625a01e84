/*
 * Abstract base for controls placed on a task dialog; it adds nothing to DialogControl and only
 * passes construction, with or without a name, through to it.
 */
using MS.WindowsAPICodePack.Internal;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    /// <summary>
    /// Represents a control placed on a <see cref="TaskDialog" />.
    /// This class is abstract.
    /// </summary>
    public abstract class TaskDialogControl : DialogControl
    {
        protected TaskDialogControl() : base() { }
        protected TaskDialogControl(string name) : base(name) { }
    }

}
