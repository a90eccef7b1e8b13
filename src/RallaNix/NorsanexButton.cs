using UnityEngine;
using UnityEngine.UI;

namespace RallaNix
{
    /// <summary>
    /// A button instantiated from a prefab. countdown is the flash timer of a widget, track the bits
    /// of the drag in progress (1 move, 2 left, 4 top, 8 right, 16 bottom).
    /// </summary>
    public class NorsanexButton
    {
        public Button button;
        public NorsanexRect rect = new NorsanexRect();
        public int countdown;
        public int track;

        public NorsanexButton(GameObject parent, string name, GameObject prefab)
        {
            button = RallaNixUtil.CreateButton(parent, name, prefab);
        }
    }
}
