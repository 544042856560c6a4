/*
 * Creates a top-of-screen AdMob banner, loads it hidden, then shows, hides or destroys it on
 * request; showBanner must run first, because the other three methods use the bannerView it
 * assigns.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleAdmobScrip : MonoBehaviour
{
    public BannerView bannerView;
    private string admobId = "YOUR_ADMOB_BANNER_UNIT_ID";
    private string admobIdiOS= "YOUR_ADMOB_BANNER_UNIT_ID_IOS";
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

     public void showBanner(){
       bannerView = new BannerView(admobId, AdSize.Banner, AdPosition.Top);
       AdRequest request =new AdRequest.Builder().Build();
       bannerView.LoadAd(request);
       // Hidden right after the load request so nothing appears until MostrarBanner is called.
       bannerView.Hide();
     }
     
     public void MostrarBanner(){
         bannerView.Show();
     }
     
     public void OcultarBanner(){
         bannerView.Hide();
     }
     
     public void removeBanner(){
         bannerView.Destroy();
     }
}
