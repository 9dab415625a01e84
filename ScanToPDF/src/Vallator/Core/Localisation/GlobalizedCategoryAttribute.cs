using System.ComponentModel;

namespace Vallator.Core.Localisation
{
    /// <summary>
    /// The property-grid category of a GlobalizedObject's property, in the user's language where the language text
    /// "PropertyGrid.Category.&lt;name&gt;" exists.
    /// </summary>
    public class GlobalizedCategoryAttribute : CategoryAttribute
    {
        public GlobalizedCategoryAttribute(string category)
            : base(category)
        {
        }

        protected override string GetLocalizedString(string value)
        {
            ILocaliser localiser = GlobalizedPropertyDescriptor.Localiser;
            if (localiser == null)
                return value;
            string key = "PropertyGrid.Category." + value;
            string text = localiser.ResourceString(key);
            return string.IsNullOrEmpty(text) || text == key ? value : text;
        }
    }
}
