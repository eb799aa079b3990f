namespace CodeStage.AdvanecedFPSCounter.Label
{
    /// <summary>
    /// Determines screen corner for the UI Text label.
    /// </summary>
    public enum LabelAnchor : byte
    {
        /// <summary>
        /// Byte-backed values 0 to 3, upper corners first, left before right.
        /// </summary>
        UpperLeft,
        UpperRight,
        LowerLeft,
        LowerRight
    }
}
