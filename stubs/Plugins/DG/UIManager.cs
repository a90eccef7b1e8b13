// Stand-in for DG's UIManager, the in-app feedback tool: its screenshot saves what the console shows
// (the stand-in player's screen listing) as a text file under persistentDataPath/Screenshots. Its "Close" button hides
// the tool, as the real tool closes itself from its own panel.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace DG {
    public class UIManager : MonoBehaviour {
        void Awake() {
            GameObject close = new GameObject("Close");
            close.transform.SetParent(transform, false);
            close.AddComponent<Text>().text = "Close";
            close.AddComponent<Button>().onClick.AddListener(() => gameObject.SetActive(false));
        }

        public void TakeScreenshotButton() {
            string folder = Path.Combine(Application.persistentDataPath, "Screenshots");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".txt");
            File.WriteAllText(path, Player.ScreenText());
            print("Screenshot: " + path);
        }
    }
}
