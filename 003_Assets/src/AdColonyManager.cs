using System;

/// <summary>
/// Interstitial video ads through AdColony. GUIManager counts runs in RunCountsControl and plays
/// an ad before the run that reaches MinRunCountToShowInterstitial; the game is in its full-screen
/// ad state while the video plays, and the count restarts once it ends.
/// </summary>
public class AdColonyManager
{
	private const string AppVersion = "version:1.0,store:google";
	private const string AppId = "YOUR_ADCOLONY_APP_ID";
	private const string InterstitialZoneId = "YOUR_ADCOLONY_INTERSTITIAL_ZONE_ID";

	private static AdColonyManager _instance;

	public static AdColonyManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new AdColonyManager();
			}
			return _instance;
		}
	}

	public int MinRunCountToShowInterstitial = 3;
	public int RunCountsControl;

	private Action _onVideoFinished;

	public bool HasInterstitialAdAvailable
	{
		get { return AdColony.IsVideoAvailable(InterstitialZoneId); }
	}

	public void Configure()
	{
		AdColony.Configure(AppVersion, AppId, InterstitialZoneId);
	}

	/// <summary>
	/// onVideoFinished runs after the ad, whether it played to its end or not.
	/// </summary>
	public void PlayInterstitialVideo(Action onVideoFinished)
	{
		_onVideoFinished = onVideoFinished;
		GameManager.Instance.OnShowFullScreenAd();

		AdColony.OnVideoFinished = OnVideoFinished;
		if (!AdColony.ShowVideoAd(InterstitialZoneId))
		{
			OnVideoFinished(false);
		}
	}

	private void OnVideoFinished(bool played)
	{
		AdColony.OnVideoFinished = null;
		RunCountsControl = 0;
		GameManager.Instance.OnFullScreenAdResult();

		Action callback = _onVideoFinished;
		_onVideoFinished = null;
		if (callback != null)
		{
			callback();
		}
	}
}
