namespace DocumentIndexingConfig
{
	/// <summary>
	/// How the index-field dialog's window and fields may be moved and sized; the names are those of
	/// plug-in 013's WindowModes, which reads them back.
	/// </summary>
	public enum ConfigWindowModes
	{
		Locked,
		DesignMode,
		HorizontalResizing,
		FullResizing
	}
}
