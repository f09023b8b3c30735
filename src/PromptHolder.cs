/*
 * Queues prompts and dialogues and shows them one at a time under this object. The static
 * CreatePrompt and CreateDialogue only raise events, so nothing appears unless a PromptHolder is
 * alive and subscribed. The handlers instantiate the prefab, configure and enqueue it, then either
 * hide it behind the current head or display it at once. When a Prompt raises PromptClosed,
 * ClosePrompt fades that prompt out, dequeues the head and shows the next one. In the Region state
 * the Timer is paused while a prompt shows and resumed when it closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PromptHolder : MonoBehaviour {
    /// <summary>
    /// Prompt passes true when OK was pressed and false for Escape or a countdown timeout.
    /// </summary>
    public delegate void ClosedDelegate(bool state);

    public static event Action<string,string,ClosedDelegate> PromptCreated;
    public static event Action<string, string, ClosedDelegate, float> DialogueCreated;
    public GameObject promptPrefab;
    public GameObject dialoguePrefab;

    public Queue<Prompt> prompts;

    public static void CreatePrompt(string headline, string text) {
        CreatePrompt(headline, text, null);
    }

    public static void CreatePrompt(string headline, string text, ClosedDelegate closed) {
        if (PromptCreated != null) {
            PromptCreated(headline, text, closed);
        }
    }

    /// <summary>
    /// The default -1 gives no countdown; a positive value makes the dialogue close itself after
    /// about that many seconds.
    /// </summary>
    public static void CreateDialogue(string headline, string text, ClosedDelegate closed, float waitTime = -1){
        if (DialogueCreated != null) {
            DialogueCreated(headline, text, closed, waitTime);
        }
    }

    private void Awake() {
        prompts = new Queue<Prompt>();
        PromptCreated += OnPromptCreated;
        DialogueCreated += OnDialogueCreated;
        Prompt.PromptClosed += ClosePrompt;
    }

    private void OnDestroy() {
        PromptCreated -= OnPromptCreated;
        DialogueCreated -= OnDialogueCreated;
        Prompt.PromptClosed -= ClosePrompt;
    }

    private void Start() {
        CheckTutorials();
    }

    private void CheckTutorials() {
        switch (GameManager.Instance.GameState) {
            case GameManager.State.Menu:
                Tutorial.ShowTutorial(Tutorial.Type.NewGame1, true);
                Tutorial.ShowTutorial(Tutorial.Type.NewGame2, true);
                break;
            case GameManager.State.Region: 
                Tutorial.ShowTutorial(Tutorial.Type.Map, true);
                break;
            case GameManager.State.Mission:
                Tutorial.ShowTutorial(Tutorial.Type.Mission, true);
                break;
        }
    }

    private void OnPromptCreated(string headline, string text, ClosedDelegate closed) {
        var go = Instantiate(promptPrefab) as GameObject;
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        var prompt = go.GetComponent<Prompt>();
        prompt.SetPrompt(headline, text, closed, -1);

        prompts.Enqueue(prompt);

        // A count above one means another prompt is already at the head and showing, so this one
        // waits hidden until ClosePrompt reaches it.
        if (prompts.Count > 1) {
            prompt.Hide();
        }
        else {
            ShowNext();
        }
    }

    private void OnDialogueCreated(string headline, string text, ClosedDelegate closed, float waitTime) {
        var go = Instantiate(dialoguePrefab) as GameObject;
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        var dialogue = go.GetComponent<Dialogue>();
        dialogue.SetPrompt(headline, text, closed, waitTime);

        prompts.Enqueue(dialogue);

        if (prompts.Count > 1) {
            dialogue.Hide();
        }
        else {
            ShowNext();
        }
    }

    private void ClosePrompt(Prompt prompt) {
        if (GameManager.Instance.GameState == GameManager.State.Region) {
            Timer.Resume();
        } 
        Prompt.PromptOpen = false;
        prompt.Destroy();

        // Removes the head, which is the prompt on display; the guard avoids the exception Dequeue
        // throws on an empty queue.
        if (prompts.Count > 0) {
            prompts.Dequeue();
        }
        
        // Shows the next waiting prompt, which pauses the Timer again in Region.
        if (prompts.Count > 0) {
            ShowNext();
        }
    }

    private void ShowNext() {
        if (GameManager.Instance.GameState == GameManager.State.Region) {
            Timer.Pause();
        }
        Prompt.PromptOpen = true;
        prompts.Peek().Display();
    }
    
}
