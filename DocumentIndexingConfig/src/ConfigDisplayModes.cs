namespace DocumentIndexingConfig
{
	/// <summary>
	/// When the index-field dialog is shown; the names are those of plug-in 013's DisplayModes, which reads them back.
	/// </summary>
	public enum ConfigDisplayModes
	{
		ShowForEachDocument,
		ShowAtStart
	}
}
