// A stand-in for the notifications plug-in that MainMenuHelp names: nothing of it is called.
namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationsStandIn { }
}
