using UnityEngine;

/// <summary>
/// Screen views for analytics, written to the log.
/// </summary>
public static class AnalyticsU
{
    public static void changeScreen(string screen)
    {
        Debug.Log("Analytics: changeScreen " + screen);
    }
}
