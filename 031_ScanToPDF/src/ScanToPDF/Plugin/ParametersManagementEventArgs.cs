namespace ScanToPDF.Plugin
{
    /// <summary>
    /// An action on the settings of a document profile: create, copy, rename, delete, commit.
    /// </summary>
    public class ParametersManagementEventArgs : ScanToPDFBaseEventArgs
    {
        public ParametersManagementEventArgs(IScanToPDF scanToPDFInstance, EventTriggerId eventTriggerId, string profile)
            : base(scanToPDFInstance)
        {
            EventTriggerId = eventTriggerId;
            Profile = profile;
        }

        public ParametersManagementEventArgs(IScanToPDF scanToPDFInstance, EventTriggerId eventTriggerId, string profile, string targetProfile)
            : this(scanToPDFInstance, eventTriggerId, profile)
        {
            TargetProfile = targetProfile;
        }

        public string Profile { get; private set; }

        public string TargetProfile { get; private set; }
    }
}
