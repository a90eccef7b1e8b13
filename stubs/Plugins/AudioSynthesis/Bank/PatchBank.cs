// Stand-in for AudioSynthesis' PatchBank: the sound bank a Synthesizer loads from a resource. No bank
// data ships here, and the stand-in synthesizer plays no note.
namespace AudioSynthesis.Bank {
    public class PatchBank {
        public PatchBank(IResource bankFile) {
        }
    }
}
