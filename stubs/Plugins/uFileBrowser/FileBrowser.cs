// Stand-in for uFileBrowser's FileBrowser, a file dialog: nothing is drawn. The console's `choose PATH`
// (may be "quoted") picks PATH in the open dialog (a folder takes FileName inside it) and invokes onFileSelected;
// `choose` alone cancels. Either way the dialog closes itself.
using System;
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
            path = path.Trim();
            if (path.Length >= 2 && path[0] == '"' && path[path.Length - 1] == '"') {
                path = path.Substring(1, path.Length - 2);
            }
            FileBrowser browser = FindObjectOfType<FileBrowser>();
            if (browser == null) {
                Console.WriteLine("choose: no file dialog is open");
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
