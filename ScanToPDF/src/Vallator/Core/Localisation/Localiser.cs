using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace Vallator.Core.Localisation
{
	/// <summary>
	/// Reads the texts of a language file ("key=text" a line, "\n" for a line break) and formats them.
	/// A key that the file lacks comes back as the key itself, so a missing text shows where it is.
	/// </summary>
	public class Localiser : ILocaliser
	{
		public const string LanguageFileExtension = ".lang";

		private readonly Dictionary<string, string> texts = new Dictionary<string, string>(StringComparer.Ordinal);
		private ILanguage language;

		public Localiser(ILanguage language)
		{
			Language = language;
		}

		/// <summary>
		/// The folder of the language files, beside the program.
		/// </summary>
		public static string LanguagesFolder
		{
			get { return Path.Combine(Path.GetDirectoryName(new Uri(typeof(Localiser).Assembly.CodeBase).LocalPath), "Languages"); }
		}

		public ILanguage Language
		{
			get { return language; }
			set
			{
				language = value ?? Localisation.Language.CurrentLanguage;
				texts.Clear();
				Load(Path.Combine(LanguagesFolder, Localisation.Language.DefaultLanguageName + LanguageFileExtension));
				if (!language.IsDefaultLanguage)
					Load(Path.Combine(LanguagesFolder, language.Name + LanguageFileExtension));
			}
		}

		private void Load(string path)
		{
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				if (line.Length == 0 || line[0] == '#')
					continue;
				int eq = line.IndexOf('=');
				if (eq > 0)
					texts[line.Substring(0, eq)] = line.Substring(eq + 1).Replace("\\n", "\n");
			}
		}

		public string ResourceString(string key, params object[] args)
		{
			if (key == null)
				return string.Empty;
			string text;
			if (!texts.TryGetValue(key, out text))
				return key;
			if (args == null || args.Length == 0)
				return text;
			try
			{
				return string.Format(text, args);
			}
			catch (FormatException)
			{
				return text;
			}
		}

		public IList<ILanguage> GetAvailableLanguages()
		{
			List<ILanguage> result = new List<ILanguage>();
			if (Directory.Exists(LanguagesFolder))
			{
				foreach (string file in Directory.GetFiles(LanguagesFolder, "*" + LanguageFileExtension))
					result.Add(new Language(Path.GetFileNameWithoutExtension(file), file));
			}
			return result;
		}

		/// <summary>
		/// The satellite assembly "name.extension.dll" of a language in the languages folder, if there is one.
		/// </summary>
		public Assembly GetLanguageAssembly(ILanguage language, string extension)
		{
			string path = Path.Combine(LanguagesFolder, language.Name + "." + extension + ".dll");
			return File.Exists(path) ? Assembly.LoadFrom(path) : null;
		}
	}
}
