/*
 * Wraps a mission's data in a new event object and sends it through GameManager.EventManager when
 * ActiveMissionData completes.
 */
using UnityEngine;

public class MissionCompleteEvent {
    public MissionData missionData;

    public static void Send(MissionData missionData) {
        MissionCompleteEvent ev = new MissionCompleteEvent();
        ev.missionData = missionData;
        GameManager.EventManager.SendEvent(ev);
    }
}
