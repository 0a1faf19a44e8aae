/*
 * Wraps an effect and its start or end flag in an event and dispatches it through the game's event
 * manager.
 */
using UnityEngine;

public class EffectEvent {
    public GamePlayEffect effect;
    public bool started = true;

    public static void Send(GamePlayEffect effect, bool started) {
        EffectEvent ev = new EffectEvent();
        ev.effect = effect;
        ev.started = started;
        GameManager.EventManager.SendEvent(ev);
    }
}
