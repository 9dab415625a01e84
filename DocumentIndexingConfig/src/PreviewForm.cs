/*
 * Shows a live preview of a data entry form described by one window setting and a list of field
 * settings. When the form loads, LoadFrom turns each field setting into a bottom-docked panel that
 * holds a caption and an input control. It then adds a spacer and an OK/Cancel bar and sizes the
 * window from the static running height intFormHeight, which Load resets to zero afterwards. Tree
 * fields are filled by LoadNodeToTree, which keeps the previous node depth in a static counter on
 * the main form. OK checks every text box against its field's mandatory flag and regular
 * expression.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Vallator.Core.Localisation;

namespace DocumentIndexingConfig
{
	/// <summary>
	/// Summary description for PreviewForm.
	/// </summary>
	public class PreviewForm : System.Windows.Forms.Form
	{
#region Class Variables

		/// <summary>
		/// Running total of the heights of the field panels built by LoadFrom, which sets the
		/// window height from it. It is static, so every preview form shares it, and
		/// PreviewForm_Load zeroes it after each build.
		/// </summary>
		public static int	intFormHeight;
		public static int	intFormWidth;
		/// <summary>
		/// Field settings, each cast to DynaFormSettings. LoadFrom turns them into controls, and
		/// the OK handler matches them to text boxes by name.
		/// </summary>
		public ArrayList alFields		= new ArrayList();	
		/// <summary>
		/// Supplies the window caption that LoadFrom puts in the title bar.
		/// </summary>
		public DynaWindowSettings objClsFormProperties	= new DynaWindowSettings();
		public static int	intTagCount;
		#endregion
		private System.ComponentModel.Container components = null;
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PreviewForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(496, 341);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frm_Preview";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Preview Form";
			this.Load += new System.EventHandler(this.PreviewForm_Load);
			this.ResumeLayout(false);
		}

		#endregion
		
		/// <summary>
		/// May be null; LoadFrom then keeps the English OK and Cancel texts.
		/// </summary>
		private Vallator.Core.Localisation.ILocaliser Localiser {get; set;}

		public PreviewForm(Vallator.Core.Localisation.ILocaliser localiser)
		{
			Localiser = localiser;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The localised title set here is replaced by the configured window caption once the
			// form loads.
			LoadLanguageDependantStuff(localiser);
		}

		/// <summary>
		/// Chains to the first constructor, then replaces the field list and window settings. Both
		/// are read only when Load fires, so the values given here are the ones previewed.
		/// </summary>
		public PreviewForm(Vallator.Core.Localisation.ILocaliser localiser, DynaWindowSettings objFormProperties,ArrayList alControl) : this(localiser)
		{
			alFields				= alControl;
			objClsFormProperties	= objFormProperties;
		}

		/// <summary>
		/// Applies localisation to all controls on the form.
		/// </summary>
		/// <param name="localiser"></param>
		private void LoadLanguageDependantStuff(Vallator.Core.Localisation.ILocaliser localiser)
		{
			if(localiser != null)
			{
				Text = localiser.ResourceString("DocumentIndexingConfig.PreviewForm.Text");
			}
		}

		private void PreviewForm_Load(object sender, System.EventArgs e)
		{
			// Controls are built at load time, so the field list set by the second constructor is
			// already in place.
			LoadFrom(this.objClsFormProperties,	this.alFields, this);	
			// Reset after building because intFormHeight is static. Without this, the next preview
			// would start from this form's total and open taller.
			intFormHeight = 0;
		}


		private void btn_preview_Cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btn_Preview_Ok_Click(object sender, System.EventArgs e)
		{
			// Only children of top-level controls are examined, which is where LoadFrom puts each
			// field's input inside its panel. The exact type-name compare matches plain TextBox
			// controls, which covers both textbox and textarea fields.
			foreach(Control c in this.Controls)
			{
				if(c.Controls.Count > 0)
				{
					for (int k=0; k < c.Controls.Count; k++) 
					{
						if (c.Controls[k].GetType().ToString() == "System.Windows.Forms.TextBox") 
						{
							TextBox txt	= (TextBox)c.Controls[k]; 
							for (int i=0; i < alFields.Count; i++) 
							{
								DynaFormSettings dfs = new DynaFormSettings();
								dfs	= (DynaFormSettings) alFields[i];
								if (txt.Name == dfs.Name) 
								{
									// Mandatory is compared as text, case-insensitively, so "True"
									// counts but "yes" does not. The first blank or all-space
									// mandatory field stops the whole check. Pattern failures do
									// not stop it, and a blank field that is not mandatory still
									// goes through its pattern. On success nothing else happens
									// and the form stays open.
									if (dfs.Mandatory.ToLower() == "true" && txt.Text.Trim().Length == 0)
									{
										DocumentIndexingSettingsMainForm.MessageBoxMessage(Localiser != null ? Localiser.ResourceString("DocumentIndexingConfig.PleaseDoNotLeaveTheFieldBlankMessage.Text", txt.Name) : "Please do not leave " + txt.Name + " blank.");
										txt.Focus();
										return;
									}
									else
										ValidateControl(txt, dfs.Pattern, dfs.Error);
								}
							}
						}
					}
				}
			}
		}

		private void btn_Preview_Close_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// To Check textbox's integrity base on the pattern
		/// </summary>
		public static void ValidateControl(TextBox txtControl,string strPattern,string strError)
		{
			string strText	= txtControl.Text;

			try 
			{
				// IsMatch looks for the pattern anywhere in the text, so a pattern needs ^ and $
				// to demand a full match. For example, \d+ accepts "ab1" but ^\d+$ does not. A
				// null or malformed pattern makes the constructor throw, and the catch passes that
				// on to the caller.
				System.Text.RegularExpressions.Regex ValidPattern = new System.Text.RegularExpressions.Regex(strPattern);
				if (!ValidPattern.IsMatch(strText)) 
				{
					// On a mismatch the message is shown, then the whole text is selected for
					// retyping. Nothing is returned, so callers cannot tell whether the text
					// passed.
					MessageBox.Show(strError);
					txtControl.Focus();
					txtControl.Select(0, txtControl.Text.Length);
				}
			}
			catch (Exception exc)
			{
				throw exc;
			}
		}

		/// <summary>
		/// Load tree view for the preview form.
		/// </summary>
		/// <param name="alNodes"></param> 
		/// <param name="tvMain"></param>
		private void LoadNodeToTree(ArrayList alNodes, TreeView tvMain)
		{
			// Each entry is "text|tag", and the number of '_' parts in the tag is its depth.
			// DocumentIndexingSettingsMainForm.intTagCount carries the previous entry's depth, and
			// SelectedNode marks the last node added. For tags 1, 1_2, 1_2_3, 1_4 the depths are
			// 1, 2, 3, 2. The second and third entries become children of the node before them,
			// and the fourth climbs 3 - 2 + 1 = 2 levels, from 1_2_3 to 1, and is added under it.
			if (alNodes!=null && alNodes.Count > 0)
			{
				for (int i=0; i < alNodes.Count; i++) 
				{
					string[] strNodeValues	= new string[10];
					// Every entry must contain '|', since index 1 is read; only the first two
					// parts are used.
					strNodeValues			= alNodes[i].ToString().Split('|');
					string[] strSubString	= new string[20];
					strSubString			= strNodeValues[1].Split('_');
					// The first entry always becomes a root node, whatever its depth.
					if (i==0) 
					{
						TreeNode tn	= new TreeNode();
						tn.Text		= strNodeValues[0];
						tn.Tag		= strNodeValues[1];
						tvMain.Nodes.Add(tn);
						tvMain.SelectedNode	= tn;
					}
					else 
					{
						// Shallower than the previous entry: the code climbs one level per step of
						// difference, plus one more, to reach the parent for the new node's depth.
						if (strSubString.Length < DocumentIndexingSettingsMainForm.intTagCount) 
						{
							int intLevel	= DocumentIndexingSettingsMainForm.intTagCount - strSubString.Length + 1;
							for (int k=0; k< intLevel; k++) 
							{
								tvMain.SelectedNode	= tvMain.SelectedNode.Parent;
							}
							TreeNode tnItem		= new TreeNode();
							TreeNode tnSelect	= new TreeNode();
							tnSelect			= tvMain.SelectedNode;
							tnItem.Text			= strNodeValues[0];
							tnItem.Tag			= strNodeValues[1];
							if (tnSelect == null)
								tvMain.Nodes.Add(tnItem);
							else
								tnSelect.Nodes.Add(tnItem);
							tvMain.SelectedNode = tnItem;
						}
							//	if the string of the current row is longer than the previous one then the current node (tvMain.SelectedNode)
							//	is going to be the parent of the current row(text).
						else if (strSubString.Length > DocumentIndexingSettingsMainForm.intTagCount) 
						{
							TreeNode tnItem1	= new TreeNode();
							tnItem1.Text		= strNodeValues[0];
							tnItem1.Tag			= strNodeValues[1];
							TreeNode tnSelect	= new TreeNode();
							tvMain.SelectedNode.Nodes.Add(tnItem1);
							tvMain.SelectedNode = tnItem1;
						}
							//	if the string of the current row is the same length as the one before, the current node will the parent of the
							//	previous so we have to shift one position to the left and then add the text.
						else if (strSubString.Length == DocumentIndexingSettingsMainForm.intTagCount) 
						{
							tvMain.SelectedNode	= tvMain.SelectedNode.Parent;
							TreeNode tnSelect	= new TreeNode();
							TreeNode tnItem		= new TreeNode();
							tnSelect			= tvMain.SelectedNode;
							tnItem.Text			= strNodeValues[0];
							tnItem.Tag			= strNodeValues[1];
							if (tnSelect == null)
								tvMain.Nodes.Add(tnItem);
							else
								tnSelect.Nodes.Add(tnItem);
							tvMain.SelectedNode = tnItem;
						}
					}
					// Stored after every entry, including the first, so the next entry compares
					// against this one's depth.
					DocumentIndexingSettingsMainForm.intTagCount	= strSubString.Length;	
				}
			}
		}

		// Method to Create Controls dynamically
		public void LoadFrom(DynaWindowSettings objFormProperties,  ArrayList alFormControls, PreviewForm objPreview)
		{
			// Overwrites any localised title with the configured caption.
			objPreview.Text	= objFormProperties.WindowCaption;
				
			// Each entry must be a DynaFormSettings. Its Type is compared case-insensitively with
			// the fixed names below, and an unknown type adds no control. Bottom-docked controls
			// added later are docked first, so the fields appear top to bottom in list order, and
			// the spacer and button bar added afterwards sit below them.
			for (int k=0; k < alFormControls.Count; k++) 
			{
				DynaFormSettings dynaFormControl = new DynaFormSettings();
				dynaFormControl	= (DynaFormSettings) alFormControls[k];
				
				// Create TextBox.
				if (dynaFormControl.Type.ToString().ToLower() == "textbox") 
				{
					Panel pnlTextBox	= new Panel();
					Label lblCaption	= new Label();
					TextBox txtBox		= new TextBox();
					pnlTextBox.Height	= 35;
					pnlTextBox.Dock		= System.Windows.Forms.DockStyle.Bottom;
					lblCaption.Text		= dynaFormControl.Prompt;
					lblCaption.AutoSize	= true;
					txtBox.Name			= dynaFormControl.Name;
					txtBox.Text			= dynaFormControl.Default;
					txtBox.Width		= 250;
					txtBox.Height		= 23;
					lblCaption.Dock		= System.Windows.Forms.DockStyle.Left;
					// The box is docked right and the caption left inside the panel, so the inputs
					// line up on the right edge whatever the caption length.
					txtBox.Dock			= System.Windows.Forms.DockStyle.Right;

					// CharacterCasing must not be null here; values other than upper or lower keep
					// normal casing.
					if (dynaFormControl.CharacterCasing.ToLower() == "upper") 
					{
						txtBox.CharacterCasing	= CharacterCasing.Upper;				
					}
					if (dynaFormControl.CharacterCasing.ToLower() == "lower") 
					{
						txtBox.CharacterCasing	= CharacterCasing.Lower;				
					}
					pnlTextBox.Controls.Add(txtBox);
					pnlTextBox.Controls.Add(lblCaption);
					objPreview.Controls.Add(pnlTextBox);
					intFormHeight+= 35;		
				}
				
				// Create Date
				if (dynaFormControl.Type.ToString().ToLower() == "date") 
				{
					Panel pnlTextBox	= new Panel();
					Label lblCaption	= new Label();
					DateTimePicker txtBox		= new DateTimePicker();
					pnlTextBox.Height	= 35;
					pnlTextBox.Dock		= System.Windows.Forms.DockStyle.Bottom;
					lblCaption.Text		= dynaFormControl.Prompt;
					lblCaption.AutoSize	= true;
					txtBox.Name			= dynaFormControl.Name;
					txtBox.Width		= 250;
					txtBox.Height		= 23;
					// Shows day, short month name and four-digit year. No default is applied, so
					// the picker opens on the current date.
					txtBox.Format       = DateTimePickerFormat.Custom;
					txtBox.CustomFormat = "dd MMM yyyy";
					lblCaption.Dock		= System.Windows.Forms.DockStyle.Left;
					txtBox.Dock			= System.Windows.Forms.DockStyle.Right;
					pnlTextBox.Controls.Add(txtBox);
					pnlTextBox.Controls.Add(lblCaption);
					objPreview.Controls.Add(pnlTextBox);
					intFormHeight+= 35;		
				}

				// Create label.
				if (dynaFormControl.Type.ToString().ToLower() == "label") 
				{
					// Label entries get a panel with the prompt only and no named control, so
					// nothing is validated for them.
					Panel pnlLabel			= new Panel();
					Label lblText			= new Label();
					pnlLabel.Height			= 35;
					pnlLabel.Dock			= System.Windows.Forms.DockStyle.Bottom;
					lblText.Text			= dynaFormControl.Prompt;
					lblText.AutoSize		= true;
					lblText.Dock			= System.Windows.Forms.DockStyle.Left;
					pnlLabel.Controls.Add(lblText);
					objPreview.Controls.Add(pnlLabel);
					intFormHeight+= 35;
				}

				// Create DropDown
				if (dynaFormControl.Type.ToString().ToLower() == "dropdownlist") 
				{
					Panel pnlDropDown		= new Panel();
					Label lblCaption		= new Label();
					ComboBox cmbFille		= new ComboBox();
					pnlDropDown.Height		= 35;
					lblCaption.Text			= dynaFormControl.Prompt;
					lblCaption.AutoSize		= true;
					cmbFille.Name			= dynaFormControl.Name;
					cmbFille.Width			= 250;
					cmbFille.Height			= 23;
					// This placeholder is replaced by the field's Default at the end of the
					// branch.
					cmbFille.Text			= "--Select--";
					pnlDropDown.Dock		= DockStyle.Bottom;
					lblCaption.Dock			= DockStyle.Left;
					cmbFille.Dock			= DockStyle.Right;
					string[] strDefaults	= new string[50];
					if (dynaFormControl.DefaultList != null)
					{
						// Items come from the comma-separated DefaultList with no trimming, so
						// "Red, Green" gives "Red" and " Green".
						strDefaults	= dynaFormControl.DefaultList.Split(',');
						for (int i=0; i < strDefaults.Length; i++) 
						{
							cmbFille.Items.Add(strDefaults[i]);
						}	
					}
					if(dynaFormControl.OtherDataSource != null) 
					{
						// The further source is queried only when its connection string is not
						// empty.
						if (dynaFormControl.OtherDataSource.ConnectionString !="") 
						{
							OLEDBDataSourceHelper objOleDb	= new OLEDBDataSourceHelper();
							objOleDb.FillDropDownList(dynaFormControl.OtherDataSource.ConnectionString, dynaFormControl.OtherDataSource.SqlQuery, dynaFormControl.OtherDataSource.TextField,dynaFormControl.OtherDataSource.ValueField, cmbFille);	
						}
					}

					// Applied last, so the default text shows even when it is not one of the
					// items.
					cmbFille.Text			= dynaFormControl.Default;
					pnlDropDown.Controls.Add(cmbFille);
					pnlDropDown.Controls.Add(lblCaption);
					objPreview.Controls.Add(pnlDropDown);
					intFormHeight+= 35;
				}	
				
				// Dropdown-Combo
				if (dynaFormControl.Type.ToString().ToLower() == "dropdowncombo") 
				{
					// Built the same way as the dropdownlist branch.
					Panel pnlDropDown	= new Panel();
					Label lblCaption	= new Label();
					ComboBox cmbFille	= new ComboBox();
					pnlDropDown.Height	= 35;
					lblCaption.Text		= dynaFormControl.Prompt;
					lblCaption.AutoSize	= true;
					cmbFille.Name		= dynaFormControl.Name;
					cmbFille.Width		= 250;
					cmbFille.Height		= 23;
					cmbFille.Text		= "--Select--";
					pnlDropDown.Dock	= DockStyle.Bottom;
					lblCaption.Dock		= DockStyle.Left;
					cmbFille.Dock		= DockStyle.Right;
					string[] strDefaults	= new string [50];
					if (dynaFormControl.DefaultList != null) 
					{
						strDefaults	= dynaFormControl.DefaultList.Split(',');
						for (int i=0; i < strDefaults.Length; i++) 
						{
							cmbFille.Items.Add(strDefaults[i]);
						}	
					}
					if(dynaFormControl.OtherDataSource != null) 
					{
						if (dynaFormControl.OtherDataSource.ConnectionString !="") 
						{
							OLEDBDataSourceHelper objOleDb	= new OLEDBDataSourceHelper();
							objOleDb.FillDropDownList(dynaFormControl.OtherDataSource.ConnectionString, dynaFormControl.OtherDataSource.SqlQuery, dynaFormControl.OtherDataSource.TextField,dynaFormControl.OtherDataSource.ValueField, cmbFille);	
						}
					}

					cmbFille.Text		= dynaFormControl.Default;
					pnlDropDown.Controls.Add(cmbFille);
					pnlDropDown.Controls.Add(lblCaption);
					objPreview.Controls.Add(pnlDropDown);
					intFormHeight+= 35;
				}	
				
				//Dropdown-simple
				if (dynaFormControl.Type.ToString().ToLower() == "dropdownsimple") 
				{
					// Built the same way as the dropdownlist branch.
					Panel pnlDropDown	= new Panel();
					Label lblCaption	= new Label();
					ComboBox cmbFille	= new ComboBox();
					pnlDropDown.Height	= 35;
					lblCaption.Text		= dynaFormControl.Prompt;
					lblCaption.AutoSize	= true;
					cmbFille.Name		= dynaFormControl.Name;
					cmbFille.Width		= 250;
					cmbFille.Height		= 23;
					cmbFille.Text		= "--Select--";
					pnlDropDown.Dock	= DockStyle.Bottom;
					lblCaption.Dock		= DockStyle.Left;
					cmbFille.Dock		= DockStyle.Right;
					string[] strDefaults	= new string [50];
					if (dynaFormControl.DefaultList != null) 
					{
						strDefaults	= dynaFormControl.DefaultList.Split(',');
						for (int i=0; i < strDefaults.Length; i++) 
						{
							cmbFille.Items.Add(strDefaults[i]);
						}	
					}
					if(dynaFormControl.OtherDataSource != null) 
					{
						if (dynaFormControl.OtherDataSource.ConnectionString !="") 
						{
							OLEDBDataSourceHelper objOleDb	= new OLEDBDataSourceHelper();
							objOleDb.FillDropDownList(dynaFormControl.OtherDataSource.ConnectionString, dynaFormControl.OtherDataSource.SqlQuery, dynaFormControl.OtherDataSource.TextField,dynaFormControl.OtherDataSource.ValueField, cmbFille);	
						}
					}

					cmbFille.Text		= dynaFormControl.Default;
					pnlDropDown.Controls.Add(cmbFille);
					pnlDropDown.Controls.Add(lblCaption);
					objPreview.Controls.Add(pnlDropDown);
					intFormHeight+= 35;
				}	
				
				// Create ListBox
				if (dynaFormControl.Type.ToString().ToLower() == "listbox") 
				{
					Panel pnlListBox		= new Panel();
					Label lblCaption		= new Label();
					ListBox lstFill			= new ListBox();
					pnlListBox.Height		= 80;
					lblCaption.Text			= dynaFormControl.Prompt;
					lblCaption.AutoSize		= true;
					lstFill.Name			= dynaFormControl.Name;
					lstFill.Width			= 250;
					lstFill.Height			= 80;
					pnlListBox.Dock			= DockStyle.Bottom;
					lblCaption.Dock			= DockStyle.Left;
					lstFill.Dock			= DockStyle.Right;
					lstFill.HorizontalScrollbar = true;
					string[] strDefaults	= new string [50];
					if (dynaFormControl.DefaultList != null) 
					{
						strDefaults	= dynaFormControl.DefaultList.Split(',');
						for (int i=0; i < strDefaults.Length; i++) 
						{
							lstFill.Items.Add(strDefaults[i]);
						}	
					}
					// Setting Text on a ListBox selects the item whose text equals Default, if
					// there is one.
					lstFill.Text		= dynaFormControl.Default;
					pnlListBox.Controls.Add(lstFill);
					pnlListBox.Controls.Add(lblCaption);
					objPreview.Controls.Add(pnlListBox);
					// Adds 90 to the running height, 10 more than the 80-pixel panel.
					intFormHeight+= 90;
				}	
				
				//TreeView
				if (dynaFormControl.Type.ToString().ToLower() == "treeview") 
				{
					Panel pnlTreeView		= new Panel();
					Label lblCaption		= new Label();
					TreeView trvTreeView			= new TreeView();
					pnlTreeView.Height		= 110;
					lblCaption.Text			= dynaFormControl.Prompt;
					lblCaption.AutoSize		= true;
					trvTreeView.Name			= dynaFormControl.Name;
					trvTreeView.Width			= 250;
					trvTreeView.Height			= 75;
					pnlTreeView.Dock			= DockStyle.Bottom;
					lblCaption.Dock			= DockStyle.Left;
					trvTreeView.Dock			= DockStyle.Right;	
					trvTreeView.Scrollable		= true;
					// CollectionItem holds the "text|tag" entries; a null or empty list leaves the
					// tree empty.
					LoadNodeToTree(dynaFormControl.CollectionItem,trvTreeView);
					pnlTreeView.Controls.Add(trvTreeView);
					pnlTreeView.Controls.Add(lblCaption);
					objPreview.Controls.Add(pnlTreeView);
					intFormHeight+= 110;
						
				}	
				
				// Text Area
				if (dynaFormControl.Type.ToString().ToLower() == "textarea") 
				{
					Panel pnlTextArea	= new Panel();
					Label lblCaption	= new Label();
					TextBox txtTextArea	= new TextBox();
					pnlTextArea.Height	= 60;
					pnlTextArea.Dock	= DockStyle.Bottom;
					lblCaption.Text		= dynaFormControl.Prompt;
					lblCaption.AutoSize	= true;
					txtTextArea.Name	= dynaFormControl.Name;
					txtTextArea.Multiline= true;
					txtTextArea.Width	= 250;
					txtTextArea.Height	= 50;
					txtTextArea.Text	= dynaFormControl.Default;
					lblCaption.Dock		= DockStyle.Left;
					txtTextArea.Dock	= DockStyle.Right;
					if (dynaFormControl.CharacterCasing.ToLower() == "upper") 
					{
						txtTextArea.CharacterCasing	= CharacterCasing.Upper;				
					}
					if (dynaFormControl.CharacterCasing.ToLower() == "lower") 
					{
						txtTextArea.CharacterCasing	= CharacterCasing.Lower;				
					}
					pnlTextArea.Controls.Add(txtTextArea);
					pnlTextArea.Controls.Add(lblCaption);
					objPreview.Controls.Add(pnlTextArea);
					// Adds 65 to the running height for the 60-pixel panel.
					intFormHeight+= 65;

				}
				
				// Radio Button
				if (dynaFormControl.Type.ToString().ToLower() == "radiobutton") 
				{
					Panel pnlRadioButton	= new Panel();
					Label lblCaption		= new Label();
					pnlRadioButton.Height	= 35;
					pnlRadioButton.Dock		= DockStyle.Bottom;
					lblCaption.Text			= dynaFormControl.Prompt;
					lblCaption.Dock			= DockStyle.Left;
					lblCaption.AutoSize		= true;
					string[] strRadioValues	= new string[20];
					// DefaultList and Default must both be set for radio and check fields, because
					// they are split and trimmed without a null check.
					strRadioValues		= dynaFormControl.DefaultList.Split(',');
					for (int i=0; i < strRadioValues.Length; i++) 
					{
						RadioButton rbRadio		= new RadioButton();
						rbRadio.Text			= strRadioValues[i];
						// Names join the position, "rb" and the value, so "Yes,No" gives 0rbYes
						// and 1rbNo, and repeated values still get distinct names.
						rbRadio.Name			= i + "rb"+strRadioValues[i].ToString();
						rbRadio.Dock			= DockStyle.Right;
						// The option whose trimmed text equals the trimmed Default starts checked.
						// The radios share one panel, which groups them.
						if (rbRadio.Text.ToString().Trim() == dynaFormControl.Default.Trim()) 
						{
							rbRadio.Checked = true;
						}
						pnlRadioButton.Controls.Add(rbRadio);
					}
					pnlRadioButton.Controls.Add(lblCaption);
					objPreview.Controls.Add(pnlRadioButton);
					intFormHeight+= 35;
				}	


				// CheckBox
				if (dynaFormControl.Type.ToString().ToLower() == "checkbox") 
				{
					// Same layout as the radio branch but with check boxes, so several options can
					// be ticked; those matching Default start ticked.
					Panel pnlRadioButton	= new Panel();
					Label lblCaption		= new Label();
					pnlRadioButton.Height	= 35;
					pnlRadioButton.Dock		= DockStyle.Bottom;
					lblCaption.Text			= dynaFormControl.Prompt;
					lblCaption.Dock			= DockStyle.Left;
					lblCaption.AutoSize		= true;
					string[] strRadioValues	= new string[20];
					strRadioValues		= dynaFormControl.DefaultList.Split(',');
					for (int i=0; i < strRadioValues.Length; i++) 
					{
						System.Windows.Forms.CheckBox rbRadio		= new CheckBox();
						rbRadio.Text			= strRadioValues[i].ToString();
						rbRadio.Name			= i + "rb"+strRadioValues[i].ToString();
						if (rbRadio.Text.ToString().Trim() == dynaFormControl.Default.Trim()) 
						{
							rbRadio.Checked = true;
						}
						rbRadio.Dock			= DockStyle.Right;
						pnlRadioButton.Controls.Add(rbRadio);
					}
					pnlRadioButton.Controls.Add(lblCaption);
					objPreview.Controls.Add(pnlRadioButton);
					intFormHeight+= 35;
				}
			}	

			objPreview.Height	= intFormHeight + 35; 
			Panel pnlSpace		= new Panel();
			Label lblSpace		= new Label();
			// Gives a 10-pixel gap between the last field and the button bar.
			pnlSpace.Height		= 10;
			pnlSpace.Dock		= System.Windows.Forms.DockStyle.Bottom;
			objPreview.Controls.Add(pnlSpace);
			// The final height is the summed field heights plus 75. For two text fields and a list
			// box that is 35 + 35 + 90 + 75 = 235 pixels.
			objPreview.Height	= intFormHeight + 75;
			Panel p1=new Panel();
			Button btn_preview_Cancel= new System.Windows.Forms.Button();
			Button btn_Preview_Ok	= new System.Windows.Forms.Button();
			p1.Controls.Add(btn_Preview_Ok);
			p1.Controls.Add(btn_preview_Cancel);
			p1.Dock=System.Windows.Forms.DockStyle.Bottom; 
			p1.Name = "panel1";
			p1.Size = new System.Drawing.Size(496, 24);
			p1.TabIndex = 10;
			// The two 48-pixel buttons sit at x 208 and 256, so they touch, with OK on the left.
			btn_Preview_Ok.Location = new System.Drawing.Point(208, 0);
			btn_preview_Cancel.Name = "btn_preview_Cancel";
			btn_preview_Cancel.Size = new System.Drawing.Size(48, 23);
			btn_preview_Cancel.TabIndex = 1;
			btn_preview_Cancel.Text = "Cancel";
			// Handlers are attached here because these buttons are created at run time, not by the
			// designer.
			btn_preview_Cancel.Click += new System.EventHandler(this.btn_preview_Cancel_Click);
			btn_preview_Cancel.Location = new System.Drawing.Point(256, 0);
			btn_Preview_Ok.Name = "btn_Preview_Ok";
			btn_Preview_Ok.Size = new System.Drawing.Size(48, 23);
			btn_Preview_Ok.TabIndex = 0;
			btn_Preview_Ok.Text = "OK";
			btn_Preview_Ok.Click += new System.EventHandler(this.btn_Preview_Ok_Click);
			objPreview.Controls.Add(p1);

			// Empty side panels give a 10-pixel left and 20-pixel right margin. They are added
			// last, so they are docked before the bottom panels and run the full height of the
			// form.
			Panel pnlHSpace			= new Panel();
			pnlHSpace.Width			= 10;
			pnlHSpace.Dock			= DockStyle.Left;
			objPreview.Controls.Add(pnlHSpace);
			Panel pnlVSpace			= new Panel();
			pnlVSpace.Width			= 20;
			pnlVSpace.Dock			= DockStyle.Right;
			objPreview.Controls.Add(pnlVSpace);
			objPreview.AutoScroll	= true;

			// Without a localiser the English OK and Cancel texts stay.
			if(Localiser != null)
			{
				btn_Preview_Ok.Text		= Localiser.ResourceString("Standard.CmdOKText");
				btn_preview_Cancel.Text	= Localiser.ResourceString("Standard.CmdCancelText");
			}
		}
	}
}
