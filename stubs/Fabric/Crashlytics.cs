// Stand-in for Fabric's Crashlytics crash reporting: exceptions are written to the console.
using System;

namespace Fabric.Crashlytics
{
    public class Crashlytics
    {
        public static void RecordCustomException(string name, string reason, string stackTrace)
        {
            Console.WriteLine("Crashlytics exception: " + name + ": " + reason + " " + stackTrace);
        }
    }
}
