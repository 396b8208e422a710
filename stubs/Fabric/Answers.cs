// Stand-in for Fabric's Answers analytics: events are written to the console.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fabric.Answers
{
    public class Answers
    {
        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes)
        {
            var text = customAttributes == null ? "" : string.Join(", ", customAttributes.Select(pair => pair.Key + "=" + pair.Value));
            Console.WriteLine("Answers event: " + eventName + " {" + text + "}");
        }
    }
}
