/*
 * Writes the localized month from Timer into the child label named "Value" once, in Start. The
 * text is not refreshed after that. Awake looks up the label so that it is ready when Start runs.
 */
using UnityEngine;

public class MonthDisplay : MonoBehaviour
{
    private UILabel _value;

    private void Awake()
    {
        FindComponents();
    }

    private void Start()
    {
        UpdateMonthText();
    }

    private void FindComponents()
    {
        _value = transform.FindComponent<UILabel>("Value");
    }

    private void CheckComponents()
    {
        if (!Toolkit.AreAllAttributesNotNull(_value))
        {
            Debug.LogError(GetType().Name + " is missing components, check object");
        }
    }

    private void UpdateMonthText()
    {
        _value.text = Timer.GetLocalizedMonth(LocalizationSheets.Sheet.General);
    }
}
