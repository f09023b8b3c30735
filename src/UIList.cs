/*
 * Keeps the spawned items in insertion order and one selected item. Setting Selected or
 * SelectedName refreshes every item's highlight, so the selected item's highlight is the only one
 * on.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of text entries made from itemPrefab (a UIListItem) under the grid, with one selected
/// entry whose highlight stays on.
/// </summary>
public class UIList : MonoBehaviour
{
    public GameObject itemPrefab;
    public UIGrid grid;

    private readonly List<UIListItem> _items = new List<UIListItem>();
    private UIListItem _selected;

    public UIListItem Selected
    {
        get { return _selected; }
        set
        {
            _selected = value;
            foreach (UIListItem item in _items)
            {
                item.ActivateHighlight(item == _selected);
            }
        }
    }

    public string SelectedName
    {
        get { return _selected == null ? string.Empty : _selected.Name; }
        // A name that is not in the list finds null, which clears the selection. With duplicate
        // names, the first match wins.
        set { Selected = _items.Find(item => item.Name == value); }
    }

    public void ClearList()
    {
        foreach (UIListItem item in _items)
        {
            Destroy(item.gameObject);
        }
        _items.Clear();
        // Set directly, skipping the setter's highlight pass, because those items are being
        // destroyed.
        _selected = null;
    }

    public void AddItem(string itemName)
    {
        GameObject go = (GameObject)Instantiate(itemPrefab);
        go.transform.parent = grid.transform;
        go.transform.localScale = Vector3.one;
        UIListItem item = go.GetComponent<UIListItem>();
        item.Name = itemName;
        _items.Add(item);
        // Asks the grid to lay out its children again so the new item gets a place.
        grid.repositionNow = true;
    }

    public bool Contains(string itemName)
    {
        return _items.Exists(item => item.Name == itemName);
    }

    public UIListItem GetItemAt(int index)
    {
        // An index past the end gives null.
        return index < _items.Count ? _items[index] : null;
    }

    public bool IsSelected(UIListItem item)
    {
        return item == _selected;
    }
}
