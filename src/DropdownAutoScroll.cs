using UnityEngine;
using UnityEngine.UI;

public class DropdownAutoScroll : MonoBehaviour
{
    //Assign an empty gameobject with a Vertical Layout Group component in the Inspector.
    //Place it in the Inspector field for the DropdownListParent variable. Use zero spacing.
    public Dropdown dropdownRef; //Assign the Dropdown Component
    public ScrollRect scrollRectRef; //Assign the Scroll Rect Component of the Dropdown
    public Transform dropdownListParent; //Assign the Vertical Layout Group you created, place as many UI elements within it as you would like to show on the scroll view at a time.

    private float amtPerItem;
    private int optionsListLength;
    private int selectedValue;
    private float targetScrollValue;

    private float startTime;
    private string val = string.Empty;
    private string oldVal = string.Empty;

    // Use this for initialization
    void Start()
    {
        optionsListLength = dropdownRef.options.Count;
        // Fraction of the scroll range per option. For example, 20 options gives 0.05.
        amtPerItem = 1f / (optionsListLength);

        AutoScroll();
    }
    // Update is called once per frame
    void Update()
    {
        // The typed prefix resets 0.5 s after the last key press.
        if (val.Length > 0 && Time.fixedTime - startTime > 0.5f)
        {
            val = string.Empty;
        }

        // Snapshot used to search only when this frame added a character.
        oldVal = val;

        for (int i = 0; i < 10; i++)
        {
            // KeyCode values 48 to 57 are the digit keys, and their chars are the same digits.
            if (Input.GetKeyUp((KeyCode)(i + 48)))
            {
                val = val + ((char)(i + 48));
                startTime = Time.fixedTime;
            }
        }

        for (int i = 0; i < 26; i++)
        {
            // KeyCode 97 to 122 are the letters a to z. They are appended as uppercase (i + 65) to
            // match the uppercased option prefix.
            if (Input.GetKeyUp((KeyCode)(i + 97)))
            {
                val = val + ((char)(i + 65));
                startTime = Time.fixedTime;
            }
        }

        if (val.Length > 0 && !oldVal.Equals(val))
        {
            for (int i = 0; i < dropdownRef.options.Count; i++)
            {
                // Selects the first option whose start, ignoring case, equals the typed text.
                if (dropdownRef.options[i].text.Length >= val.Length && val.Equals(dropdownRef.options[i].text.Substring(0, val.Length).ToUpper()))
                {
                    dropdownRef.value = i;
                    break;
                }
            }
            AutoScroll();
        }
    }

    void AutoScroll()
    {
        selectedValue = dropdownRef.value;
        // verticalNormalizedPosition 1 is the top. For example, with 20 options and index 5
        // selected: 1 - 5/20 = 0.75.
        targetScrollValue = 1 - (selectedValue / (float)(optionsListLength));
        // For the last quarter of the list, one more item's worth is scrolled. With 20 options the
        // threshold is 15, so index 16 gives 1 - 0.8 - 0.05 = 0.15.
        int lowerThresholdIndex = Mathf.CeilToInt(optionsListLength - (optionsListLength * 0.25f));
        if (selectedValue >= lowerThresholdIndex)
        {
            targetScrollValue -= amtPerItem;
        }
        scrollRectRef.verticalNormalizedPosition = targetScrollValue;
    }
}
