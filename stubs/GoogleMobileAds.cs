// Stand-in for the Google Mobile Ads Unity plug-in: no ad network here, so each call prints
// what the banner does.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdSize { Banner }
	public enum AdPosition { Top }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		string adUnitId;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			this.adUnitId = adUnitId;
			Say("created " + size + " at " + position);
		}

		public void LoadAd(AdRequest request) { Say("loaded"); }
		public void Show() { Say("shown"); }
		public void Hide() { Say("hidden"); }
		public void Destroy() { Say("destroyed"); }

		void Say(string what) { Console.WriteLine("Banner " + adUnitId + ": " + what); }
	}
}
