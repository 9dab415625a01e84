/*
 * Registers a handler on the host's plugInSetMetaData event during Load and removes it during
 * Unload. When the event fires and the plug-in is active, the handler evaluates each configured
 * variable's expression against the event's document. It writes each non-null result into that
 * document's metadata under the variable name.
 */
using System.Reflection;

using Vallator.Parsers;

using static ScanToPDF.ScanToPDFModule;
using ScanToPDF.UI;

namespace ScanToPDF.Plugin.PDFMetadata
{
	public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<PDFMetadataSettings, PDFMetadataSettingsPage, PlugInMain>,
		IScanToPDFPlugInSettings, IPlugIn<PDFMetadataSettings>, IScanToPDFPlugIn
	{
		/// <summary>
		/// Sets plugin intial values.
		/// </summary>
		public PlugInMain()
			: base(Assembly.GetExecutingAssembly(), "PDFMetadata", "PDF Metadata", ScanToPDFModuleID.PlugIn0, true, true)
		{
			IsDocumentProfileDependent = true;
		}

		/// <summary>
		/// Handles event when object is loaded.
		/// </summary>
		public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
		{
			base.Load(sender, plugInLoadEventArgs);
			try
			{
				// The settings are recreated here, after base.Load; if this throws, the exception
				// is swallowed and the event handler is still attached below.
				this.PlugInSettings = new PDFMetadataSettings(this);
				this.IsDocumentProfileDependent = true;
			}
			catch
			{ }
			// Add events listener
			plugInLoadEventArgs.ScanToPDFInstance.plugInSetMetaData += FillMetadataVars;
		}

		/// <summary>
		/// Handles event when object is unloaded.
		/// </summary>
		public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
		{
			base.Unload(sender, plugInUnloadEventArgs);
			// Remove events listener
			plugInUnloadEventArgs.ScanToPDFInstance.plugInSetMetaData -= FillMetadataVars;
		}

		/// <summary>
		/// Fills the XMP Metadata variables.
		/// </summary>
		private void FillMetadataVars(object sender, DocumentJobEventArgs e)
		{
			// When the plug-in is inactive, the handler returns without touching the document and
			// logs only when verbose tracing is on.
			if (!this.IsActive)
			{
				if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
					this.ScanToPDFInstance.WriteLine(InternalName, string.Format("Plugin disabled -> Skip [{1}] ({0})", e.ScanToPDFInstance.DocumentProfile, nameof(FillMetadataVars)));
				return;
			}
			foreach (var var in PlugInSettings.MetadataVars)
			{
				ExpressionParser parser = this.ScanToPDFInstance.GetExpressionParser(var.Value);
				parser.ContextualDocument = e.Document;
				string result;
				// An expression that fails to parse or yields null writes nothing, and the loop
				// moves on to the next variable.
				if (parser.TryParseExpression(out result))
				{
					if (result != null)
						e.Document.MetaData.Write(var.Key, result);
				}
			}
		}
	}
}
