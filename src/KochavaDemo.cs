/*
 * Builds a purchase event named Gold Token at price 0.99 and sends it through the tracker.
 */
using UnityEngine;

public class KochavaDemo : MonoBehaviour {

    public void SendEvent() {
        var purchase = new Kochava.Event(Kochava.EventType.Purchase) {
            name = "Gold Token",
            price = 0.99
        };
        Kochava.Tracker.SendEvent(purchase);
    }
}
