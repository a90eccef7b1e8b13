namespace AudioSynthesis.Synthesis
{
    /// <summary>
    /// The different pan formulas that can be used by this library.
    /// </summary>
    public enum PanFormulaEnum
    {
        /// <summary>
        /// Each name states the level each channel gets at center pan.
        /// </summary>
        Neg3dBCenter = 0,

        Neg6dBCenter = 1,

        ZeroCenter = 2
    }
}
