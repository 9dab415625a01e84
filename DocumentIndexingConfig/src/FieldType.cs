/*
 * Lists the kinds of input control a field can have; None is last, so its value is 12.
 */
namespace DocumentIndexingConfig
{
	public enum FieldType
	{
		TextBox,
		CheckBox,
		ListBox,
		DropDownList,
		DropDownCombo,
		DropDownSimple,
		Label,
		Date,
		TreeView,
		RadioButton,
		TextArea,
		ListView,
		None
	}
}
