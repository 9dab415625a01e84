/*
 * Keeps file-naming counters in the host's application data: one default counter, whose path
 * depends on the document profile or "Global", and any number of custom counters keyed by id. The
 * default counter is cached in memory by LoadCounters and written back on each increment or by
 * FlushCounters. A custom counter is read from storage on each increment and held as a single
 * pending value until FlushPendingUpdates writes it. A second custom increment before that flush
 * replaces the pending id and value, so only the last one is written.
 */
namespace ScanToPDF.Plugin.FileNamer
{

  /// <summary>
  /// class to store counters for custom counters, stored in the application data.
  /// </summary>
  internal class CustomCounters
	{
    #region data members

    #region const definitions
    /// <summary>
    /// Placeholders are the host's internal name, then the plugin's internal name or
    /// "CustomCounters", then the profile node, "Global" or the custom id.
    /// </summary>
    private const string STR_Counters = "/{0}/Counters/{1}/{2}";
    public static readonly string STR_IncrementCounter = "IncrementCounter";
    public static readonly string STR_GetCounter = "GetCounter";
    private const string STR_Global = "Global";
    #endregion

    private PlugInMain PlugInMain;

    /// <summary>
    /// In-memory copy of the default counter; LoadCounters fills it, and GetStoredIncrement()
    /// returns it without reading storage.
    /// </summary>
    private long storedIncrementValue;
    /// <summary>
    /// Id of the custom counter whose incremented value waits in storedCustomIncrementValue; null
    /// or empty means nothing is pending.
    /// </summary>
    private string storedCustomId;
    private long storedCustomIncrementValue;
    #endregion

    #region construction
    internal CustomCounters(PlugInMain plugInMain)
    {
      PlugInMain = plugInMain;
    }
    #endregion

    #region implementation

    internal const int UnsetCounterValue = -2;

    /// <summary>
    /// gets increment value from application data setting.
    /// returns zero if not found
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    internal long LoadCustomIncrementValue(string id)
    {
      long value = 0;
      // The result is whatever the host leaves in the out value, since the call assigns it whether
      // or not the read succeeds; a failed read is only traced.
      if (PlugInMain.ScanToPDFInstance.GetApplicationData(DataType.Decimal, GetCustomXMLCounterPath(id), out value))
      {
        if (PlugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
          PlugInMain.ScanToPDFInstance.WriteLine(PlugInMain.InternalName, "load Counter(" + id + ")=" + value.ToString());
      }
      else
      {
        if (PlugInMain.ScanToPDFInstance.TraceSwitch.TraceError)
          PlugInMain.ScanToPDFInstance.WriteLine(PlugInMain.InternalName, "Error reading increment Counter(" + id + ")!");
      }
      return value;
    }

    /// <summary>
    /// writes increment value to application data setting
    /// </summary>
    /// <param name="id"></param>
    /// <param name="incrementVal"></param>
    internal void FlushCustomIncrementValue(string id, long incrementVal)
    {
      if (PlugInMain.ScanToPDFInstance.TraceSwitch.TraceVerbose)
        PlugInMain.ScanToPDFInstance.WriteLine(PlugInMain.InternalName, "save Counter(" + id + ")=" + incrementVal.ToString());
      // Keeps the cache equal to what is written, so a later GetStoredIncrement() matches storage.
      if (string.IsNullOrEmpty(id))
        storedIncrementValue = incrementVal;
      if (!PlugInMain.ScanToPDFInstance.SaveApplicationData(DataType.Decimal, GetCustomXMLCounterPath(id), incrementVal))
      {
        if (PlugInMain.ScanToPDFInstance.TraceSwitch.TraceError)
          PlugInMain.ScanToPDFInstance.WriteLine(PlugInMain.InternalName, "Error writing increment Counter(" + id + ")!");
      }
    }

    private string GetCustomXMLCounterPath(string id)
    {
      string xmlPath = string.Empty;
      // A null or empty id selects the default counter, stored per document profile or under
      // "Global", depending on the plugin setting.
      if (string.IsNullOrEmpty(id))
      {
        string strProfile = null;
        if (PlugInMain.IsDocumentProfileDependent)
          strProfile = FormatDocumentProfileNameAsXmlNodeId(PlugInMain.ScanToPDFInstance.DocumentProfile);
        else
          strProfile = STR_Global;
        xmlPath = string.Format(STR_Counters, PlugInMain.ScanToPDFInstance.InternalName, PlugInMain.InternalName, strProfile);
      }
      else
        xmlPath = string.Format(STR_Counters, PlugInMain.ScanToPDFInstance.InternalName, "CustomCounters", id);
      return xmlPath;
    }

    private string FormatDocumentProfileNameAsXmlNodeId(string id)
    {
      // Makes the profile name usable as an XML node name: spaces and commas become underscores,
      // and names starting with a digit or with "xml" in any case get an "NN." prefix; for example
      // "1 Scan, Color" becomes "NN.1_Scan__Color".
      string value = id.Replace(" ", "_").Replace(",", "_");
      if (char.IsDigit(value[0]) || id.ToLower().StartsWith("xml"))
        value = "NN." + value;
      return value;
    }

    internal void LoadCounters()
    {
      storedIncrementValue = LoadCustomIncrementValue(null);
      // Drops any pending custom value without writing it.
      storedCustomId = null;
    }

    internal void FlushCounters()
    {
      FlushCustomIncrementValue(null, storedIncrementValue);
    }

    internal void FlushPendingUpdates()
    {
      if (!string.IsNullOrEmpty(storedCustomId))
      {
        FlushCustomIncrementValue(storedCustomId, storedCustomIncrementValue);
        storedCustomId = null;
      }
    }

    internal long GetStoredIncrement()
    {
      return GetStoredIncrement(null);
    }

    /// <summary>
    /// A custom id is read from storage, so an incremented value still pending from
    /// GetIncrementedCustomCounter is not seen until flushed.
    /// </summary>
    internal long GetStoredIncrement(string id)
    {
      if (string.IsNullOrEmpty(id))
        return storedIncrementValue;
      return LoadCustomIncrementValue(id);
    }

    internal long GetIncrementedCustomCounter(string id, int inc)
    {
      // The default counter is written at once; a custom one is only staged, for example stored 5
      // with inc 1 returns 6 and writes nothing until FlushPendingUpdates.
      if (string.IsNullOrEmpty(id))
      {
        storedIncrementValue += inc;
        FlushCustomIncrementValue(null, storedIncrementValue);
        return storedIncrementValue;
      }
      else
      {
        storedCustomIncrementValue = LoadCustomIncrementValue(id);
        storedCustomIncrementValue += inc;
        storedCustomId = id;
        return storedCustomIncrementValue;
      }
    }
    #endregion
  }
}
