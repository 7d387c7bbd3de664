/*
 * Sends ad requests to the first registered provider and records each view in the current user's
 * statistics. Add stores a provider and starts preloading both its interstitial and reward ads.
 * Reward requests go straight to a provider, while banner and interstitial requests first pass
 * through EvaluateAd.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Galnovo.ADSystem
{
    public class AdHandler : Singleton<AdHandler>
    {
        List<IAdProfider> providers = new List<IAdProfider>();

        /// <summary>
        /// This is fixed at true, so EvaluateAd returns true on every call.
        /// </summary>
        public bool AdsEnabled => true;
        public Action OnForcedAdWatched;
        public Action OnRewardVideoWatched;

        private bool EvaluateAd()
        {
            if (!AdsEnabled)
            {
                return false;
            }

            return true;
        }

        internal void Add(IAdProfider adProfider)
        {
            providers.Add(adProfider);
            adProfider.PreloadInterstitial();
            adProfider.PreloadReward();
        }

        public void RequestRewardAdd(Action RewardWhenSuccesfull)
        {
            if (providers.Count > 0)
            {
                // Only the first provider added is ever shown, and the view is logged only when a
                // provider exists.
                providers[0].ShowReward();
                Singleton<GeneralManager>.Instance.User.stats.LogRewardVideosWatched();
            }
        }

        public void RequestBanner()
        {
            if (EvaluateAd())
            {
                Debug.Log("Showed an ad");
            }
        }

        
        public void RequestInterStitial()
        {
            if (EvaluateAd())
            {
                if (providers.Count>0)
                { providers[0].ShowForced(); }
                
                Singleton<GeneralManager>.Instance.User.stats.LogForcedVideosWatched();
            }
        }


    }
}
