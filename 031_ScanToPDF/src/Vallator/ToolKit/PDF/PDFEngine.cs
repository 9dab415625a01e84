namespace Vallator.ToolKit.PDF
{
    /// <summary>
    /// The core's PDF document producer.
    /// </summary>
    public class PDFEngine : PDFProducer
    {
        public static double InchesToPoints(double inches)
        {
            return inches * 72.0;
        }

        public static double PointsToInches(double points)
        {
            return points / 72.0;
        }
    }
}
