/*
 * Holds the settings of one form field as plain settable properties. Most are strings, the field
 * kind is a FieldType, item lists sit in ArrayLists and an OtherDataSource describes an external
 * lookup.
 */
using System;
using System.Collections;

namespace DocumentIndexingConfig
{
    public class DynaFormSettings
    {
        public string Name { get; set; }

        public string IncludeInPDFMetaData { get; set; }
        public string DefaultList { get; set; }
        public string Mandatory { get; set; }
        public string CharacterCasing { get; set; }

        public FieldType Type { get; set; }

        public string Prompt { get; set; }
        public string Pattern { get; set; }
        public string Error { get; set; }
        public string Default { get; set; }

        public ArrayList CollectionItem { get; set; }
  
        public ArrayList ChildItem { get; set; }

        public OtherDataSource OtherDataSource { get; set; }
        
        public DynaFormSettings()
        {
            // Only Type gets a default; the strings, both ArrayLists and OtherDataSource stay null
            // until assigned, so readers must check them.
            Type = FieldType.None;
        }
    }
}
