/*
 * Free-text input field that exposes a TextBox through IDynaControl; unlike the check box, date,
 * drop-down and label controls, it honours CharacterCasing.
 */
namespace ScanToPDF.Plugin.DocumentIndexing {
    using System.Windows.Forms;

    class DynaTextBox : TextBox, ScanToPDF.Plugin.DocumentIndexing.IDynaControl {
        public DynaTextBox(bool fixedSize) {
            if(!fixedSize) {
                Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            }
        }

        #region IDynaControl Members

        public DynaField DynaField { get { return (DynaField)Tag; } set { Tag = value; } }
        public object[] ValueList { set { } }
        public string StringValue {
            get { return Text; }
            set { Text = value; }
        }
        public object Value {
            get { return Text; }
            // A null value becomes an empty string through Convert.ToString.
            set { Text = System.Convert.ToString(value); }
        }
        /// <summary>
        /// Forwards to the TextBox's own CharacterCasing, so with Upper all typed text is turned
        /// into capitals.
        /// </summary>
        CharacterCasing IDynaControl.CharacterCasing { set { CharacterCasing = value; } }
        public object OtherDataSource { set { } }
        public string DisplayValue {
            get { return ""; }
            set { }
        }
        public string DisplayMemberValue {
            get { return ""; }
            set { }
        }

        bool IDynaControl.Focus() {
            return Focus();
        }

        int IDynaControl.Top {
            get { return Top; }
            set { Top = value; }
        }

        int IDynaControl.Height {
            get { return Height; }
            set { Height = value; }
        }

        #endregion
    }
}
