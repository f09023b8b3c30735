/*
 * Shows Budget.Available in the child UILabel named Value, rewriting the text every frame.
 */
using UnityEngine;

public class BudgetDisplay : MonoBehaviour
{
    UILabel _value;

    private void Awake()
    {
        _value = transform.FindComponent<UILabel>("Value", false);
    }

    private void Update()
    {
        SetBudgetText();
    }

    private void SetBudgetText()
    {
        _value.text = Budget.Available.ToString();
    }
}
