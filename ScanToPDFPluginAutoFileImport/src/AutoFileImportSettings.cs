/*
 * Holds the auto file import plug-in's settings and converts them to and from XML. The settings
 * are stored as a "File" element with attributes for flags and modes, an "ErrorCase" child
 * element, and a "Sources" child that holds one entry per import source definition. On load, a
 * "scanFolder" attribute on File yields a single source read from that element's attributes, and
 * any Sources child is then skipped. The current source is always the first one unless advanced
 * mode is on, in which case IncrementCurrentImportSourceDefinition moves it round robin through
 * the list. GetImportSourceDefinition adds a default source when the list is empty, so callers
 * never get an empty result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace ScanToPDF.Plugin.AutoFileImport
{
	#region AutoFileImportSettings
	public class AutoFileImportSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>
	{
		#region Consts
		private const string STR_File = "File";
		private const string STR_FileAccessElapsed = "FileAccessElapsed";
		private const string STR_AutoStartOnStartup = "AutoStartOnStartup";
		private const string STR_AutoImportAfterEndOfSaveBatch = "AutoImportAfterEndOfSaveBatch";
		private const string STR_TimerInterval = "TimerInterval";
		private const string STR_OperatingMode = "OperatingMode";
		private const string STR_CopyMode = "CopyMode";
		private const string STR_ProcessMoveCopyDeleteWhenSaveBatchIncomplete = "ProcessDeleteMoveWhenSaveBatchIncomplete";
		private const string STR_DeleteFilesFromSourceFolder = "DeleteFilesFromSourceFolder";
		private const string STR_AutoCreateFolder = "AutoCreateFolder";
		private const string STR_BackupFolder = "BackupFolder";
		private const string STR_SkipFileIfNoAccessFor = "SkipFileIfNoAccessFor";

		private const string STR_ErrorCase = "ErrorCase";
		private const string STR_ErrorFolder = "Folder";
		private const string STR_ErrorActionMode = "Action";
		private const string STR_DisplayError = "DisplayError";
		private const string STR_ErrorActionScript = "ActionScript";
		private const string STR_AdvancedEnabled = "AdvancedEnabled";
		#endregion




		#region Public Members
		#region Source Definition
		internal List<ImportSourceDefinition> Sources { get; set; }

		/// <summary>
		/// Round-robin position into Sources, honoured only when
		/// ImportSourceDefinitionAdvancedEnabled is true; it can point past the end after Sources
		/// shrinks, which the getter below handles.
		/// </summary>
		private int currentSourceIndex;

		internal ImportSourceDefinition CurrentImportSourceDefinition
		{
			get
			{
				// Example: with three sources and advanced mode on, index 2 returns the third
				// source; if Sources then drops to two, index 2 falls back to 0. With advanced
				// mode off, the index is ignored.
				int useIndex = 0;
				if (this.ImportSourceDefinitionAdvancedEnabled) useIndex = currentSourceIndex;

				// With an empty list, Count is 0, so useIndex resets to 0 and
				// GetImportSourceDefinition then adds a default source, which means this getter
				// can change Sources.
				if (useIndex >= this.Sources.Count) useIndex = 0;
				return this.GetImportSourceDefinition(useIndex);
			}
		}

		internal void IncrementCurrentImportSourceDefinition()
		{
			// Wraps to 0 after the last source, so three sources cycle 0, 1, 2, 0; with an empty
			// list the index stays at 0.
			this.currentSourceIndex++;
			if (this.currentSourceIndex >= Sources.Count) currentSourceIndex = 0;
		}

		internal ImportSourceDefinition GetImportSourceDefinition(int index)
		{
			// Adds a default source on demand, so index 0 is valid after this point even when no
			// sources were loaded or SetDefaults just cleared the list.
			if (this.Sources.Count < 1)
			{
				var importSourceDefinition = new ImportSourceDefinition();
				importSourceDefinition.SetDefaults();
				this.Sources.Add(importSourceDefinition);
			}
			// Negative or too-large indices throw a plain Exception instead of
			// ArgumentOutOfRangeException.
			if ((index >= this.Sources.Count) || index < 0) throw new Exception("index out of range");
			return this.Sources[index];
		}

		internal bool ImportSourceDefinitionAdvancedEnabled { get; set; }
		#endregion

		internal int ImportTimerInterval { get; set; }
		internal int FileAccessElapsed { get; set; }
		internal int SkipFileIfNoAccessForTimeout { get; set; }

		internal string UnresolvedBackupFolder { get; set; }
		internal bool AutoCreateFolder { get; set; }
		internal bool ProcessMoveCopyDeleteWhenSaveBatchIncomplete { get; set; }
		internal bool DeleteFilesFromSourceFolder { get; set; }

		internal CopyMode CopyMode { get; set; }

		internal OperatingMode OperatingMode { get; set; }

		internal bool OperatingModeIsManual
		{
			get
			{
				// Manual operation is stored as OperatingMode.None; no separate Manual value is
				// tested here.
				return (this.OperatingMode == OperatingMode.None);
			}
		}


		internal bool OperatingModeIsTimer
		{
			get
			{
				return (this.OperatingMode == OperatingMode.Timer);
			}
		}

		internal bool AutoStartOnStartup { get; set; }
		internal bool AutoImportAfterEndOfSaveBatch { get; set; }


		// ErrorCase
		internal bool DisplayError { get; set; }
		internal ErrorActionMode ErrorAction { get; set; }

		internal string UnresolvedErrorFolder { get; set; }
		internal bool AutoCreateErrorFolder { get; set; }
		internal string ErrorActionScript { get; set; }


		public AutoFileImportSettings(PlugInMain plugInMain)
			: base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
		{
			// Sources must exist before SetDefaults runs, because SetDefaults calls
			// Sources.Clear().
			this.Sources = new List<ImportSourceDefinition>();
			this.SetDefaults();
			this.CanBeDefaultedInUnattendedMode = false;
		}

		/// <summary>
		/// folderPath is set to empty first, so it has a defined value for the out parameter; the
		/// result and success flag come from ExpandVariableExpression.
		/// </summary>
		public bool TryExpandFolder(string src, out string folderPath)
		{
			folderPath = string.Empty;
			return this.MasterInstance.ScanToPDFInstance.ExpandVariableExpression(src, out folderPath);
		}

		public override void SetDefaults()
		{
			// Base defaults are applied first, then overridden. ImportTimerInterval,
			// AutoStartOnStartup, AutoImportAfterEndOfSaveBatch and UnresolvedBackupFolder are not
			// reset here and keep their current values.
			base.SetDefaults();

			this.Enabled = true;
			this.AutoCreateFolder = true;
			this.ProcessMoveCopyDeleteWhenSaveBatchIncomplete = true;
			this.DeleteFilesFromSourceFolder = true;

			this.OperatingMode = OperatingMode.None;
			this.CopyMode = CopyMode.MakeUniqueFileNameUsingIncrementSuffix;
			this.FileAccessElapsed = 0;

			this.SkipFileIfNoAccessForTimeout = 0;


			this.DisplayError = false;
			this.ErrorAction = ErrorActionMode.None;
			this.UnresolvedErrorFolder = null;
			this.AutoCreateErrorFolder = false;
			this.ErrorActionScript = null;

			this.ImportSourceDefinitionAdvancedEnabled = false;
			// Leaves Sources empty; the first GetImportSourceDefinition call adds a default entry.
			this.Sources.Clear();
		}

		public override IPlugInSettings Create()
		{
			
			// Returns a new instance tied to the same master, with defaults already applied by the
			// constructor.
			return new AutoFileImportSettings(base.MasterInstance);
		}

		public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
		{
			// Base properties are read before this class's own element content.
			base.ImportFromXmlElement(doc, element); // first import base properties
			if (element != null)
			{
				// Any exception is swallowed, so a failure part way leaves some settings imported
				// and the rest at their earlier values. Sources is not cleared here, so loaded
				// sources are appended to the existing list.
				try
				{
					bool hasSourcesAttribute = false;
					foreach (XmlElement fileElement in element.OfType<XmlElement>())
					{
						if (fileElement.Name == STR_File)
						{
							// BackupFolder, AutoCreateFolder, DeleteFilesFromSourceFolder,
							// TimerInterval and AutoStartOnStartup are read without their own try,
							// so a missing one throws on InnerText and ends the import. Attributes
							// wrapped in try/catch keep their current value when they are missing
							// or invalid.
							this.UnresolvedBackupFolder = Convert.ToString(fileElement.Attributes[STR_BackupFolder].InnerText);
							this.AutoCreateFolder = Convert.ToBoolean(fileElement.Attributes[STR_AutoCreateFolder].InnerText);
							try { this.ProcessMoveCopyDeleteWhenSaveBatchIncomplete = Convert.ToBoolean(fileElement.Attributes[STR_ProcessMoveCopyDeleteWhenSaveBatchIncomplete].InnerText); } catch { }
							this.DeleteFilesFromSourceFolder = Convert.ToBoolean(fileElement.Attributes[STR_DeleteFilesFromSourceFolder].InnerText);
							try { this.CopyMode = (CopyMode)Enum.Parse(typeof(CopyMode), fileElement.Attributes[STR_CopyMode].InnerText); } catch { }
							try { this.OperatingMode = (OperatingMode)Enum.Parse(typeof(OperatingMode), fileElement.Attributes[STR_OperatingMode].InnerText); } catch { }
							this.ImportTimerInterval = Convert.ToInt32(fileElement.Attributes[STR_TimerInterval].InnerText);
							this.AutoStartOnStartup = Convert.ToBoolean(fileElement.Attributes[STR_AutoStartOnStartup].InnerText);
							try { this.AutoImportAfterEndOfSaveBatch = Convert.ToBoolean(fileElement.Attributes[STR_AutoImportAfterEndOfSaveBatch].InnerText); } catch { }
							try { this.FileAccessElapsed = Convert.ToInt32(fileElement.Attributes[STR_FileAccessElapsed].InnerText); } catch { }
							try { this.SkipFileIfNoAccessForTimeout = Convert.ToInt32(fileElement.Attributes[STR_SkipFileIfNoAccessFor].InnerText); } catch { }

							// Reads a single source from the File element's own attributes.
							// hasSourcesAttribute then makes the loop below skip any Sources child
							// element.
							if (fileElement.Attributes["scanFolder"] != null)
							{
								var importSourceDefinition = new ImportSourceDefinition();
								importSourceDefinition.SetDefaults();
								importSourceDefinition.ImportFromXmlElementAttr(fileElement);
								this.Sources.Add(importSourceDefinition);
								hasSourcesAttribute = true;
							}


							foreach (XmlElement childElement in fileElement.ChildNodes.OfType<XmlElement>())
							{
								if (childElement.Name == STR_ErrorCase)
								{
									try { this.DisplayError = Convert.ToBoolean(childElement.Attributes[STR_DisplayError].InnerText); } catch { }
									try { this.ErrorAction = (ErrorActionMode)Enum.Parse(typeof(ErrorActionMode), childElement.Attributes[STR_ErrorActionMode].InnerText); } catch { }
									// Walks all child nodes, not only elements, and matches them
									// by name, so text or comment nodes are ignored.
									foreach (XmlNode errorChilNode in childElement.ChildNodes)
									{
										if (errorChilNode.Name == STR_ErrorFolder)
										{
											try { this.AutoCreateErrorFolder = Convert.ToBoolean(errorChilNode.Attributes[STR_AutoCreateFolder].InnerText); } catch { }
											// The error folder path is the element's text content;
											// AutoCreateFolder on the same element controls
											// whether that folder is created.
											this.UnresolvedErrorFolder = errorChilNode.InnerText;
										}
										else if (errorChilNode.Name == STR_ErrorActionScript)
										{
											this.ErrorActionScript = errorChilNode.InnerText;
										}
									}
								}
								else if (!hasSourcesAttribute && (childElement.Name == "Sources"))
								{
									// bool.Parse accepts only "True" or "False" in any case; a
									// missing or invalid value leaves advanced mode unchanged.
									try { this.ImportSourceDefinitionAdvancedEnabled = bool.Parse(childElement.Attributes[STR_AdvancedEnabled].InnerText); } catch { }
									foreach (XmlElement sourceElement in childElement.ChildNodes.OfType<XmlElement>())
									{
										var importSourceDefinition = new ImportSourceDefinition();
										importSourceDefinition.SetDefaults();
										// Each child element is read as a source regardless of its
										// name, unlike GetSourcesFromXMlText, which accepts only
										// "Source".
										importSourceDefinition.ImportFromXmlElement(sourceElement);
										this.Sources.Add(importSourceDefinition);
									}
								}
							}
						}
					}
				}
				catch
				{
				}
			}
		}

		public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
		{
			// The base export adds its own content to parentElement and its return value is not
			// used; only ownElement is returned.
			base.ExportToXmlElements(doc, parentElement); // first export base properties

			XmlAttribute attr;
			XmlElement ownElement = doc.CreateElement(STR_File);
			attr = doc.CreateAttribute(STR_BackupFolder);
			// A null backup folder is written as an empty string so the attribute is always
			// present for the import step, which reads it without a guard.
			attr.InnerText = this.UnresolvedBackupFolder ?? string.Empty;
			ownElement.Attributes.Append(attr);
			attr = doc.CreateAttribute(STR_AutoCreateFolder);
			attr.InnerText = this.AutoCreateFolder.ToString();
			ownElement.Attributes.Append(attr);
			attr = doc.CreateAttribute(STR_ProcessMoveCopyDeleteWhenSaveBatchIncomplete);
			attr.InnerText = this.ProcessMoveCopyDeleteWhenSaveBatchIncomplete.ToString();
			ownElement.Attributes.Append(attr);
			attr = doc.CreateAttribute(STR_DeleteFilesFromSourceFolder);
			attr.InnerText = this.DeleteFilesFromSourceFolder.ToString();
			ownElement.Attributes.Append(attr);
			attr = doc.CreateAttribute(STR_CopyMode);
			attr.InnerText = this.CopyMode.ToString();
			ownElement.Attributes.Append(attr);
			attr = doc.CreateAttribute(STR_OperatingMode);
			attr.InnerText = this.OperatingMode.ToString();
			ownElement.Attributes.Append(attr);
			attr = doc.CreateAttribute(STR_TimerInterval);
			attr.InnerText = this.ImportTimerInterval.ToString();
			ownElement.Attributes.Append(attr);
			attr = doc.CreateAttribute(STR_AutoStartOnStartup);
			attr.InnerText = this.AutoStartOnStartup.ToString();
			ownElement.Attributes.Append(attr);
			attr = doc.CreateAttribute(STR_AutoImportAfterEndOfSaveBatch);
			attr.InnerText = this.AutoImportAfterEndOfSaveBatch.ToString();
			ownElement.Attributes.Append(attr);

			attr = doc.CreateAttribute(STR_FileAccessElapsed);
			attr.InnerText = this.FileAccessElapsed.ToString();
			ownElement.Attributes.Append(attr);

			attr = doc.CreateAttribute(STR_SkipFileIfNoAccessFor);
			attr.InnerText = this.SkipFileIfNoAccessForTimeout.ToString();
			ownElement.Attributes.Append(attr);

			XmlElement errorCaseElement = doc.CreateElement(STR_ErrorCase);
			ownElement.AppendChild(errorCaseElement);
			attr = doc.CreateAttribute(STR_DisplayError);
			attr.InnerText = this.DisplayError.ToString();
			errorCaseElement.Attributes.Append(attr);
			attr = doc.CreateAttribute(STR_ErrorActionMode);
			attr.InnerText = this.ErrorAction.ToString();
			errorCaseElement.Attributes.Append(attr);
			XmlElement errorFolderElement = doc.CreateElement(STR_ErrorFolder);
			errorCaseElement.AppendChild(errorFolderElement);
			attr = doc.CreateAttribute(STR_AutoCreateFolder);
			attr.InnerText = this.AutoCreateErrorFolder.ToString();
			errorFolderElement.Attributes.Append(attr);
			errorFolderElement.InnerText = this.UnresolvedErrorFolder;

			// The script element is written only when there is a script, and import then leaves
			// ErrorActionScript unchanged.
			if (!string.IsNullOrEmpty(this.ErrorActionScript))
			{
				XmlElement errorActionScriptElement = doc.CreateElement(STR_ErrorActionScript);
				errorCaseElement.AppendChild(errorActionScriptElement);
				errorActionScriptElement.InnerText = this.ErrorActionScript;
			}


			// The Sources element is built in a separate XmlDocument, so ImportNode makes a deep
			// copy owned by doc before it can be appended.
			var element = ExportSourcesToXMLElement(this.Sources, doc);
			var sourcesElement = (XmlElement)doc.ImportNode(element, true);
			// AdvancedEnabled is added to the imported copy, not to the temporary element, so it
			// is saved with the settings.
			attr = doc.CreateAttribute(STR_AdvancedEnabled);
			attr.InnerText = this.ImportSourceDefinitionAdvancedEnabled.ToString();
			sourcesElement.Attributes.Append(attr);
			ownElement.AppendChild((XmlElement)sourcesElement);

			return new XmlElement[] { ownElement };
		}
		#endregion

		/// <summary>
		/// Parses a fragment of Source elements with no root, such as the output of
		/// ExportSourcesToXMLString with excludeTopLevel set, by wrapping it in a Sources element
		/// through InnerXml. Malformed text throws XmlException, and nodes not named "Source" are
		/// ignored.
		/// </summary>
		internal static List<ImportSourceDefinition> GetSourcesFromXMlText(string xmlText)
		{
			var ret = new List<ImportSourceDefinition>();
			var doc = new XmlDocument();
			var element = doc.CreateElement("Sources");
			element.InnerXml = xmlText;

			foreach (var node in element.ChildNodes)
			{
				if (((XmlNode)node).Name == "Source")
				{
					var importSourceDefinition = new ImportSourceDefinition();
					importSourceDefinition.SetDefaults();
					importSourceDefinition.ImportFromXmlElement((XmlElement)node);
					ret.Add(importSourceDefinition);
				}
			}

			return ret;
		}

		private static XmlElement ExportSourcesToXMLElement(List<ImportSourceDefinition> sources, XmlDocument doc)
		{
			// Serializes through text and parses it back, so the returned element belongs to
			// tmpDoc and the caller must import it.
			var text = ExportSourcesToXMLString(sources);

			var tmpDoc = new XmlDocument();
			tmpDoc.LoadXml(text);
			var element = (XmlElement)tmpDoc.SelectSingleNode("/Sources");
			return element;
		}

		public static string ExportSourcesToXMLString(List<ImportSourceDefinition> sources, bool excludeTopLevel = false)
		{
			var stringBuilder = new StringBuilder();
			// Omitting the declaration keeps the string starting with the Sources element, so it
			// can be loaded with LoadXml or embedded as a fragment.
			var xmlWriterSettings = new XmlWriterSettings() { Indent = true, OmitXmlDeclaration = true };
			using (var writer = XmlWriter.Create(stringBuilder, xmlWriterSettings))
			{
				writer.WriteStartElement("Sources");
				foreach (var source in sources)
				{
					source.WriteToXmlWriter(writer);
				}
				writer.WriteEndElement();
			}

			var ret = stringBuilder.ToString();
			if (excludeTopLevel)
			{
				// Removes the wrapper by plain text replacement. With an empty list the writer
				// emits a self-closing Sources tag, which these replacements do not match, so the
				// string is returned unchanged.
				ret = ret.Replace("<Sources>", "").Replace("</Sources>", "");
			}
			return ret;
		}
	}
	#endregion
}
