/*
 * Adds a prefix field and a job number field to the host's client area, serves their text as the
 * Prefix, JobNo and JobNoCounterId variables, and after each save batch offers to zip the saved
 * files into an archive named after the job number. BuildUI creates the text boxes that the other
 * two handlers read, and until it has run those fields are null, so EndOfSaveBatch skips zipping.
 * When the host supplies a counter reset control, its id follows the job number, encoded as an XML
 * name, so that a counter is kept per job.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using ScanToPDF;
using ScanToPDF.Plugin;
using ScanToPDF.Plugin.DynaCode;
using Vallator.ToolKit;

namespace CustomCode
	{
	class VallatorScript
		{
		#region constants
		/// <summary>
		/// Written back into the prefix box at the end of every save batch, so a typed prefix lasts
		/// for one batch only.
		/// </summary>
		const string STR_PrefixDefaultValue  = "Exch";
		const string STR_JobNoDefaultValue   = "Test";

		const string STR_PrefixVarName		 = "Prefix";
		const string STR_JobNoVarName		 = "JobNo";
		/// <summary>
		/// The value of this variable is the job number passed through XmlConvert.EncodeLocalName,
		/// the same form given to the counter's AssociatedId; for example, "Job 1" yields
		/// "Job_x0020_1".
		/// </summary>
		const string STR_JobNoCounterIdVarName = "JobNoCounterId";

		const string STR_ZipFileCaption	 = "Zip PDF files";
		const string STR_ZipFileQuestion = "Would you like to add the {0} saved file(s) to the zip file '{1}'?";
		#endregion

		#region definition of component Fields
		Panel		prefixPanel, jobNoPanel;
		Label		prefixLabel, jobNoLabel;
		TextBox		prefixTextBox, jobNoTextBox;
		#endregion

		/// <summary>
		/// Set only when the host's CounterResetControl also implements IIdAssociation; otherwise
		/// it stays null and edits to the job number reach no counter.
		/// </summary>
		ScanToPDF.IIdAssociation counterReset = null;


		#region BuilUI
		private void BuildUI(object sender, UIEventArgs e)
			{
			// Runs on both triggers, and each run builds new panels and replaces the fields, so
			// the handlers read the text boxes from the latest build.
			if (e.EventTriggerId == EventTriggerId.OnManageCustomPluginClientArea ||
				e.EventTriggerId == EventTriggerId.OnClientAreaVisibilityChange)
				{
 				#region build the prefix panel
				prefixPanel					= new Panel();
				prefixLabel					= new Label();
				prefixTextBox				= new TextBox();

				prefixPanel.Name			= "prefixPanel";
				prefixPanel.Size			= new System.Drawing.Size(200, 27);
				prefixPanel.Dock			= DockStyle.Top;
				prefixPanel.Controls.Add(prefixTextBox);
				prefixPanel.Controls.Add(prefixLabel);

				prefixLabel.Size			= new System.Drawing.Size(80, 27);
				prefixLabel.Text			= STR_PrefixVarName;
				prefixLabel.TextAlign		= System.Drawing.ContentAlignment.MiddleLeft;

				prefixTextBox.Anchor		= (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
				prefixTextBox.Location		= new System.Drawing.Point(88, 4);
				// The box starts 88 pixels in, past the 80-pixel label, and its right anchor lets
				// it widen along with the panel.
				prefixTextBox.Size			= new System.Drawing.Size(prefixPanel.Width-88, 20);
				prefixTextBox.Text			= STR_PrefixDefaultValue;
				#endregion
				#region build the jobNo panel
				jobNoPanel					= new Panel();
				jobNoLabel					= new Label();
				jobNoTextBox				= new TextBox();

				jobNoPanel.Name				= "jobNoPanel";
				jobNoPanel.Size				= new System.Drawing.Size(200, 27);
				jobNoPanel.Dock				= DockStyle.Top;
				jobNoPanel.Controls.Add(jobNoTextBox);
				jobNoPanel.Controls.Add(jobNoLabel);

				jobNoLabel.Size				= new System.Drawing.Size(80, 27);
				jobNoLabel.Text				= "Job No";
				jobNoLabel.TextAlign		= System.Drawing.ContentAlignment.MiddleLeft;

				jobNoTextBox.Anchor			= (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
				jobNoTextBox.Location		= new System.Drawing.Point(88, 4);
				jobNoTextBox.Size			= new System.Drawing.Size(jobNoPanel.Width-88, 20);
				jobNoTextBox.Text			= STR_JobNoDefaultValue;
				// Keeps the counter's id in step with every edit of the job number.
				jobNoTextBox.TextChanged	+= (s, ev) => 
												{
												if(counterReset != null)
													counterReset.AssociatedId = System.Xml.XmlConvert.EncodeLocalName(jobNoTextBox.Text);
												};
				#endregion

				#region add clientcontrols
				// A failure to add the panels is ignored, and the fields stay set even if the
				// panels are not shown.
				try
					{
					e.ClientAreaPanel.AddClientControls(new System.Windows.Forms.Control[] {prefixPanel, jobNoPanel});
					}
				catch(Exception)
					{
					}
				#endregion

				#region link CounterReset as ZipCounter to jobNoTextBox
				object counterResetControl = e.ScanToPDFInstance.GetVariableValueFromDocument(null, "CounterResetControl");
				// The control is added to the client area only if it is a Control; linking it to
				// the job number also needs IIdAssociation.
				if(counterResetControl != null && counterResetControl is Control)
					{
					if(counterResetControl is ScanToPDF.IIdAssociation)
						{
						counterReset = (ScanToPDF.IIdAssociation)counterResetControl;
						counterReset.AssociatedId = System.Xml.XmlConvert.EncodeLocalName(jobNoTextBox.Text);
						}
					#region add counterResetControl to ClientArea
					try
						{
						e.ClientAreaPanel.AddClientControls(new System.Windows.Forms.Control[] {(Control)counterResetControl});
						}
					catch(Exception)
						{
						}
					#endregion
					}
				#endregion
				}
			}
		#endregion
	
		#region EndOfSaveBatch
		void EndOfSaveBatch(object sender, EndOfSaveBatchEventArgs e)
			{
			// An empty job number, or none because BuildUI has not run, skips zipping, but the
			// prefix is still reset below.
			string vParam = jobNoTextBox != null ? jobNoTextBox.Text : null;
			if (!String.IsNullOrEmpty(vParam))
				{
				string zipFile = vParam + ".zip";

				if (e.ScanToPDFInstance.DocumentSavedCollection != null &&
					e.ScanToPDFInstance.DocumentSavedCollection.Count > 0)
					{
					string vMessage = String.Format(STR_ZipFileQuestion,
						e.ScanToPDFInstance.DocumentSavedCollection.Count,
						zipFile);
					int result = e.ScanToPDFInstance.ScanToPDFUI.MessageBoxQuestion(MessageBoxType.YesNo, vMessage, STR_ZipFileCaption, MessageBoxButtonType.Yes, true);
					// Zipping happens only on a positive answer.
					if(result > 0)
						{
						DirectoryInfo outDir = new DirectoryInfo(e.Document.OutputFolder);
						// The archive goes in the parent of the output folder, so output
						// C:\Scans\Batch1 with job A12 gives C:\Scans\A12.zip; a root folder,
						// which has no parent, holds the archive itself.
						string zipPath = System.IO.Path.Combine(outDir.Parent != null ? outDir.Parent.FullName : e.Document.OutputFolder, zipFile);
						ZipArchiveMode mode = File.Exists(zipPath) ? ZipArchiveMode.Update : ZipArchiveMode.Create;
						using (ZipArchive archive = ZipFile.Open(zipPath, mode))
							{
							if (e.ScanToPDFInstance.DocumentSavedCollection != null)
								{
								foreach(var doc in e.ScanToPDFInstance.DocumentSavedCollection)
									{
									// In Update mode an entry with the same file name is removed
									// first, so saving a file again replaces it instead of adding
									// a duplicate entry.
									ZipArchiveEntry existingEntry = mode == ZipArchiveMode.Update ? archive.GetEntry(doc.OutputFileName) : null;
									if (existingEntry != null)
										existingEntry.Delete();
									archive.CreateEntryFromFile(doc.OutputFilePath, doc.OutputFileName);
									}
								}
							}
						}
					}
				}
			if(prefixTextBox != null)
				prefixTextBox.Text = STR_PrefixDefaultValue;
			}
		#endregion

		#region GetVariableValue
		/// <summary>
		/// Names match without regard to case; any other name leaves e untouched.
		/// </summary>
		private void GetVariableValue(object sender, GetVariableValueEventArgs e)
			{
			if (string.Compare(e.VariableName, STR_PrefixVarName, true) == 0 && prefixTextBox != null)
				{
				e.HasValue = true;
				e.Value = prefixTextBox.Text;
				}
			else if(string.Compare(e.VariableName, STR_JobNoVarName, true) == 0 && prefixTextBox != null)
				{
				e.HasValue = true;
				e.Value = jobNoTextBox.Text;
				}
			else if(string.Compare(e.VariableName, STR_JobNoCounterIdVarName, true) == 0 && prefixTextBox != null)
				{
				e.HasValue = true;
				e.Value = System.Xml.XmlConvert.EncodeLocalName(jobNoTextBox.Text);
				}
			}
		#endregion
		}
	}
