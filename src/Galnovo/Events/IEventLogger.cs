/*
 * Contract for recording a single named event, such as an analytics event.
 */
namespace Galnovo.Events
{
    public interface IEventLogger
    {
        void LogEvent(string eventName);
    }
}
