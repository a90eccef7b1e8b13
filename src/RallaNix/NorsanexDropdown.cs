using UnityEngine;
using UnityEngine.UI;

namespace RallaNix
{
    /// <summary>
    /// A dropdown instantiated from a prefab, its options cleared so the caller's options start at
    /// index 0.
    /// </summary>
    public class NorsanexDropdown
    {
        public Dropdown dropdown;
        public NorsanexRect rect = new NorsanexRect();
        public float font_scale;

        public NorsanexDropdown(GameObject parent, string name, GameObject prefab, float font_scale)
        {
            dropdown = RallaNixUtil.Instantiate(parent, name, prefab).GetComponent<Dropdown>();
            dropdown.options.Clear();
            this.font_scale = font_scale;
        }

        public void SetActive(bool active)
        {
            dropdown.gameObject.SetActive(active);
        }
    }
}
