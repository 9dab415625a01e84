using System;
using System.Collections.Generic;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A control that selects the document profile (the profile selector plug-in's frame).
    /// </summary>
    public interface IDocumentProfileSelector
    {
        bool Enabled { get; set; }
        void LoadValues(List<DocumentProfile> documentProfileList, string displayMember, IComparer<DocumentProfile> documentProfileComparer);
        void SetSelectedValue(DocumentProfile profile);
    }
}
