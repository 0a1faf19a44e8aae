/*
 * Wraps a completed PurchaseData in an event and broadcasts it through the shared event manager;
 * StoreMenu listens for it while open.
 */
using UnityEngine;

public class PurchaseEvent {

    public PurchaseData purchaseData;

    public static void Send(PurchaseData purchaseData){
        PurchaseEvent purchaseEvent = new PurchaseEvent();
        purchaseEvent.purchaseData = purchaseData;

        GameManager.EventManager.SendEvent(purchaseEvent);
    }
}
