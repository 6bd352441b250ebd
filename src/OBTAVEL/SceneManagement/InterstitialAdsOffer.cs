/*
 * Interstitial ads offer whose ScenesList is a fixed set built once in the constructor. The set
 * holds None, MainMenu, RateMeScene, PurchaseMeNew and HomeADSBox. It returns that same instance
 * on every call.
 */
using System.Collections.Generic;

using OBTAVEL.ADS.Core;

namespace OBTAVEL.SceneManagement
{
    [InitializeSceneOffer]
    public class InterstitialAdsOffer : InterstitialAdsBaseOffer
    {
        private readonly HashSet<string> not_allowed_interstitial;

        public InterstitialAdsOffer()
        {
            this.not_allowed_interstitial = new HashSet<string>();
            this.not_allowed_interstitial.Add(Scenes.None);
            this.not_allowed_interstitial.Add(Scenes.MainMenu);
            this.not_allowed_interstitial.Add(Scenes.RateMeScene);
            this.not_allowed_interstitial.Add(Scenes.PurchaseMeNew);
            this.not_allowed_interstitial.Add(Scenes.HomeADSBox);
        }

        public override HashSet<string> ScenesList() { return this.not_allowed_interstitial; }
    }
}
