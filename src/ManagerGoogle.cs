/*
 * Wraps AdmobManager for banners and interstitials and skips showing them when its
 * isAdvertsDisabled flag is set; the Facebook methods do nothing.
 */
using UnityEngine;


public class ManagerGoogle : MonoBehaviour
{

    public static ManagerGoogle Instance;

    private float last_banner_time;
    private float banner_time = 90f;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        AdmobManager.Instance.Init(true, true);
    }



    public void InitFacebook()
    {
    }

   
    private void FacebookPost()
    {
     
    }

    public void FacebookButton()
    {
    
    }

    public void LoadInterstitialAd()
    {
        AdmobManager.Instance.LoadBanner(false);
    }

    public void ShowFullscreenBanner()
    {
        if (!IsAdmobDisabled())
        {
            float now = Time.time;

            // Limits interstitials to one per 90 seconds. Because last_banner_time starts at 0,
            // none shows in the first 90 seconds of play.
            if (now - last_banner_time >= banner_time)
            {
                last_banner_time = now;
                AdmobManager.Instance.ShowInterstitial();
            }
        }
    }

    public void HideSmallBanner()
    {
        AdmobManager.Instance.HideBanner();
    }

    public void ShowSmallBanner()
    {
        if (!IsAdmobDisabled())
        {
            AdmobManager.Instance.ShowBanner();
        }
    }

    public void DisableAdmob()
    {
        AdmobManager.Instance.DisableAllAds();
    }

    public bool IsAdmobDisabled()
    {
        return AdmobManager.Instance.isAdvertsDisabled;
    }
}
