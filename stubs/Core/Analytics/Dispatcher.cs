// Stand-in for the analytics service (Core.Analytics.Dispatcher): each event is one log line.
using System;
using UnityEngine;

namespace Core.Analytics
{
    /// <summary>
    /// Sends analytics events with their parameters.
    /// </summary>
    public static class Dispatcher
    {
        /// <summary>
        /// One parameter of an event.
        /// </summary>
        public class Param
        {
            public string name;
            public object value;

            public Param(string name, object value)
            {
                this.name = name;
                this.value = value;
            }
        }

        public static void SendEvent(string eventName, string paramName, object value)
        {
            SendEvent(eventName, new Param[] { new Param(paramName, value) });
        }

        public static void SendEvent(string eventName, Param[] parameters)
        {
            Debug.Log("Analytics: " + eventName + " " + string.Join(", ", Array.ConvertAll(parameters, p => p.name + "=" + p.value)));
        }
    }
}
