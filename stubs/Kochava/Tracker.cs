// Stand-in for the Kochava analytics service: an event is logged with its type, name and price.
using UnityEngine;

namespace Kochava
{
    public enum EventType
    {
        Purchase
    }

    public class Event
    {
        public EventType type;
        public string name;
        public double price;

        public Event(EventType type)
        {
            this.type = type;
        }
    }

    public static class Tracker
    {
        public static void SendEvent(Event kochavaEvent)
        {
            Debug.Log("Kochava: " + kochavaEvent.type + " \"" + kochavaEvent.name + "\" price " + kochavaEvent.price.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
