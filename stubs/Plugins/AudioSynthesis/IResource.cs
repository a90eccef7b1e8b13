// Stand-in for AudioSynthesis (a software MIDI synthesizer for Unity): the resource a PatchBank is read from.
namespace AudioSynthesis {
    public interface IResource {
    }
}
