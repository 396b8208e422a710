// Stand-in for the native Android bridge (PluginUtils): Umeng analytics events, written to the console.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PluginUtils
{
    public static class Umeng
    {
        public static void Event(string eventId)
        {
            Console.WriteLine("Umeng event: " + eventId);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            var text = attributes == null ? "" : string.Join(", ", attributes.Select(pair => pair.Key + "=" + pair.Value));
            Console.WriteLine("Umeng event: " + eventId + " {" + text + "}");
        }
    }
}
