/*
 * Entry in a UIList that shows its Name on a child label and toggles a child named Highlight.
 * Awake finds both and hides the highlight, and Start finds the owning UIList among the parents.
 * OnHover and OnClick are called by name by the UI event system. Hovering lights the item, and
 * leaving keeps the light on only if the list reports this item as selected.
 */
using UnityEngine;

public class UIListItem : MonoBehaviour {
    private UILabel _label;
    private Transform _highlight;
    private UIList _uiList;

    private string _name;
    public string Name {
        get { return _name; }
        // Writes to _label, so it relies on Awake having found it.
        set { _name = value; _label.text = value; }
    }

    private void Awake() {
        if (!FindRequiredComponents()) {
            Debug.LogError("Could not find all required components");
        }
        Init();
    }

    private void Start() {
        _uiList = transform.GetComponentInParents<UIList>();
        if (_uiList == null) {
            Debug.LogError("Could not found UIList form this object's parents.");
        }
    }

    private bool FindRequiredComponents() {
        _label = GetComponentInChildren<UILabel>();
        _highlight = transform.FindByName("Highlight", true, true);

        return Toolkit.AreAllAttributesNotNull(_label, _highlight);
    }

    private void Init() {
        _highlight.gameObject.SetActive(false);
    }

    // ReSharper disable once UnusedMember.Local
    private void OnHover(bool isHovered) {        
        ActivateHighlight(isHovered || _uiList.IsSelected(this));
    }

    // ReSharper disable once UnusedMember.Local
    private void OnClick() {
        _uiList.Selected = this;
    }

    public void ActivateHighlight(bool active) {
        _highlight.gameObject.SetActive(active);
    }
}
