/*
 * Instantiates each non-null prefab in uiPrefabs as a child of this object at unit scale. Objects
 * without a UIAnchor are also moved to this object's origin.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {

    public GameObject[] uiPrefabs;

    private void Awake() {

        foreach (var prefab in uiPrefabs) {
            if (prefab ==null) {
                continue;
            } 

            var go = Instantiate(prefab) as GameObject;

            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;

            if (go.GetComponent<UIAnchor>() == null) {
                go.transform.localPosition = Vector3.zero;
            }
        }        
    }
}
