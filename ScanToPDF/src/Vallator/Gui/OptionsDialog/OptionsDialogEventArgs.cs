/*
 * Passes a close-dialog flag to handlers; the field stays writable after construction.
 */
using System;

namespace Vallator.Gui.OptionsDialog
{
    public class OptionsDialogEventArgs : EventArgs
    {
        public bool CloseDialog = false;
        public OptionsDialogEventArgs(bool closeDialog)
        {
            CloseDialog = closeDialog;
        }
    }
}
