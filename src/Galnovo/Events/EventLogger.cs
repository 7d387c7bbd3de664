/*
 * Forwards each named event to every logger registered through Add, calling them in registration
 * order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Galnovo.Events
{
    public class EventLogger : Singleton<EventLogger>
    {
        List<IEventLogger> providers = new List<IEventLogger>();
        internal void Add(IEventLogger logger)
        {
            providers.Add(logger);
        }
        public void Log(string EventName)
        {
            if (providers!=null)
            {
                // With no loggers registered, the ForEach does nothing.
                providers.ForEach(item => item.LogEvent(EventName));
            }
        }
    }

}
