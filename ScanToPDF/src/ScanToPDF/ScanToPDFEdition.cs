namespace ScanToPDF
{
    /// <summary>
    /// The edition a licence or a product key gives. Trial and ScanToPDFTrial are one edition under two names.
    /// </summary>
    public enum ScanToPDFEdition
    {
        None = 0,
        Trial = 1,
        ScanToPDFTrial = Trial,
        ScanToPDFUnregisteredTrial = 2,
        SingleLicence = 3,
        SiteLicence = 4,
        SitePlus1YearSoftwareWarrantyAndRenewalsAndSupport = 5,
        Super = 6,
    }
}
