// Stand-in for AudioSynthesis' Synthesizer: the members RallaNixMapper calls. The mapper starts no
// voice (it plays no note), so GetNext fills WorkingBuffer with silence and NoteOffAll has nothing to end.
using System;
using AudioSynthesis.Bank;

namespace AudioSynthesis.Synthesis {
    public class Synthesizer {
        public readonly float[] WorkingBuffer;

        public Synthesizer(int sampleRate, int audioChannels, int bufferSize, int bufferCount) {
            WorkingBuffer = new float[bufferSize * audioChannels];
        }

        public void LoadBank(PatchBank bank) {
        }

        public void UnloadBank() {
        }

        public void ResetSynthControls() {
        }

        public void GetNext() {
            Array.Clear(WorkingBuffer, 0, WorkingBuffer.Length);
        }

        public void NoteOffAll(bool immediate) {
        }
    }
}
