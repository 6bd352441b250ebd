using System.Collections.Generic;

using OBTAVEL.ADS.Core;

namespace OBTAVEL.SceneManagement
{
    [InitializeSceneOffer]
    public class InterstitialAdsOffer : InterstitialAdsBaseOffer
    {
        /// <summary>
        /// Interstitials are blocked around these scenes so they never stack on menus or other
        /// prompts.
        /// </summary>
        private readonly HashSet<string> not_allowed_interstitial;

        public InterstitialAdsOffer()
        {
            HashSet<string> temp = new HashSet<string>();
            temp.Add(Scenes.None);
            temp.Add(Scenes.MainMenu);
            temp.Add(Scenes.RateMeScene);
            temp.Add(Scenes.PurchaseMeNew);
            temp.Add(Scenes.HomeADSBox);
            this.not_allowed_interstitial = temp;
        }

        public override HashSet<string> ScenesList() { return this.not_allowed_interstitial; }
    }
}
