namespace ScanToPDF.UI
{
    /// <summary>
    /// Images of the up and down buttons.
    /// </summary>
    public enum ArrowsUpDowEnum
    {
        Up = 0,
        Down = 1,
        arrow_up = Up,
        arrow_down = Down,
    }
}
