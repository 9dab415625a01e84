using System;
using System.ComponentModel;

namespace Vallator.Core.Localisation
{
    /// <summary>
    /// A property of a GlobalizedObject whose display name and description come from the language texts
    /// "PropertyGrid.Member.&lt;type&gt;.&lt;property&gt;.DisplayName" and ".Description", where they exist.
    /// </summary>
    public class GlobalizedPropertyDescriptor : PropertyDescriptor
    {
        private readonly PropertyDescriptor inner;

        /// <summary>
        /// The localiser the texts are read from (set by the page that shows the grid).
        /// </summary>
        public static ILocaliser Localiser { get; set; }

        public GlobalizedPropertyDescriptor(PropertyDescriptor inner)
            : base(inner)
        {
            this.inner = inner;
        }

        private string Text(string part, string fallback)
        {
            if (Localiser == null)
                return fallback;
            string key = "PropertyGrid.Member." + inner.ComponentType.FullName + "." + inner.Name + "." + part;
            string text = Localiser.ResourceString(key);
            return string.IsNullOrEmpty(text) || text == key ? fallback : text;
        }

        public override string DisplayName { get { return Text("DisplayName", inner.DisplayName); } }

        public override string Description { get { return Text("Description", inner.Description); } }

        public override Type ComponentType { get { return inner.ComponentType; } }

        public override bool IsReadOnly { get { return inner.IsReadOnly; } }

        public override Type PropertyType { get { return inner.PropertyType; } }

        public override bool CanResetValue(object component) { return inner.CanResetValue(component); }

        public override object GetValue(object component) { return inner.GetValue(component); }

        public override void ResetValue(object component) { inner.ResetValue(component); }

        public override void SetValue(object component, object value) { inner.SetValue(component, value); }

        public override bool ShouldSerializeValue(object component) { return inner.ShouldSerializeValue(component); }
    }
}
