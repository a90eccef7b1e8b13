namespace AudioSynthesis.Synthesis
{
    /// <summary>
    /// The current state of the voice.
    /// </summary>
    public enum VoiceStateEnum
    {
        /// <summary>
        /// The voice has reached its end.
        /// </summary>
        Stopped = 0,

        /// <summary>
        /// The voice is currently playing the end of the audio.
        /// </summary>
        Stopping = 1,

        /// <summary>
        /// The voice is playing its main audio data.
        /// </summary>
        Playing = 2,
    }
}
