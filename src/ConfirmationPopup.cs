/*
 * Shows one titled message at a time, with an OK button and, for OkCancel, a Cancel button, and
 * queues messages added while one is open. AddMessage either shows a message through Setup or
 * enqueues it. A button click records the matching callback and fades out; Finish then runs that
 * callback and shows the next queued message. The animating flag blocks clicks until a fade ends,
 * and displayingMessage stays true until the queue is empty.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using System.Collections.Generic;

public class ConfirmationPopup : MonoBehaviour
{
    #region Enums

    public enum MessageType { Ok, OkCancel }
    #endregion

    #region Classes

    private class MessageSetup
    {
        public string title = null;
        public string body = null;

        public string ok = null;
        public string cancel = null;

        public MessageType messageType = MessageType.Ok;
        public System.Action onOkCb = null;
        public System.Action onCancelCb = null;
    }
    #endregion

    #region Variables

    [SerializeField]
    private CanvasGroupFade fadeIn = null;

    [SerializeField]
    private CanvasGroupFade fadeOut = null;

    [SerializeField]
    private TextMeshProUGUI titleField = null;
    [SerializeField]
    private TextMeshProUGUI bodyField = null;

    [SerializeField]
    private TextMeshProUGUI acceptButtonField = null;
    [SerializeField]
    private TextMeshProUGUI cancelButtonField = null;

    [SerializeField]
    private GameObject acceptButton = null;
    [SerializeField]
    private GameObject cancelButton = null;

    /// <summary>
    /// Callbacks of the shown message; a click copies one into finishCb, which runs only after the
    /// fade-out completes.
    /// </summary>
    private System.Action onOk = null;
    private System.Action onCancel = null;
    private System.Action finishCb = null;

    private bool displayingMessage = false;
    private bool animating = false;

    private Queue<MessageSetup> messageQueue = new Queue<MessageSetup>();
    #endregion

    private void Setup(MessageSetup message)
    {
        displayingMessage = true;

        titleField.text = message.title;
        bodyField.text = message.body;
        acceptButtonField.text = message.ok;
        cancelButtonField.text = message.cancel;

        onOk = message.onOkCb;
        onCancel = message.onCancelCb;

        // Buttons are switched per message because the same popup object is reused for every
        // queued message.
        switch(message.messageType)
        {
            case MessageType.Ok:
                acceptButton.SetActive(true);
                cancelButton.SetActive(false);
                break;

            case MessageType.OkCancel:
                acceptButton.SetActive(true);
                cancelButton.SetActive(true);
                break;
        }

        finishCb = null;

        // Activated before fading in, because every fade-out ends by deactivating this object.
        this.gameObject.SetActive(true);

        StartFadeIn();
    }

    #region Fade

    private void StartFadeIn()
    {
        animating = true;

        if(null != fadeIn)
        {
            // Without a fade component the finish handler runs at once, so clicks are accepted
            // immediately.
            fadeIn.FadeIn(FadeInFinish);
        }

        else
        {
            FadeInFinish();
        }
    }

    private void FadeInFinish()
    {
        animating = false;
    }

    private void StartFadeOut()
    {
        animating = true;

        if (null != fadeOut)
        {
            fadeOut.FadeOut(FadeOutFinish);
        }

        else
        {
            FadeOutFinish();
        }
    }

    private void FadeOutFinish()
    {
        animating = false;

        // Deactivated before Finish, which reactivates the object through Setup when another
        // message is waiting.
        this.gameObject.SetActive(false);

        Finish();
    }
    #endregion

    private void Finish()
    {
        if(null != finishCb)
        {
            // The callback runs before the next message is set up, while displayingMessage is
            // still true, so a message it adds is queued behind any already waiting.
            finishCb();
        }

        if(messageQueue.Count > 0)
        {
            Setup(messageQueue.Dequeue());
        }

        else
        {
            displayingMessage = false;
        }
    }

    #region BUTTONS

    public void OnOkClicked()
    {
        // Ignored while a fade runs, so a second click cannot start another fade-out or replace
        // finishCb.
        if(!animating)
        {
            finishCb = onOk;
            StartFadeOut();
        }
    }

    public void OnCancelClicked()
    {
        if (!animating)
        {
            finishCb = onCancel;
            StartFadeOut();
        }
    }
    #endregion

    ///<summary>
    ///Add a message to the queue.  If no message is currently displayed, this just calls Setup.
    /// </summary>
    public void AddMessage(string title, string body, MessageType messageType = MessageType.Ok, System.Action onOkCb = null, System.Action onCancelCb = null, string okText = "OK", string cancelText = "Cancel")
    {
        MessageSetup setup = new MessageSetup();
        setup.title = title;
        setup.body = body;

        setup.messageType = messageType;
        setup.onOkCb = onOkCb;
        setup.onCancelCb = onCancelCb;

        setup.ok = okText;
        setup.cancel = cancelText;

        // Three calls in a row show the first message and queue the other two; each later one
        // appears after the previous one's button is clicked and its fade-out ends.
        if (!displayingMessage)
        {
            Setup(setup);
        }

        else
        {
            messageQueue.Enqueue(setup);
        }
    }
}
