namespace AudioSynthesis.Sf2
{
    /// <summary>
    /// All the different transform modes a modulator can be in.
    /// </summary>
    public enum TransformEnum
    {
        /// <summary>
        /// The source value is going to be multiplied by 1.
        /// </summary>
        Linear = 0,

        /// <summary>
        /// The source value can now be negative. This will take the absolute value of the source value 
        /// and have it be negative and then multiply it by 2.
        /// </summary>
        AbsoluteValue = 2
    }
}
