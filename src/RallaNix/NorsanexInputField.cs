using UnityEngine;
using UnityEngine.UI;

namespace RallaNix
{
    /// <summary>
    /// An input field instantiated from a prefab. No caller reads a font scale back, so font_scale is
    /// not kept.
    /// </summary>
    public class NorsanexInputField
    {
        public InputField input_field;
        public NorsanexRect rect = new NorsanexRect();

        public NorsanexInputField(GameObject parent, string name, GameObject prefab, float font_scale)
        {
            input_field = RallaNixUtil.Instantiate(parent, name, prefab).GetComponent<InputField>();
        }
    }
}
