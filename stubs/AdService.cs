// Stand-ins for the ad service that the scene carried: no network, no ads. TestConnect is false
// unless the scene sets it; hiding the banner is only logged.
using UnityEngine;

public class TestConnect : MonoBehaviour {
	public bool Connected;
}

public static class MyAdsManager {
	public static void HideBanner() { Debug.Log("banner hidden"); }
}

public class FullScreen : MonoBehaviour {
	public bool EnableBanner = true;
}
