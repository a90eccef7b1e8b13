// Stand-in for UnityMidi's StreamingAssetResouce (sic): the sound-bank resource the mapper hands to
// PatchBank. Built as a field initializer, so it touches no Unity API; no bank ships.
using AudioSynthesis;

namespace UnityMidi {
    public class StreamingAssetResouce : IResource {
    }
}
