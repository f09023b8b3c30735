/*
 * Spawns a label prefab under the UI root at the screen spot of a world point. Two tweens then run
 * at once: one moves it up by Rise, the other fades its alpha to zero over Duration seconds. The
 * fade's completion destroys the object.
 */
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// Short texts that rise from a point of the map and fade out, such as a call-out's rating.
/// </summary>
public static class FloatingFeedback
{
    private const string PrefabPath = "Prefabs/GUI/FloatingFeedback";
    private const float Duration = 2f;
    private const float Rise = 60f;

    public static void ShowFeedback(Vector3 position, string text, Color color)
    {
        UIRoot root = Object.FindObjectOfType<UIRoot>();
        // Without the UI root or either camera the point cannot be mapped, so nothing is shown.
        if (root == null || Camera.main == null || UICamera.mainCamera == null)
        {
            return;
        }
        GameObject go = (GameObject)Object.Instantiate(Resources.Load(PrefabPath));
        go.transform.parent = root.transform;
        go.transform.localScale = Vector3.one;
        // The point goes from the world to the main camera's viewport, then from the viewport into
        // the UI camera's world. z is zeroed to keep the label on the UI plane.
        Vector3 pos = UICamera.mainCamera.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(position));
        pos.z = 0;
        go.transform.position = pos;

        UILabel label = go.GetComponentInChildren<UILabel>();
        label.text = text;
        label.color = color;

        HOTween.To(go.transform, Duration, new TweenParms().Prop("localPosition", go.transform.localPosition + Vector3.up * Rise));
        HOTween.To(label, Duration, new TweenParms().Prop("alpha", 0f).OnComplete(() => Object.Destroy(go)));
    }
}
