using System;
using System.Collections.Generic;
using System.Reflection;

namespace Vallator.Core.Localisation
{
	/// <summary>
	/// Supplies the texts of the user interface in the current language.
	/// </summary>
	public interface ILocaliser
	{
		ILanguage Language { get; set; }
		string ResourceString(string key, params object[] args);
		IList<ILanguage> GetAvailableLanguages();
		Assembly GetLanguageAssembly(ILanguage language, string extension);
	}
}
