// Stand-in for AudioSynthesis' PatchBank: the sound bank a Synthesizer loads, named by its resource.
// No bank data ships here; the stand-in's voices are plain sine tones.
namespace AudioSynthesis.Bank {
    public class PatchBank {
        public readonly string Name;

        public PatchBank(IResource bankFile) {
            Name = bankFile.GetName();
        }
    }
}
