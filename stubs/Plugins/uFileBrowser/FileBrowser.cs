// Stand-in for uFileBrowser's FileBrowser, a file dialog: nothing is drawn. The console's `choose PATH`
// picks PATH in the open dialog (a folder takes FileName inside it) and invokes onFileSelected;
// `choose` alone cancels. Either way the dialog closes itself.
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace uFileBrowser {
    public class FileBrowser : MonoBehaviour {
        public string FileName;
        public UnityEvent<string> onFileSelected = new UnityEvent<string>();

        static FileBrowser() {
            ConsoleCommands.Register("choose", Choose);
        }

        private static void Choose(string path) {
            FileBrowser browser = FindObjectOfType<FileBrowser>();
            if (browser == null) {
                print("choose: no file dialog is open");
                return;
            }
            browser.gameObject.SetActive(false);
            if (!string.IsNullOrEmpty(path)) {
                if (Directory.Exists(path) && !string.IsNullOrEmpty(browser.FileName)) {
                    path = Path.Combine(path, browser.FileName);
                }
                browser.onFileSelected.Invoke(path);
            }
        }
    }
}
