using UnityEngine;
using UnityEngine.UI;

namespace RallaNix
{
    /// <summary>
    /// An input field instantiated from a prefab.
    /// </summary>
    public class NorsanexInputField
    {
        public InputField input_field;
        public NorsanexRect rect = new NorsanexRect();
        public float font_scale;

        public NorsanexInputField(GameObject parent, string name, GameObject prefab, float font_scale)
        {
            input_field = RallaNixUtil.Instantiate(parent, name, prefab).GetComponent<InputField>();
            this.font_scale = font_scale;
        }
    }
}
