// Stand-in for the ad network (Core.Ads.AdsManager): no ads are fetched; the host or a test says
// whether one is loaded and how the viewer leaves the video.
using System;
using System.Collections.Generic;
using Core.Utils;
using UnityEngine;

namespace Core.Ads
{
    /// <summary>
    /// Shows rewarded videos for the game's rewarded placements and interstitials. A video plays for
    /// a frame, then the callback hears how the viewer left it.
    /// </summary>
    public class AdsManager : MonoSingleton<AdsManager>
    {
        public enum VideoResult
        {
            Finished,
            Skipped,
            Failed
        }

        public bool rewardedVideoLoaded = true;
        public bool interstitialLoaded = true;
        public VideoResult nextVideoResult = VideoResult.Finished;

        private readonly List<AdPlacement> m_rewardedPlacements = new List<AdPlacement>
        {
            new AdPlacement("REWARD_FOR_DOUBLE_COINS", "double_coins_time", 1),
            new AdPlacement("DOUBLE_COINS", "coins", 2),
            new AdPlacement("REWARD_FOR_FREE_TRIAL", "free_trial", 1),
            new AdPlacement("VIDEO_UPGRADE", "upgrade", 1)
        };
        private Action m_playingVideo;

        protected override void Init()
        {
        }

        public bool CanShowUserRequestedAd(string placement)
        {
            return Application.internetReachability != NetworkReachability.NotReachable
                && rewardedVideoLoaded
                && m_rewardedPlacements.Exists(rewarded => rewarded.getPlacementName() == placement);
        }

        public void ShowUserRequestedAd(Action<VideoResult> callback, string placement)
        {
            VideoResult result = nextVideoResult;
            Debug.Log("Ads: rewarded video " + placement);
            m_playingVideo = () => callback(result);
        }

        public bool TryToShowInterstitial(string placement)
        {
            bool shown = Application.internetReachability != NetworkReachability.NotReachable && interstitialLoaded;
            if (shown)
            {
                Debug.Log("Ads: interstitial " + placement);
            }
            return shown;
        }

        protected override void Update()
        {
            base.Update();
            if (m_playingVideo != null)
            {
                Action ended = m_playingVideo;
                m_playingVideo = null;
                ended();
            }
        }
    }
}
