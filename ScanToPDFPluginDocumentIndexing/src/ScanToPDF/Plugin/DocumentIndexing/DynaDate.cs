/*
 * Date field built on SuperCalendar that uses DateTime.MinValue as its marker for no date, showing
 * it as an empty string or null through IDynaControl.
 */
namespace ScanToPDF.Plugin.DocumentIndexing {
    using System.Windows.Forms;

    class DynaDate : SuperCalendar, ScanToPDF.Plugin.DocumentIndexing.IDynaControl {
        public DynaDate(bool fixedSize) {
            if(!fixedSize) {
                Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            }
        }

        #region IDynaControl Members

        public DynaField DynaField { get { return (DynaField)Tag; } set { Tag = value; } }
        public object[] ValueList { set { } }
        /// <summary>
        /// Empty for the marker, otherwise the full date and time in the current culture's format.
        /// </summary>
        public string StringValue {
            get {
                var date = base.Value;
                if(date == System.DateTime.MinValue) {
                    return string.Empty;
                }
                else {
                    return date.ToString();
                }
            }
            // An empty or unparsable string clears the date, because TryParse sets the out value
            // to MinValue on failure.
            set {
                var date = System.DateTime.MinValue;
                if (!string.IsNullOrEmpty(value))
                    System.DateTime.TryParse(value, out date);
                base.Value = date;
            }
        }
        public object Value {
            get {
                // Only the date part is returned, so a stored time of 14:30 is dropped; null means
                // no date is set.
                return base.Value == System.DateTime.MinValue ? null : (object)base.Value.Date;
            }
            // null clears the date; a value Convert.ToDateTime cannot handle leaves the current
            // date unchanged.
            set {
                try {
                    if(value == null) {
                        base.Value = System.DateTime.MinValue;
                    }
                    else {
                        base.Value = System.Convert.ToDateTime(value);
                    }
                }
                catch {}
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
