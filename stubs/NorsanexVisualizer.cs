// Stand-in for the pad visualizer, a 3D renderer of the pad's live pressure. Nothing is drawn here:
// Open shows its GameObject for the pad it is opened on, Close hides it.
using UnityEngine;

namespace RallaNix {
    public class NorsanexVisualizer : MonoBehaviour {
        public void Open(int morph, Norsanex.NorsanexDeviceList devices) {
            gameObject.SetActive(true);
            string serial = morph < devices.num_devices ? " " + devices.devices[morph].SerialNumber : "";
            print("Visualizer: Morph " + (morph + 1) + serial);
        }

        public void Close() {
            gameObject.SetActive(false);
            print("Visualizer: closed");
        }
    }
}
