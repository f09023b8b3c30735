/*
 * Shows short-lived text messages in a UI grid. Any code calls the static CreateEvent, which
 * raises a static event. Each EventLog that has run Awake handles it by spawning a label prefab
 * under its grid and starting a coroutine that destroys the label after the given number of
 * seconds. When a region month ends, the log hides its own GameObject.
 */
using System;
using System.Collections;
using UnityEngine;

public class EventLog : MonoBehaviour
{
    /// <summary>
    /// Default lifetime, in seconds, that CreateEvent gives a message.
    /// </summary>
    private const float _duration = 5f;

    private UIGrid _grid;

    public static event Action<string, Color, float> EventCreated;

    void Awake()
    {
        _grid = transform.GetComponentInChildren<UIGrid>();

        EventCreated += OnEventCreated;
        RegionController.MonthEnded += RegionController_MonthEnded;
    }

    void OnDestroy()
    {
        EventCreated -= OnEventCreated;
        RegionController.MonthEnded -= RegionController_MonthEnded;

    }

    private void RegionController_MonthEnded(RegionController.MonthEndInfo info)
    {
        gameObject.SetActive(false);
    }

    private void OnEventCreated(string text, Color color, float duration)
    {
        GameObject go = Instantiate(Resources.Load("Prefabs/GUI/EventLogItem")) as GameObject;

        // The item is parented first so that the scale and position reset below are local to the
        // grid.
        go.transform.parent = _grid.transform; 
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        UILabel label = go.GetComponent<UILabel>();
        label.text = text;
        label.color = color;

        // Flags the grid to lay out its children again, which places the new item among the
        // others.
        _grid.repositionNow = true;

        StartCoroutine(RemoveAfterDelay(duration, go));
    }

    private IEnumerator RemoveAfterDelay(float delay, GameObject go)
    {
        yield return new WaitForSeconds(delay);

        Destroy(go);
        _grid.repositionNow = true;

        yield return null;
    }

    public static void CreateEvent(string text, Color color, float duration = _duration)
    {
        // With no EventLog subscribed, the message is dropped.
        if (EventCreated != null)
            EventCreated(text, color, duration);
    }
}
