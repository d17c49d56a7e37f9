using UnityEngine;

public static class AGameUtils
{
    /// <summary>
    /// Opens this game's page in the store.
    /// </summary>
    public static void rateUsLink()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
