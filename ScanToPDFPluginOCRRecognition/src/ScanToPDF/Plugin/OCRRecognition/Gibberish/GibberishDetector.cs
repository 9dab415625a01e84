/*
 * Declares the comparison operators and text test kinds that gibberish checks choose between.
 */
namespace ScanToPDF.Plugin.OCRRecognition.Gibberish {
    public enum ComparisonPredicate {
        EQ,
        UNEQ,
        LT,
        LTE,
        GT,
        GTE
    }

    public enum TestMethod {
        Regex,
        DoesInclude,
        DoesNotInclude,
        DoesMatchPattern,
        DoesNotMatchPattern
    }
}
