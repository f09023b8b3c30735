/*
 * Keeps one value of any type on a GameObject; GetObject casts it back and throws if it is not a
 * T.
 */
using UnityEngine;

public class ObjectHolder : MonoBehaviour {

    private object _property;

    public void SetObject<T>(T property) {
        _property = property;
    }

    public T GetObject<T>() {
        return (T)_property;
    }
}
