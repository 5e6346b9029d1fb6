/*
 * Keeps one persistent object that initializes Unity Ads and shows either a plain or a rewarded
 * video placement. Before showing an ad it pauses the UIGamePlay object. The ad's result callback
 * then unpauses it, and only a finished rewarded video grants a reward.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class AdControler : MonoBehaviour {

	public static bool Comercial = false;

	public static AdControler instance;
	private string store_id = "YOUR_UNITY_ADS_GAME_ID";
	/// <summary>
	/// The first instance registers itself, initializes ads and survives scene loads. Any later
	/// copy, such as one in a reloaded scene, destroys its own game object, so only one controller
	/// remains.
	/// </summary>
	void Awake()
	{
		if(instance != null)
		{
			Destroy(this.gameObject);
		}
		else
		{
			instance = this;
			Advertisement.Initialize(store_id, false);
			DontDestroyOnLoad(this.gameObject);
		}
	}
	/// <summary>
	/// Initialization is retried every frame for as long as a network is reachable and ads are not
	/// yet initialized.
	/// </summary>
	void Update()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			if(!Advertisement.isInitialized)
			{
				Advertisement.Initialize(store_id, false);
			}
		}
	}

	string video_ad = "video";
	/// <summary>
	/// When the placement is not ready, nothing happens and the game is not paused.
	/// </summary>
	public void VideoAD()
	{
		if(Advertisement.IsReady(video_ad))
		{
			var options = new ShowOptions { resultCallback = AdResult };
			if(options != null)
			{
				FindObjectOfType<UIGamePlay>().Pause(true);
				Advertisement.Show(video_ad, options);
			}
		}
	}
	string rewarded_video_ad = "rewardedVideo";
	public void RewordVideoAD()
	{
		if(Advertisement.IsReady(rewarded_video_ad))
		{
			var options = new ShowOptions { resultCallback = AdFinished };
			if(options != null)
			{
				FindObjectOfType<UIGamePlay>().Pause(true);
				Advertisement.Show(rewarded_video_ad, options);
			}
		}
	}

	/// <summary>
	/// Every result unpauses the game, and only Finished also calls AddReward.
	/// </summary>
	void AdFinished(ShowResult result)
	{
		if(result == ShowResult.Finished)
		{
			FindObjectOfType<UIGamePlay>().Pause(false);
			FindObjectOfType<UIGamePlay>().AddReward();
			print("Recompença ADS");
		}
		else if(result == ShowResult.Skipped)
		{
			FindObjectOfType<UIGamePlay>().Pause(false);
		}
		else if(result == ShowResult.Failed)
		{
			FindObjectOfType<UIGamePlay>().Pause(false);
		}
	}
	void AdResult(ShowResult result)
	{
		if(result == ShowResult.Skipped)
		{
			print("Skippe ADS");
			FindObjectOfType<UIGamePlay>().Pause(false);
		}
		else if(result == ShowResult.Finished)
		{
			print("Completed ADS");
			FindObjectOfType<UIGamePlay>().Pause(false);
		}
		else if(result == ShowResult.Failed)
		{
			print("Error ADS");
			FindObjectOfType<UIGamePlay>().Pause(false);
		}
	}
}
