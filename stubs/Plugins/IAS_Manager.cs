// Stand-in for the ads plug-in's banner manager: banners are always ready, and each reset of
// them is logged.
using UnityEngine;

public class IAS_Manager
{
    public static readonly IAS_Manager Instance = new IAS_Manager();

    public bool Main_IASReady = true;
    public bool Backscreen_IASReady = true;

    private IAS_Manager()
    {

    }

    public void ResetMainBanners(int index)
    {
        Debug.Log("ad: main banners shown");
    }

    public void ResetBackscreenBanners()
    {
        Debug.Log("ad: backscreen banners shown");
    }
}
