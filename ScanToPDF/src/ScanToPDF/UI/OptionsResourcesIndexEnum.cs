namespace ScanToPDF.UI
{
    /// <summary>
    /// Images of the Options dialog's page bar, in the order of the pages' image indexes.
    /// </summary>
    public enum OptionsResourcesIndexEnum
    {
        UI,
        Import,
        PDF,
        Save,
        Device,
        Activation,
        SettingsVault,
        Application,
    }
}
