namespace Vallator.Core.Localisation
{
	/// <summary>
	/// An object whose texts follow the current language.
	/// </summary>
	public interface ILocalisable
	{
		void LoadLanguageDependentResources(ILocaliser localiser);
	}
}
