/*
 * Combo box used for the three drop-down field styles, filled either from a plain item list or
 * from a bound data source whose display and value columns are chosen through DisplayMemberValue
 * and DisplayValue.
 */
namespace ScanToPDF.Plugin.DocumentIndexing {
    using System.Data;
    using System.Windows.Forms;

    class DynaDropdownList : ComboBox, ScanToPDF.Plugin.DocumentIndexing.IDynaControl {
        public DynaDropdownList(bool fixedSize, ComboBoxStyle comboBoxStyle) {
            DropDownStyle = comboBoxStyle;
            if(!fixedSize) {
                Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            }
        }
        
        #region IDynaControl Members

        public DynaField DynaField { get { return (DynaField)Tag; } set { Tag = value; } }
        public object[] ValueList {
            // Items are appended, so setting this twice keeps both lists.
            set { Items.AddRange(value); }
        }
        public string StringValue {
            get { return Text; }
            set { Text = value; }
        }
        public object Value {
            get { return Text; }
            // The text is set first; for a non-empty value FindStringExact, which ignores case,
            // selects the matching item. With no match SelectedIndex becomes -1, which can clear
            // the text, so editable styles write it back, while a DropDownList is left with no
            // selection.
            set {
                var str = System.Convert.ToString(value);
                Text = str;
                if(str != string.Empty && str != null) {
                    int idx = this.FindStringExact(str);
                    SelectedIndex = idx;
                    if(idx < 0 && DropDownStyle != ComboBoxStyle.DropDownList)
                        Text = str;
                }
            }
        }
        public CharacterCasing CharacterCasing { set { } }
        public object OtherDataSource { set { DataSource = value; } }
        public string DisplayValue {
            get { return Text; }
            // Sets ValueMember, the column that DisplayMemberValue reads back.
            set { ValueMember = value; }
        }
        public string DisplayMemberValue {
            // Needs a data source whose items are DataRowView. With columns Code and Name,
            // ValueMember Code and DisplayMember Name, the box shows Name and this returns the
            // selected row's Code, or an empty string when nothing is selected or there is no data
            // source.
            get { 
                if(DataSource != null) {
                    var row = (DataRowView)SelectedItem;
                    if(row == null) {
                        return string.Empty;
                    }
                    else {
                        return row.Row[ValueMember].ToString();
                    }
                }
                else {
                    return string.Empty;
                }
            }
            set { DisplayMember = value; }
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
