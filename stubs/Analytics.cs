// Stand-in for the analytics SDK: no event is sent, each one is printed.
using System;

public static class Analytics
{
    public static void LogEvent(string category, string action, string label) =>
        Console.WriteLine("Analytics: " + category + " / " + action + " / " + label);
}
