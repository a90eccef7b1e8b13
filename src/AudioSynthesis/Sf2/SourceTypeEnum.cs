namespace AudioSynthesis.Sf2
{
    /// <summary>
    /// All the different source types a modulator can be in.
    /// </summary>
    public enum SourceTypeEnum
    {
        Linear = 0,
        Concave = 1,
        Convex = 2,
        /// <summary>
        /// Switch jumps from minimum to maximum at the midpoint instead of ramping.
        /// </summary>
        Switch = 3
    }
}
