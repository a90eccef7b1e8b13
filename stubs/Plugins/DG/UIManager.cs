// Stand-in for DG's UIManager, the in-app feedback tool: its screenshot saves what the console shows
// (the stand-in player's screen listing) as a text file under persistentDataPath/Screenshots.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

namespace DG {
    public class UIManager : MonoBehaviour {
        public void TakeScreenshotButton() {
            string folder = Path.Combine(Application.persistentDataPath, "Screenshots");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".txt");
            File.WriteAllText(path, Player.ScreenText());
            print("Screenshot: " + path);
        }
    }
}
