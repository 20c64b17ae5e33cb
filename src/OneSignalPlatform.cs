/*
 * A platform back end for OneSignal calls: log levels, push registration, storing and deleting
 * tags, app pause, id lookup, and raising received-notification events from a JSON string.
 */
using System.Collections.Generic;

// ReSharper disable InconsistentNaming

public interface OneSignalPlatform
{
    void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel);

    void RegisterForPushNotifications();

    void SendTag(string tagName, string tagValue);
    void SendTags(IDictionary<string, string> tags);
    void GetTags();
    void DeleteTag(string key);
    void DeleteTags(IList<string> keys);

    void OnApplicationPause(bool paused);

    void IdsAvailable();

    void FireNotificationReceivedEvent(string jsonString, OneSignal.NotificationReceived notificationReceived);
}
