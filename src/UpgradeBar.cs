/*
 * Draws a horizontal bar of slot sprites for upgrade levels. The first UpdateSlots call creates
 * the slots from the prefab and splits barWidth evenly between them. Every call colours the first
 * amount slots active and the rest inactive.
 */
using UnityEngine;

public class UpgradeBar : MonoBehaviour
{
    public GameObject slotPrefab;
    public int barOffsetX = 8;
    public int barWidth = 142;
    public Color activeColor = Color.white;
    public Color inactiveColor = Color.white;

    private UISprite _barBackground;
    private UISprite[] _slots;

    private void Awake()
    {
        FindComponents();
        CheckComponents();
    }

    private void FindComponents()
    {
        _barBackground = GetComponent<UISprite>();
    }

    private void CheckComponents()
    {
        if (!Toolkit.AreAllAttributesNotNull(_barBackground))
        {
            Debug.LogError("Unable to find all components, check object");
        }
    }

    private void CreateSlots(int total)
    {
        _slots = new UISprite[total];
        // The width rounds up. For example, 142 / 5 = 28.4 gives 29, so the slots sit at x = 8,
        // 37, 66, 95 and 124, and together span 145, more than barWidth.
        int width = Mathf.CeilToInt(barWidth / ((float)total));

        for (int i = 0; i < _slots.Length; i++)
        {
            //Create new each time and add position and parent after

            GameObject newObj = Instantiate(slotPrefab) as GameObject;

            // set up
            newObj.name = i + "_UpgradeBarSlot";
            newObj.transform.parent = transform;
            newObj.transform.localScale = Vector3.one;
            newObj.transform.localPosition = new Vector3((i * width) + barOffsetX, 0, 0);

            //add to list
            _slots[i] = newObj.GetComponent<UISprite>();

            //set up variables
            _slots[i].width = width;
        }
    }

    public void UpdateSlots(int total, int amount)
    {
        // Slots are created only once, so a different total on later calls does not change how
        // many there are.
        if (_slots == null)
            CreateSlots(total);

        for (int i = 0; i < _slots.Length; i++)
        {
            // An amount at or below 0 colours no slot active; an amount at or above the slot count
            // colours all of them.
            _slots[i].color = (i < amount) ? activeColor : inactiveColor;
        }
    }
}
