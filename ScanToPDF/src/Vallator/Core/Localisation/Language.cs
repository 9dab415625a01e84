using System;
using System.Globalization;
using System.IO;

namespace Vallator.Core.Localisation
{
	/// <summary>
	/// A language of the program: one text file of "key=text" lines in the Languages folder, named by its culture.
	/// </summary>
	[Serializable]
	public class Language : ILanguage
	{
		public const string DefaultLanguageName = "en";

		public Language(string name, string filePath)
		{
			Name = name;
			FilePath = filePath;
		}

		public string Name { get; private set; }

		public string FilePath { get; private set; }

		public string NativeDisplayName
		{
			get
			{
				try { return CultureInfo.GetCultureInfo(Name).NativeName; }
				catch (CultureNotFoundException) { return Name; }
			}
		}

		public bool IsDefaultLanguage { get { return string.Equals(Name, DefaultLanguageName, StringComparison.OrdinalIgnoreCase); } }

		public bool IsEmbeddedLanguage { get { return IsDefaultLanguage; } }

		public string ResourceSuffix { get { return IsDefaultLanguage ? string.Empty : "." + Name; } }

		/// <summary>
		/// The language of the system's user interface when the program has it, else the default language.
		/// </summary>
		public static ILanguage CurrentLanguage
		{
			get
			{
				string folder = Localiser.LanguagesFolder;
				string name = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
				string path = Path.Combine(folder, name + Localiser.LanguageFileExtension);
				if (!File.Exists(path))
				{
					name = DefaultLanguageName;
					path = Path.Combine(folder, name + Localiser.LanguageFileExtension);
				}
				return new Language(name, path);
			}
		}

		public override string ToString()
		{
			return NativeDisplayName;
		}

		public override bool Equals(object obj)
		{
			ILanguage other = obj as ILanguage;
			return other != null && string.Equals(other.Name, Name, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			return Name.ToLowerInvariant().GetHashCode();
		}
	}
}
