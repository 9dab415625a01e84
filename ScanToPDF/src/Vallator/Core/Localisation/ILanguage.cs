namespace Vallator.Core.Localisation
{
	/// <summary>
	/// A language the user interface can be shown in.
	/// </summary>
	public interface ILanguage
	{
		string Name { get; }
		string NativeDisplayName { get; }
		bool IsDefaultLanguage { get; }
		bool IsEmbeddedLanguage { get; }
		string ResourceSuffix { get; }
	}
}
