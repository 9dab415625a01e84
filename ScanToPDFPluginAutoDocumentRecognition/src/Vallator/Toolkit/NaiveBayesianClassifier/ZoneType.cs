namespace Vallator.Toolkit.NaiveBayesianClassifier
{
    /// <summary>
    /// What a zone of a template means: words in an exclusion zone are left out of the match; a fingerprint
    /// zone must hold one of its fingerprint's words (or no word at all when it has none) for the template to match.
    /// </summary>
    public enum ZoneType
    {
        Exclusion,
        Fingerprint
    }
}
