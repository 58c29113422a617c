using UnityEngine;

/// <summary>
/// Saves the settings screen's choices under the keys the game reads back: "audioVolume" (float),
/// "fastAnimations" (int, nonzero for fast) and "onLineHandle" (string).
/// </summary>
public static class UserPrefs
{
    public static void SaveUserPrefs(float volume, int fastAnim01, string onlineHandle)
    {
        PlayerPrefs.SetFloat("audioVolume", volume);
        PlayerPrefs.SetInt("fastAnimations", fastAnim01);
        PlayerPrefs.SetString("onLineHandle", onlineHandle);
        // Writes the prefs to disk now instead of waiting for the app to quit.
        PlayerPrefs.Save();
    }
}
