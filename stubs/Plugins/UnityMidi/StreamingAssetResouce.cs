// Stand-in for UnityMidi's StreamingAssetResouce (sic): the sound-bank resource the mapper hands to
// PatchBank. Built as a field initializer, so it touches no Unity API.
using AudioSynthesis;

namespace UnityMidi {
    public class StreamingAssetResouce : IResource {
        private string name = "bank";

        public string GetName() {
            return name;
        }
    }
}
