namespace AudioSynthesis.Sf2
{
    /// <summary>
    /// All the different polarity modes a modulator can be in.
    /// </summary>
    public enum PolarityEnum
    {
        /// <summary>
        /// Unipolar sources span 0 to 1; bipolar sources span -1 to 1.
        /// </summary>
        Unipolar = 0,
        Bipolar = 1
    }
}
