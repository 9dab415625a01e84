/*
 * Packages a plugin holder and the mouse event of an item selection for event handlers.
 */
using System;
using System.Windows.Forms;
using ScanToPDF.UI;

namespace Vallator.Gui.OptionsDialog
{
    public class ItemSelectEventArgs : EventArgs
    {
        public MouseEventArgs MouseEventArgs { get; private set; }
        public int Index { get; private set; }
        public PluginHolder PluginHolder { get; private set; }

        /// <summary>
        /// Public writable field, unlike the private-set properties, so a handler can set it.
        /// </summary>
        public bool Cancel = false;

        public ItemSelectEventArgs(PluginHolder pluginHolder, MouseEventArgs MouseEventArgs)
        {
            this.MouseEventArgs = MouseEventArgs;
            PluginHolder = pluginHolder;
        }
    }
}
