/*
 * Check box that lets the indexing form handle a boolean field through the common IDynaControl
 * members; members meant for lists, data sources or casing do nothing.
 */
namespace ScanToPDF.Plugin.DocumentIndexing {
    using System.Windows.Forms;

    class DynaCheckBox : CheckBox, ScanToPDF.Plugin.DocumentIndexing.IDynaControl {
        /// <summary>
        /// Unless sizes are fixed, anchoring left, top and right makes the box stretch with the
        /// width of its table cell.
        /// </summary>
        public DynaCheckBox(bool fixedSize) {
            if(!fixedSize) {
                Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            }
        }

        #region IDynaControl Members

        public DynaField DynaField { get { return (DynaField)Tag; } set { Tag = value; } }
        public object[] ValueList { set { } }
        /// <summary>
        /// Reading gives "True" or "False", but writing sets the caption, which is how the settings
        /// class puts the prompt beside the box.
        /// </summary>
        public string StringValue {
            get { return Checked.ToString(); }
            set { Text = value; }
        }
        public object Value {
            get { return Checked; }
            // Convert.ToBoolean accepts "true"/"False" strings, booleans and numbers (0 gives
            // false); anything it rejects, such as "yes", unchecks the box, and null also gives
            // false.
            set {
                bool checkVal = false;
                if(value is string) {
                    try {
                        checkVal = System.Convert.ToBoolean(value);
                    }
                    catch {
                    }
                }
                else {
                    try {
                        checkVal = System.Convert.ToBoolean(value);
                    }
                    catch {
                    }
                }
                Checked = checkVal;
            }
        }
        public CharacterCasing CharacterCasing { set { } }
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
