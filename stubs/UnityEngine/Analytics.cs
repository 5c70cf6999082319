// Plain stand-in for Unity Analytics: nothing is sent anywhere; each event is printed with its data.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName)
        {
            Debug.Log("Analytics: " + customEventName);
        }

        /// <summary>Prints e.g. "Analytics: Weapon Store {Buy Weapon: 3, SMG: 1}".</summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (eventData == null)
            {
                CustomEvent(customEventName);
                return;
            }
            string data = string.Join(", ", eventData.Select(pair => pair.Key + ": " + pair.Value).ToArray());
            Debug.Log("Analytics: " + customEventName + " {" + data + "}");
        }
    }
}
