namespace AudioSynthesis.Synthesis
{
    /// <summary>
    /// The options of how to steal voices in a synthesizer bank.
    /// </summary>
    public enum VoiceStealEnum
    {
        /// <summary>
        /// Oldest and Quietest name which playing voice is reused first.
        /// </summary>
        Oldest = 0,

        Quietest = 1,

        Skip = 2
    }
}
