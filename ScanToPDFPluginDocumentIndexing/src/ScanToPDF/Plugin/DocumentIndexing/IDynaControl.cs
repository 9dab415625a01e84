/*
 * Defines the common surface of a dynamically built control: its bound DynaField, its value as an
 * object, a string and display text, and its layout and font, all disposable.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.DocumentIndexing
{
    internal interface IDynaControl : System.IDisposable
    {
        DynaField DynaField { get; set; }

        /// <summary>
        /// Set-only, so callers can supply choices but cannot read them back through this
        /// interface.
        /// </summary>
        object[] ValueList { set; }

        string StringValue { get; set; }

        object Value { get; set; }

        System.Windows.Forms.CharacterCasing CharacterCasing { set; }

        bool Focus();

        int Top { get; set; }

        int Height { get; set; }

        System.Drawing.Font Font { get; set; }

        object OtherDataSource { set; }

        string DisplayValue { get; set; }

        string DisplayMemberValue { get; set; }
    }
}
