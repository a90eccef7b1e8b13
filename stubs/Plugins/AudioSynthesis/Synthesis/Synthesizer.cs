// Stand-in for AudioSynthesis' Synthesizer: the members RallaNixMapper calls. GetNext mixes the
// sounding voices (sine tones, per-channel volume and pan) into WorkingBuffer, interleaved by audio
// channel; silence when none sounds or no bank is loaded. NoteOffAll ends them. The mapper starts no voice.
using System;
using System.Collections.Generic;
using AudioSynthesis.Bank;

namespace AudioSynthesis.Synthesis {
    public class Synthesizer {
        private const int MIDI_CHANNELS = 16;

        public readonly float[] WorkingBuffer;

        private int sampleRate;
        private int audioChannels;
        private PatchBank bank;
        private float[] volume = new float[MIDI_CHANNELS];
        private float[] pan = new float[MIDI_CHANNELS];
        private List<Voice> voices = new List<Voice>();

        public Synthesizer(int sampleRate, int audioChannels, int bufferSize, int bufferCount) {
            this.sampleRate = sampleRate;
            this.audioChannels = audioChannels;
            WorkingBuffer = new float[bufferSize * audioChannels];
            ResetSynthControls();
        }

        public void LoadBank(PatchBank bank) {
            this.bank = bank;
        }

        public void UnloadBank() {
            NoteOffAll(true);
            bank = null;
        }

        // MIDI defaults: volume 100 of 127, pan centred.
        public void ResetSynthControls() {
            for (int c = 0; c < MIDI_CHANNELS; c++) {
                volume[c] = 100f / 127f;
                pan[c] = 0.5f;
            }
        }

        public void GetNext() {
            Array.Clear(WorkingBuffer, 0, WorkingBuffer.Length);
            if (bank == null) {
                return;
            }
            lock (voices) {
                for (int i = voices.Count - 1; i >= 0; i--) {
                    if (!voices[i].Render(this)) {
                        voices.RemoveAt(i);
                    }
                }
            }
        }

        // immediate: silence at once; otherwise each voice fades out within about a fifth of a second.
        public void NoteOffAll(bool immediate) {
            lock (voices) {
                if (immediate) {
                    voices.Clear();
                } else {
                    foreach (Voice voice in voices) {
                        voice.releasing = true;
                    }
                }
            }
        }

        private class Voice {
            public int channel;
            public double phase;
            public double step;
            public float level;
            public bool releasing;

            public Voice(int channel, int note, int velocity, int sampleRate) {
                this.channel = channel;
                step = 2 * Math.PI * 440.0 * Math.Pow(2, (note - 69) / 12.0) / sampleRate;
                level = velocity / 127f;
            }

            // Adds this voice to the buffer; false once it has faded out.
            public bool Render(Synthesizer synth) {
                float[] buffer = synth.WorkingBuffer;
                int channels = synth.audioChannels;
                float volume = synth.volume[channel];
                float pan = synth.pan[channel];
                for (int i = 0; i < buffer.Length; i += channels) {
                    float sample = (float)Math.Sin(phase) * level * volume;
                    phase += step;
                    if (releasing) {
                        level *= 0.999f;
                    }
                    for (int c = 0; c < channels; c++) {
                        float side = channels == 2 ? 2f * (c == 0 ? 1f - pan : pan) : 1f;
                        buffer[i + c] = Math.Clamp(buffer[i + c] + sample * side, -1f, 1f);
                    }
                }
                return level > 0.0001f;
            }
        }
    }
}
