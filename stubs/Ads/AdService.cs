// Stands in for the ad network's plugin: nothing is shown, each request is only counted.
/// <summary>
/// The ad service that the menu asks for a display ad.
/// </summary>
public static class AdService
{
    public static int displayAdRequests;

    public static void RequestDisplayAd()
    {
        displayAdRequests++;
    }
}
