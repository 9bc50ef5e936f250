using System.Collections.Generic;
using ByteDance.Union;
using UnityEngine;

/// <summary>
/// Rewarded video ads (a scene object). Ready preloads a video; PlayAds plays one and hands the
/// result to the caller's callback on the frame loop, since the ad SDK reports on its own threads.
/// </summary>
public class AdsManager : MonoBehaviour, ABURewardVideoAdCallback
{
    public static AdsManager Instance;

    private const string rewardUnitId = "YOUR_REWARD_VIDEO_UNIT_ID";

    /// <summary>
    /// A loaded video not yet shown.
    /// </summary>
    private ABURewardVideoAd rewardAd;
    private ABURewardVideoAd loadingAd;
    private bool isLoading;
    // PlayAds came before a video was loaded
    private bool waitPlay;

    // 以下由 SDK 线程和主线程共用，用 finishLock 保护
    private readonly object finishLock = new object();
    private bool isPlaying;
    private PalyAdsInfo curInfo;
    private readonly List<PalyAdsInfo> finishList = new List<PalyAdsInfo>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Preloads a rewarded video unless one is loaded or loading.
    /// </summary>
    public void Ready()
    {
        if (rewardAd != null || isLoading)
        {
            return;
        }
        isLoading = true;
        ABURewardVideoAd.Load(rewardUnitId, OnRewardVideoAdLoad, OnRewardVideoAdCached, OnError);
    }

    /// <summary>
    /// Plays a rewarded video. info is copied; its callback gets AdsState_playOk once the video
    /// was watched to the end, otherwise loadError or playError.
    /// </summary>
    public void PlayAds(PalyAdsInfo info)
    {
        lock (finishLock)
        {
            if (isPlaying)
            {
                // 已有广告在播放
                info.asdState = AdsState.AdsState_playError;
                finishList.Add(info);
                return;
            }
            isPlaying = true;
            curInfo = info;
        }

        if (rewardAd != null)
        {
            ShowAd();
        }
        else
        {
            waitPlay = true;
            Ready();
        }
    }

    private void ShowAd()
    {
        ABURewardVideoAd ad = rewardAd;
        rewardAd = null;
        ad.Show(OnVideoComplete, OnVideoError);
    }

    private void OnVideoComplete()
    {
        EndPlay(AdsState.AdsState_playOk);
    }

    private void OnVideoError(int code, string message)
    {
        Debug.LogError(string.Format("reward video play error {0}: {1}", code, message));
        EndPlay(AdsState.AdsState_playError);
    }

    private void EndPlay(AdsState state)
    {
        lock (finishLock)
        {
            PalyAdsInfo info = curInfo;
            info.asdState = state;
            info.isPlayOk = state == AdsState.AdsState_playOk;
            finishList.Add(info);
            isPlaying = false;
        }
    }

    #region ABURewardVideoAdCallback

    public void OnError(int code, string message)
    {
        Debug.LogError(string.Format("reward video load error {0}: {1}", code, message));
        isLoading = false;
        loadingAd = null;
        if (waitPlay)
        {
            waitPlay = false;
            EndPlay(AdsState.AdsState_loadError);
        }
    }

    public void OnRewardVideoAdLoad(object ad)
    {
        loadingAd = (ABURewardVideoAd)ad;
    }

    public void OnRewardVideoAdCached()
    {
        isLoading = false;
        rewardAd = loadingAd;
        loadingAd = null;
        if (waitPlay)
        {
            waitPlay = false;
            ShowAd();
        }
    }

    #endregion

    void Update()
    {
        PalyAdsInfo[] list;
        lock (finishLock)
        {
            if (finishList.Count == 0)
            {
                return;
            }
            list = finishList.ToArray();
            finishList.Clear();
        }

        for (int i = 0; i < list.Length; i++)
        {
            PalyAdsInfo info = list[i];
            if (info.asdState == AdsState.AdsState_playOk)
            {
                Game.GameDataManager.ChengJiuM.AddPlayAdsCount();
            }
            info.palyAdsCallBack(info);
        }
    }
}
