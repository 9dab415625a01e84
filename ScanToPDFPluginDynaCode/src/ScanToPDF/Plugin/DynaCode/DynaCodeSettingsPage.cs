/*
 * Settings page that shows the plugin's script in a code editor. LoadData copies MainScript into
 * the editor, FlushData writes the editor text back, and the editor's Save and Compile events call
 * into these methods and the plugin. Compiling passes the editor text to the plugin and hands the
 * plugin script's compiler results back to the editor.
 */
using System;
using ScanToPDF;
using ScanToPDF.UI;
using Vallator.ToolKit.DynaCode;
using Vallator.Gui.CodeIDE;

namespace ScanToPDF.Plugin.DynaCode
	{
	/// <summary>
	/// Summary description for DynaCodeSettingsPage.
	/// </summary>
	public partial class DynaCodeSettingsPage : PluginPropertyPageBase<DynaCodeSettings, PlugInMain>
		{
		#region constructor
		public DynaCodeSettingsPage(PlugInMain plugInMain)
			: base(plugInMain)
			{
			try
				{
				InitializeComponent();
				}
			catch (Exception exception)
				{
				// A failure in the designer setup is shown as a warning instead of being thrown.
				base.plugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Warning, exception.Message);
				}

			this.codeEditor.Initialise(plugInMain.ScanToPDFInstance);
			this.codeEditor.Saved += new EventHandler<SaveEventArgs>(codeEditor_Save);
			this.codeEditor.CompileCode += new EventHandler<CompileEventArgs>(codeEditor_Compile);
			}
		#endregion

		#region LoadData
		public override void LoadData()
			{
			base.LoadData();
			try
				{
				// The language is chosen from the script text: VB when the helper detects it,
				// otherwise C#. Errors here are ignored and the editor is started anyway.
				codeEditor.CurrentCodeLanguage = AssemblyReferencerHelper.IsCodeVB(base.editedSettings.MainScript) ? CodeLanguage.VB : CodeLanguage.CS;
				codeEditor.CodeText = base.editedSettings.MainScript;
				}
			catch
				{
				}
			this.codeEditor.StartIt();
			}
		#endregion
		#region FlushData
		public override void FlushData()
			{
			base.FlushData();
			base.editedSettings.MainScript = this.codeEditor.CodeText;
			}
		#endregion

		private void codeEditor_Save(object sender, SaveEventArgs e)
			{
			// Saving in the editor commits its text to the edited settings.
			this.FlushData();
			}

		private void codeEditor_Compile(object sender, CompileEventArgs e)
			{

			// update the code within Vallator
			try
				{
				// Errors are swallowed, so the compiler results read next are whatever the plugin
				// script holds after the attempt.
				base.plugInMain.ActualizeCode(e.CodeText);
				}
			catch
				{
				}
			// link the Vallator sript's compiler result
			e.CompilerResults = base.plugInMain.oScript.CompilerResults;
			}
		}
	}
