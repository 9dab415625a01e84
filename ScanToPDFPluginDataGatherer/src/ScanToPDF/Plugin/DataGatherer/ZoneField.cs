using System;
using System.ComponentModel;
using System.Drawing;
using System.Security;
using System.Collections.Generic;
using System.Xml;
using System.Drawing.Design;

using Vallator.Core.Localisation;
using Vallator.Core.Serialization;
using Vallator.Toolkits.UITypeEditor;

namespace ScanToPDF.Plugin.DataGatherer
{
	/// <summary>
	/// Defines the manner in which users work with zones on a page
	/// </summary>
	public enum ZoneMode
	{
        /// <summary>
        /// User is in the process of defining a new page region
        /// </summary>
        ZoneCreation,
        /// <summary>
        /// User is in the process of editing an existing page region
        /// </summary>
        ZoneEdition,
        /// <summary>
        /// User is in the process of positioning one or more anchor zones on the page
        /// </summary>
        Anchoring
	}
    public enum DataProvenance
    {
		OCR,
		Barcode
	}
    /// <summary>
    /// Defines meaningful types that a zone can pick up and store
    /// </summary>
    public enum FieldType
    {
        /// <summary>
        /// Picks up zone values from the area in a page defined by the 'Coordinates' property
        /// </summary>
        Zoned,
        /// <summary>
        /// Locates 'Floating' zone values on the page, relative to any anchor zones defined for the page type
		/// Picks up any correlating zone value.
        /// </summary>
        Floating,
        /// <summary>
        /// Used to isolate and extract and extended section of text on the page - eg. a table
        /// </summary>
        Column,
        /// <summary>
        /// Anchor zone, to which all 'floating' pageregions correlate themselves.  Only ever one Anchor per page type (not per page)
        /// </summary>
        Anchor
    }
	/// <summary>
	/// Base type for custom data on a document
	/// </summary>
	[DefaultProperty("AssignmentVarName")]
	public class ZoneField : GlobalizedObject, ICloneable
	{
        #region Private Const strings
        //keys for supported attribute
        private const string STR_Name = "name";
        private const string STR_Varname = "varname";
        private const string STR_Trigger = "trigger";
        private const string STR_Coordinates = "coordinates";
        private const string STR_FieldType = "fieldtype";
        private const string STR_ConditionScript = "condition";
        private const string STR_ActionScript = "action";
        private const string STR_CleanupScript = "cleanup";
        private const string STR_DataProvenance = "source";
        private const string STR_HasDefaultValue = "hasdefaultvalue";
        private const string STR_DefaultValue = "default";
        private const string STR_Type = "type";
        private const string STR_DateFormat = "dtfmt";
        private const string STR_Scope = "scope";
        private const string STR_RegexCapture = "regex";
		private const string STR_ReturnRegexIsMatchBoolean = "returnregexismatchboolean";
		private const string STR_RegexCaptureIgnoreCase = "regexignorecase";
        private const string STR_RegexGrab = "grab";
        private const string STR_RegexMultiValueGrab = "multivalue";
        private const string STR_RegexMultiValueDelimitor = "delimitor";
        private const string STR_RegexExclusionList = "exclusionlist";
        private const string STR_MultilineConstant = "|";
        private const string STR_ManualEntry = "editable";
        private const string STR_ManualEntryValidationRegex = "validationregex";
        #endregion

		#region Anchoring
		/// <summary>
		/// The (optional) field 'target' for this field.  If set, the rectangle corresponding to this field
		/// will be relocated using its Origin and Offset,
		/// </summary>
		[GlobalizedCategory("Data"), Browsable(true)]
		public ZoneField Anchor
		{
			get; set;
		}
		#endregion

        #region Properties
	   	/// <summary>
		/// The Label (Name) for this field.  Used for tracking and locating the Anchor zone, and storing the metadata
		/// </summary>
		[GlobalizedCategory("Data"), Browsable(true)]
		public string Name { get; set; }


        /// <summary>
        /// Variablename that stores the assigment (or user intervention) on this field.
        /// If the assigned value is saved to a variable, please assign a variable name.
        /// </summary>
        [GlobalizedCategory("Data"), Browsable(true)]
        public string AssignmentVarName { get; set; }
        #region Manual Entry

        /// <summary>
        /// Should this field be defined as a manual entry field
        /// </summary>
        [GlobalizedCategory("Edit"), Browsable(true)]
        public bool ManualEntry { get; set; }

        /// <summary>
        /// Regular expression used to validate a manually entered value.
        /// </summary>
        [GlobalizedCategory("Edit"), Browsable(true)]
        [Editor(typeof(RegularExpressionEditor), typeof(UITypeEditor))]
        public string ManualEntryValidation { get; set; }

        #endregion

        /// <summary>
        /// Variable scope of this data field - ultimately defines a 'field' or Step-level variable
        /// </summary>
        [GlobalizedCategory("Data"), Browsable(false), DefaultValue(VariableScope.Step)]
        public VariableScope Scope { get; set; }

		/// <summary>
		/// Variable data type
		/// </summary>
		[GlobalizedCategory("Data"), Browsable(true), DefaultValue(VariableType.Unspecified)]
		public VariableType DataType { get; set; }

		/// <summary>
		/// Date format, if type is 'VariableType.Date'
		/// </summary>
		[GlobalizedCategory("Data"), Browsable(true), DefaultValue(VariableType.Unspecified)]
		public string DateFormat { get; set; }

		/// <summary>
		/// The event that capture activity is registered against.  
		/// For example, an OCR zoned capture activity will capture text after the 'FileOpenSucceeded' event is raised
		/// </summary>
		[GlobalizedCategory("Trigger"), Browsable(true), TypeConverter(typeof(TriggerConverter)), DefaultValue(EventTriggerId.FileOpenSucceeded)]
		public EventTriggerId Trigger { get; set; }

		/// <summary>
		/// A condition that must evaluate to 'true' for the field to be captured
		/// </summary>
		[GlobalizedCategory("Trigger"), Browsable(true), Editor(typeof(ConditionEditor), typeof(UITypeEditor))]
		public string ConditionScript { get; set; }

        /// <summary>
        /// The data field provenance (ocr, barcode etc)
        /// </summary>
        [GlobalizedCategory("Capture"), Browsable(true), DefaultValue(DataProvenance.OCR)]
        public DataProvenance DataProvenance { get; set; }

        /// <summary>
        /// Area of the page this field is captured from
        /// </summary>
        [GlobalizedCategory("Capture"), Browsable(true), Editor(typeof(RectangleFEditor), typeof(UITypeEditor)), TypeConverter(typeof(RectangleFConverter))]
        public RectangleF Coordinates { get; set; }

		/// <summary>
		/// Field type
		/// </summary>
		[GlobalizedCategory("Capture"), Browsable(false), DefaultValue(FieldType.Zoned)]
		public FieldType FieldType { get; set; }

        /// <summary>
        /// Should this field pick up and store a default value, even if no value is picked up from coordinates?
        /// </summary>
        [GlobalizedCategory("Capture"), Browsable(true), DefaultValue(false)]
        public bool HasDefaultValue { get; set; }

        /// <summary>
        /// The default value to store if this field does not pick up text, or no further assignment is made during ZonaField.actionScript
        /// </summary>
        [GlobalizedCategory("Capture"), Browsable(true), DefaultValue(false)]
        public string DefaultValue { get; set; }

        
        #region Regular Expressions / Text capture

        /// <summary>
        /// A regular expression to apply to a captured value
        /// </summary>
		[GlobalizedCategory("Capture"), Browsable(true), Editor(typeof(RegularExpressionEditor), typeof(UITypeEditor))]
		public string RegexCapture { get; set; }

		/// <summary>
		/// When set to true, the RegexCapture is considered to be a boolean expression
		/// </summary>
		[GlobalizedCategory("Capture"), Browsable(true), DefaultValue(false)]
		public bool ReturnRegexIsMatchBoolean { get; set; }

		/// <summary>
		/// When set to false, the RegexCapture is case-sensitive
		/// </summary>
		[GlobalizedCategory("Capture"), Browsable(true), DefaultValue(true)]
		public bool RegexCaptureIgnoreCase { get; set; }

        #endregion
        

		#region Scripting
        /// <summary>
        /// Valid script to execute once a value is captured.
        /// </summary>
        [GlobalizedCategory("Post-Capture"), Editor(typeof(ScriptEditor), typeof(UITypeEditor)), Browsable(true)]
		public string ActionScript { get; set; }

        /// <summary>
        /// A script to modify the captured text before an action is performed
        /// </summary>
        [GlobalizedCategory("Post-Capture"), Browsable(true), Editor(typeof(ScriptEditor), typeof(UITypeEditor)), DefaultValue("{RawText}")]
        public string CleanupScript { get; set; }

        #endregion

        #region Regular Expressions / Text capture

        /// <summary>
        /// An expression to reformat the captured text
        /// </summary>
        [GlobalizedCategory("Post-Capture"), Browsable(true), Editor(typeof(ExpressionEditor), typeof(UITypeEditor))]
        public string ReformattingExpression { get; set; }

        /// <summary>
        /// A list of captured values to ignore for this field.  IOW, if this field captures a value contained in this 
        /// exclusion list, it will be ignored.
        /// </summary>
        [GlobalizedCategory("Capture"), Browsable(true), Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public List<string> ExclusionList { get; set; }

        /// <summary>
        /// Should this regex zone field picks up multiple values separated by a delimitor?
        /// </summary>
        [GlobalizedCategory("Capture"), Browsable(true), DefaultValue(false)]
        public bool MultiValueGrab { get; set; }

        /// <summary>
        /// the delimitor for multivalue pickups, which can be a simple character (';') or a regular expression to be applied on the zone.
        /// </summary>
        [GlobalizedCategory("Capture"), Browsable(true), DefaultValue("")]
        public string MultiValueDelimitor { get; set; }

        #endregion

        /// <summary>
		/// Picked-up text
		/// </summary>
        [Browsable(false)]
		public object Value { get; set; }

		/// <summary>
		/// Value is Null, or an empty string
		/// </summary>
		[Browsable(false)]
		public bool IsNullOrEmpty
		{
			get
			{
				if (Value is string)
				{
					return String.IsNullOrEmpty((string)Value);
				}
				return Value == null;
			}
		}
		
        /// <summary>
		/// Current value as a string value
		/// </summary>
		[Browsable(false)]
		public string StringValue
		{
			get
			{
				if (Value == null)
					return null;
				if (Value is string)
					return Value as string;
				return Value.ToString();
			}
		}

        /// <summary>
        /// The annotation color not set by the user
        /// </summary>
        [Browsable(false)]
        public static Color DefaultAnnotationColor { get   {return Color.LightCyan;   } }

		/// <summary>
		/// Get annotation color assignment based on FieldType
		/// </summary>
        [Browsable(false)]
        public Color AnnotationColor
        {
            get 
            {
                switch (FieldType)
                {
                    case FieldType.Floating:    return Color.LightPink;
                    case FieldType.Column:      return Color.LightSalmon;
                    default:                    return DefaultAnnotationColor;
                }
            }
        }
		#endregion

		#region .ctors and Import/Export
		/// <summary>
		/// Constructor
		/// </summary>
		public ZoneField()
		{
            this.Name = String.Empty;
            this.Trigger = EventTriggerId.FileOpenSucceeded;
            this.Scope = VariableScope.Step;
            this.DateFormat = String.Empty;
            this.AssignmentVarName = String.Empty;

            //manual entry vars
            this.ManualEntry = false;
            this.ManualEntryValidation = null;

            //general variable info
            this.Coordinates = RectangleF.Empty;
            this.FieldType = FieldType.Zoned;
            this.ConditionScript = null;
            this.HasDefaultValue = false;
            this.ActionScript = null;
            this.CleanupScript = null;
            this.RegexCaptureIgnoreCase = true;
            this.RegexCapture = String.Empty;
            this.ReformattingExpression = String.Empty;

            //data type info
            this.DataType = VariableType.String;
		this.DateFormat = String.Empty;

            //exclusion list
            this.ExclusionList = new List<string>();

            //multi-value pickups
            this.MultiValueGrab = false;
            this.MultiValueDelimitor = String.Empty;
		}

		public void Initialize(ZoneField fld)
		{
            this.Name = fld.Name;
            this.Anchor = fld.Anchor;
            this.Trigger = fld.Trigger;
            this.Scope = fld.Scope;
            this.DateFormat = fld.DateFormat;
            this.AssignmentVarName = fld.AssignmentVarName;

            //manual entry vars
            this.ManualEntry = fld.ManualEntry;
            this.ManualEntryValidation = fld.ManualEntryValidation;

            //general variable info
            this.Coordinates = fld.Coordinates;
            this.FieldType = fld.FieldType;
            this.ConditionScript = fld.ConditionScript;
            this.HasDefaultValue = fld.HasDefaultValue;
            this.DefaultValue = fld.DefaultValue;
            this.DataProvenance = fld.DataProvenance;
            this.ActionScript = fld.ActionScript;
            this.CleanupScript = fld.CleanupScript;
            this.RegexCaptureIgnoreCase = fld.RegexCaptureIgnoreCase;
            this.ReturnRegexIsMatchBoolean = fld.ReturnRegexIsMatchBoolean;
            this.RegexCapture = fld.RegexCapture;
            this.ReformattingExpression = fld.ReformattingExpression;

            //data type info
            this.DataType = fld.DataType;
            this.DateFormat = fld.DateFormat;

            //exclusion list
            this.ExclusionList = fld.ExclusionList == null ? null : new List<string>(fld.ExclusionList);

            //multi value pickups
            this.MultiValueGrab = fld.MultiValueGrab;
            this.MultiValueDelimitor = fld.MultiValueDelimitor;
        }

		/// <summary>
		/// Populate this instance using a XmlElement
		/// </summary>
		/// <param name="xmlElement">Configuration XmlElement</param>
		public void ImportFromXmlElement(XmlElement xmlElement)
		{
			if (xmlElement != null)
			{
                #region general properties
                XmlAttribute _name = xmlElement.Attributes[STR_Name];
				if (_name != null)
                {   
                    this.Name = _name.InnerText;
                }

                XmlAttribute _assignmentVar = xmlElement.Attributes[STR_Varname];
                if (_assignmentVar != null)
                {   
                    this.AssignmentVarName = _assignmentVar.InnerText;
                }

                XmlAttribute _manualEntry = xmlElement.Attributes[STR_ManualEntry];
                if (_manualEntry != null)
                {
                    try
                    {
                        this.ManualEntry = Boolean.Parse(_manualEntry.InnerText);
                    }
                    catch { }
                }
                
                XmlAttribute _manualEntryRegEx = xmlElement.Attributes[STR_ManualEntryValidationRegex];
                if (_manualEntryRegEx != null)
                {
                    try
                    {
                        this.ManualEntryValidation = _manualEntryRegEx.InnerText;
                    }
                    catch { }
                }

                XmlAttribute _trigger = xmlElement.Attributes[STR_Trigger];
                if (_trigger != null)
                {
                    try
                    {
                        this.Trigger = (EventTriggerId)Enum.Parse(typeof(EventTriggerId), _trigger.InnerText);
                    }
                    catch { }
                }

                XmlAttribute _coord = xmlElement.Attributes[STR_Coordinates];
                if (_coord != null)
                {
                    this.Coordinates = (RectangleF)SerializationHelper.DeSerializeFromXML(typeof(RectangleF), _coord.InnerText);
                }

                XmlAttribute _scope = xmlElement.Attributes[STR_Scope];
                if (_scope != null)
                {
                    VariableScope scope;
                    if (Enum.TryParse<VariableScope>(_scope.InnerText, out scope)) this.Scope = scope;
                }

                XmlAttribute _fieldType = xmlElement.Attributes[STR_FieldType];
                if (_fieldType != null)
                {
                    try
                    {
                        this.FieldType = (FieldType)Enum.Parse(typeof(FieldType), _fieldType.InnerText);
                    }
                    catch { }
                }

                XmlAttribute _conditionScript = xmlElement.Attributes[STR_ConditionScript];
				if (_conditionScript != null)
				{
					this.ConditionScript = _conditionScript.InnerText;
                }
                XmlAttribute _dataProvenance = xmlElement.Attributes[STR_DataProvenance];
                if (_dataProvenance != null && !String.IsNullOrEmpty(_dataProvenance.InnerText))
                {
                    DataProvenance ndp;
                    if (Enum.TryParse<DataProvenance>(_dataProvenance.InnerText, out ndp)) this.DataProvenance = ndp;
				}

				XmlAttribute _actionScript = xmlElement.Attributes[STR_ActionScript];
				if (_actionScript != null)
				{
					this.ActionScript = _actionScript.InnerText;
				}

				XmlAttribute _cleanupScript = xmlElement.Attributes[STR_CleanupScript];
				if (_cleanupScript != null)
				{
					this.CleanupScript = _cleanupScript.InnerText;
				}
                #endregion

                #region New parameter to set a default value.
				#region Feature 16763 - Data gatherer not storing manually entered values from PDF
                // This value is to determine if we need to initialize the captured result to String.Empty instead of 
                // running a regular expression match against a zone that has no text value (eg. returns a null value in RC#5 release)
                bool _bDefaultToEmpty = false;
                try
                {
                    XmlAttribute _defaultToEmpty = xmlElement.Attributes["defaulttoempty"];
                    if (_defaultToEmpty != null)
                    {
                        _bDefaultToEmpty = Boolean.Parse(_defaultToEmpty.InnerText);
                    }
				}
				catch {}

				if (_bDefaultToEmpty)
				{
					HasDefaultValue = true;
					DefaultValue = "";
				}
				else
				{
	                XmlAttribute _hasDefaultValue = xmlElement.Attributes[STR_HasDefaultValue];
					if (_hasDefaultValue != null)
					{
						try
						{
							HasDefaultValue = Boolean.Parse(_hasDefaultValue.InnerText);
						}
						catch { }
					}
					XmlAttribute _defaultValue = xmlElement.Attributes[STR_DefaultValue];
					if (_defaultValue != null)
					{
						try
						{
							DefaultValue = _defaultValue.InnerText;
						}
						catch { }
					}
				}
                #endregion
                #endregion

                #region datatype and format
                XmlAttribute _type = xmlElement.Attributes[STR_Type];
				if (_type != null)
				{
					try
					{
						this.DataType = (VariableType)System.Enum.Parse(typeof(VariableType), _type.InnerText);
					}
					catch {}
				}
				XmlAttribute _dtfmt = xmlElement.Attributes[STR_DateFormat];
				if (_dtfmt != null && !String.IsNullOrEmpty(_dtfmt.InnerText))
				{
					try
					{
						this.DateFormat = SecurityElement.FromString("<t>" + _dtfmt.InnerText + "</t>").Text;
					}
					catch {}
                #endregion
				}

                #region regex
                XmlAttribute _regexCapture = xmlElement.Attributes[STR_RegexCapture];
                if (_regexCapture != null)
                {
                    this.RegexCapture = _regexCapture.InnerText;
                }

                XmlAttribute _regexAs_IsMatch = xmlElement.Attributes[STR_ReturnRegexIsMatchBoolean];
                if (_regexAs_IsMatch != null)
                {
                    Boolean _found;
                    if (Boolean.TryParse(_regexAs_IsMatch.InnerText, out _found))
                    {
                        this.ReturnRegexIsMatchBoolean = _found;
                    }
                }
                XmlAttribute _regexCaptureIgnoreCase = xmlElement.Attributes[STR_RegexCaptureIgnoreCase];
                if (_regexCaptureIgnoreCase != null)
                {
                    Boolean _found;
                    if (Boolean.TryParse(_regexCaptureIgnoreCase.InnerText, out _found))
                    {
                        this.RegexCaptureIgnoreCase = _found;
                    }
                }

                XmlAttribute _validationScript = xmlElement.Attributes[STR_RegexGrab];
                if (_validationScript != null)
                {
                    this.ReformattingExpression = _validationScript.InnerText;
				}
    #endregion
                #region multi values pickups
                XmlAttribute _multiValueGrab = xmlElement.Attributes[STR_RegexMultiValueGrab];
                if (_multiValueGrab != null)
                {
                    Boolean _multiValueGrabFound;
                    if (Boolean.TryParse(_multiValueGrab.InnerText, out _multiValueGrabFound))
                    {
                        this.MultiValueGrab = _multiValueGrabFound;
                    }
                }
                XmlAttribute _multiValueDelimitor = xmlElement.Attributes[STR_RegexMultiValueDelimitor];
                if (_multiValueDelimitor != null)
                {
                    this.MultiValueDelimitor = _multiValueDelimitor.InnerText;
                }
                #endregion
                XmlAttribute _exclusionList = xmlElement.Attributes[STR_RegexExclusionList];
                if (_exclusionList != null && !String.IsNullOrEmpty(_exclusionList.InnerText))
                {
                    string[] exclusions = _exclusionList.InnerText.Split(STR_MultilineConstant.ToCharArray());
                    this.ExclusionList = new List<string>(exclusions);
                }

            }
        }

		/// <summary>
		/// Serialize to XML Element
		/// </summary>
		/// <param name="doc">parent doc</param>
		/// <returns>XMLElement</returns>
		public XmlElement ExportToXmlElement(XmlDocument doc)
		{
			XmlElement _retVal = doc.CreateElement("DataField");
            XmlAttribute _name = doc.CreateAttribute(STR_Name);
            _name.InnerText = this.Name;
            _retVal.Attributes.Append(_name);


            if (!String.IsNullOrEmpty(this.AssignmentVarName))
            {
                XmlAttribute _assignmentVarName = doc.CreateAttribute(STR_Varname);
                _assignmentVarName.InnerText = this.AssignmentVarName;
                _retVal.Attributes.Append(_assignmentVarName);
            }

            XmlAttribute _manualEntry = doc.CreateAttribute(STR_ManualEntry);
            _manualEntry.InnerText = this.ManualEntry.ToString();
            _retVal.Attributes.Append(_manualEntry);
            
            if (!string.IsNullOrEmpty(this.ManualEntryValidation))
            {
                XmlAttribute _manualEntryRegex = doc.CreateAttribute(STR_ManualEntryValidationRegex);
                _manualEntryRegex.InnerText = this.ManualEntryValidation.ToString();
                _retVal.Attributes.Append(_manualEntryRegex);
            }
            
            XmlAttribute _coord = doc.CreateAttribute(STR_Coordinates);
            _coord.InnerText = SerializationHelper.SerializeToXML(this.Coordinates);
            _retVal.Attributes.Append(_coord);

            XmlAttribute _fld = doc.CreateAttribute(STR_FieldType);
            _fld.InnerText = this.FieldType.ToString();
            _retVal.Attributes.Append(_fld);

            XmlAttribute _scope = doc.CreateAttribute(STR_Scope);
            _scope.InnerText = this.Scope.ToString();
            _retVal.Attributes.Append(_scope);

            XmlAttribute _trigger = doc.CreateAttribute(STR_Trigger);
            _trigger.InnerText = this.Trigger.ToString();
            _retVal.Attributes.Append(_trigger);

			XmlAttribute _type = doc.CreateAttribute(STR_Type);
			_type.InnerText = this.DataType.ToString();
			_retVal.Attributes.Append(_type);

			XmlAttribute _dtFmt = doc.CreateAttribute(STR_DateFormat);
			_dtFmt.InnerText = SecurityElement.Escape(this.DateFormat);
            _retVal.Attributes.Append(_dtFmt);

            if (!String.IsNullOrEmpty(this.ConditionScript))
            {
                XmlAttribute _conditionScript = doc.CreateAttribute(STR_ConditionScript);
                _conditionScript.InnerText = this.ConditionScript.ToString();
                _retVal.Attributes.Append(_conditionScript);
            }

            XmlAttribute _dataProvenance = doc.CreateAttribute(STR_DataProvenance);
            _dataProvenance.InnerText = this.DataProvenance.ToString();
            _retVal.Attributes.Append(_dataProvenance);

            XmlAttribute _hasDefaultValue = doc.CreateAttribute(STR_HasDefaultValue);
            _hasDefaultValue.InnerText = this.HasDefaultValue.ToString();
            _retVal.Attributes.Append(_hasDefaultValue);

            XmlAttribute _defaultValue = doc.CreateAttribute(STR_DefaultValue);
            _defaultValue.InnerText = DefaultValue;
            _retVal.Attributes.Append(_defaultValue);

            if (!String.IsNullOrEmpty(this.ActionScript))
            {
                XmlAttribute _validationScript = doc.CreateAttribute(STR_ActionScript);
                _validationScript.InnerText = this.ActionScript.ToString();
                _retVal.Attributes.Append(_validationScript);
            }

			if (!String.IsNullOrEmpty(this.CleanupScript))
            {
                XmlAttribute _cleanupScript = doc.CreateAttribute(STR_CleanupScript);
                _cleanupScript.InnerText = this.CleanupScript.ToString();
                _retVal.Attributes.Append(_cleanupScript);
            }

            if (!String.IsNullOrEmpty(this.RegexCapture))
            {
                XmlAttribute _matchPattern = doc.CreateAttribute(STR_RegexCapture);
                _matchPattern.InnerText = this.RegexCapture.ToString();
                _retVal.Attributes.Append(_matchPattern);
            }

            XmlAttribute _regexAs_IsMatch = doc.CreateAttribute(STR_ReturnRegexIsMatchBoolean);
            _regexAs_IsMatch.InnerText = this.ReturnRegexIsMatchBoolean.ToString();
            _retVal.Attributes.Append(_regexAs_IsMatch);

            XmlAttribute _regexCaptureIgnoreCase = doc.CreateAttribute(STR_RegexCaptureIgnoreCase);
            _regexCaptureIgnoreCase.InnerText = this.RegexCaptureIgnoreCase.ToString();
            _retVal.Attributes.Append(_regexCaptureIgnoreCase);

            if (!String.IsNullOrEmpty(this.ReformattingExpression))
            {
                XmlAttribute _resultGrab = doc.CreateAttribute(STR_RegexGrab);
                _resultGrab.InnerText = this.ReformattingExpression.ToString();
                _retVal.Attributes.Append(_resultGrab);
            }

            XmlAttribute _multiValueGrab = doc.CreateAttribute(STR_RegexMultiValueGrab);
            _multiValueGrab.InnerText = this.MultiValueGrab.ToString();
            _retVal.Attributes.Append(_multiValueGrab);

            if (!String.IsNullOrEmpty(this.MultiValueDelimitor))
            {
                XmlAttribute _multiValueDelimitor = doc.CreateAttribute(STR_RegexMultiValueDelimitor);
                _multiValueDelimitor.InnerText = this.MultiValueDelimitor.ToString();
                _retVal.Attributes.Append(_multiValueDelimitor);
            }

            if (this.ExclusionList != null && this.ExclusionList.Count > 0)
            {
                XmlAttribute _exclusionList = doc.CreateAttribute(STR_RegexExclusionList);
                _exclusionList.InnerText = string.Join(STR_MultilineConstant, this.ExclusionList.ToArray());
                _retVal.Attributes.Append(_exclusionList);
			}
			
            return _retVal;
        }

        #endregion

        #region ICloneable methods

        public object Clone()
        {
            ZoneField clone = (ZoneField)this.MemberwiseClone();
            clone.ExclusionList = this.ExclusionList == null ? null : new List<string>(this.ExclusionList);
            return clone;
        }

        #endregion

    }
}
