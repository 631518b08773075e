// Stand-in for the Google Mobile Ads plug-in (an ad service): a banner prints what it is asked to
// do; no ad is loaded or shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);

		private readonly int _width;
		private readonly int _height;

		public AdSize(int width, int height)
		{
			_width = width;
			_height = height;
		}

		public override string ToString()
		{
			return _width + "x" + _height;
		}
	}

	public class AdRequest
	{
		private readonly List<string> _keywords = new List<string>();

		public override string ToString()
		{
			return "keywords: " + string.Join(" ", _keywords);
		}

		public class Builder
		{
			private readonly AdRequest _request = new AdRequest();

			public Builder AddKeyword(string keyword)
			{
				_request._keywords.Add(keyword);
				return this;
			}

			public AdRequest Build()
			{
				return _request;
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class BannerView
	{
		private readonly string _adUnitId;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			_adUnitId = adUnitId;
			Debug.Log("[Ads] banner " + adUnitId + " " + adSize + " at " + position);
		}

		/// <summary>
		/// No ad is requested, and this stub never raises AdLoaded or AdFailedToLoad, so handlers
		/// on them never run; the real plug-in raises one of them after LoadAd.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			Debug.Log("[Ads] banner " + _adUnitId + " load (" + request + ")");
		}

		public void Show()
		{
			Debug.Log("[Ads] banner " + _adUnitId + " show");
		}

		public void Hide()
		{
			Debug.Log("[Ads] banner " + _adUnitId + " hide");
		}

		public void Destroy()
		{
			Debug.Log("[Ads] banner " + _adUnitId + " destroy");
		}
	}
}
