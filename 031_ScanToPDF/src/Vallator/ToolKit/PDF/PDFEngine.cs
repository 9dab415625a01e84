namespace Vallator.ToolKit.PDF
{
    /// <summary>
    /// The core's PDF document producer.
    /// </summary>
    public class PDFEngine : PDFProducer
    {
    }
}
