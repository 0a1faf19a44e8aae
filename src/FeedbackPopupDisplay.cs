/*
 * Shows title-and-text popups one at a time, fed by mission-complete events, feedback events or
 * direct QueuePopup calls. A popup that arrives while another is on screen waits in a first-in,
 * first-out queue. Each popup fades in, stays for displayTime and fades out; the fade-out callback
 * then shows the next queued popup or hides the root. The displaying flag stays true across that
 * whole chain and is cleared only when the queue is empty.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;
using ObleDor;
using ObleDor.Audio;
using ObleDor.Core.Data;

public class FeedbackPopupDisplay : MonoBehaviour
{
    private class Feedback
    {
        public string title;
        public string text;

        public Feedback(string title, string text)
        {
            this.title = title;
            this.text = text;
        }
    }

    #region Serialized Fields
    [SerializeField]
    private GameObject displayRoot;
    [SerializeField]
    private CanvasGroupFade displayFade;
    [SerializeField]
    private TextMeshProUGUI titleField;
    [SerializeField]
    private TextMeshProUGUI descriptionField;
    [SerializeField]
    private float displayTime = 3.0f;
    [SerializeField]
    private AudioAsset popupSfx;
    #endregion Serialized Fields

    #region Fields
    private bool displaying;
    private Queue<Feedback> queue = new Queue<Feedback>();
    #endregion Fields

    #region Private Methods
    private void Start()
    {
        // Listeners are added, and the root hidden, only when GameManager is active; otherwise
        // this component receives no events.
        if (GameManager.IsActive)
        {
            GameManager.EventManager.AddListener<MissionCompleteEvent>(OnCompleteMission);
            GameManager.EventManager.AddListener<FeedbackDisplayEvent>(OnFeedbackDisplayEvent);

            displayRoot.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        if (GameManager.IsActive)
        {
            GameManager.EventManager.RemoveListener<MissionCompleteEvent>(OnCompleteMission);
            GameManager.EventManager.RemoveListener<FeedbackDisplayEvent>(OnFeedbackDisplayEvent);
        }
    }

    public void QueuePopup(string title, string text)
    {
        if (displaying)
        {
            // Queued popups are shown in arrival order once the current one has faded out.
            queue.Enqueue(new Feedback(title, text));
        }
        else
        {
            Display(title, text);
        }
    }

    private void Display(string title, string text)
    {
        titleField.text = title;
        descriptionField.text = text;
        displayRoot.SetActive(true);
        displayFade.FadeIn(OnFadeInFinished);
        // Set here so QueuePopup calls made during the fade-in are queued.
        displaying = true;
        AudioManager.PlayAudio(popupSfx);
    }

    private void OnFadeInFinished()
    {
        // The hold time starts only after the fade-in finishes, so a popup is on screen for the
        // fade-in plus displayTime plus the fade-out.
        StartCoroutine(CoroutineUtil.InvokeRealtime(FadeOut, displayTime));
    }

    private void FadeOut()
    {
        displayFade.FadeOut(OnFadeOutFinished);
    }

    private void OnFadeOutFinished()
    {
        // Goes straight to the next popup without hiding the root or clearing displaying, so no
        // new arrival can jump the queue.
        if (queue.Count > 0)
        {
            Feedback feedback = queue.Dequeue();
            Display(feedback.title, feedback.text);
        }
        else
        {
            displayRoot.SetActive(false);
            displaying = false;
        }
    }

    private void OnCompleteMission(MissionCompleteEvent ev)
    {
        // Mission completions reuse the queue with a fixed heading and the mission title as the
        // text.
        QueuePopup("Finished Mission", ev.missionData.title);
    }

    private void OnFeedbackDisplayEvent(FeedbackDisplayEvent ev)
    {
        QueuePopup(ev.title, ev.text);
    }
    #endregion Private Methods

}
