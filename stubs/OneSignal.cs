// Stand-in for the OneSignal push SDK, which is outside code: only the nested types that
// OneSignalPlatform.cs names.
public class OneSignal
{
    public enum LOG_LEVEL { NONE, FATAL, ERROR, WARN, INFO, DEBUG, VERBOSE }

    public delegate void NotificationReceived(string message, System.Collections.Generic.Dictionary<string, object> additionalData, bool isActive);
}
