/*
 * Carries a popup title and text; Send builds one and dispatches it through GameManager's event
 * manager.
 */
using ObleDor.Core.Data;

public class FeedbackDisplayEvent
{
    public string title;
    public string text;

    public static void Send(string title, string text)
    {
        FeedbackDisplayEvent ev = new FeedbackDisplayEvent();
        ev.title = title;
        ev.text = text;
        GameManager.EventManager.SendEvent(ev);
    }
}
