/*
 * Calls native iOS ad and rating functions, and does nothing on other platforms; the counted
 * overload keeps a per-name counter in PlayerPrefs.
 */
using UnityEngine;

using System.Runtime.InteropServices;

public static class IOSHelper {

	[DllImport ("__Internal")]
	private static extern float IOSShowCBAds();

	[DllImport ("__Internal")]
	private static extern float IOSShowRateAlert();

	[DllImport("__Internal")]
	private static extern float IOSOpenRate();


	public static void OpenRate(){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			IOSOpenRate();
		}
	}

	public static void ShowCBAds(){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			IOSShowCBAds();
		}
	}

	public static void ShowRateAlert(){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			IOSShowRateAlert();
		}
	}

    /// <summary>
    /// The counter starts at number, so with number 2 the first call stores 3 and shows nothing,
    /// and the second stores 4 and shows an ad.
    /// </summary>
    public static void ShowCBAds(string name, int number)
    {
        var v = PlayerPrefs.GetInt(name, number);
        v++;
        PlayerPrefs.SetInt(name, v);

        if ((v % number) == 0)
        {
            ShowCBAds();
        }
    }
}
