/*
 * Scene offer that targets the HomeADSBox scene, with an empty scene set and an interval of
 * float.MaxValue for every scene. ForceShowNextScene adds a new forced offer through
 * SceneLoaderBase if none is registered. Otherwise it only sets is_force_show on the existing
 * offer.
 */
using System.Collections.Generic;

using OBTAVEL.ADS;
using OBTAVEL.SceneManagement;

namespace OBTAVEL.PopularNotify
{
    [InitializeSceneOffer]
    public class HomeAdsOffer : HomeAdsBaseOffer
    {
        readonly HashSet<string> home_ads_after_end = new HashSet<string>();

        public HomeAdsOffer() : base(false) { }

        public HomeAdsOffer(bool is_force_show) : base(is_force_show) { }

        public override HashSet<string> ScenesList() { return home_ads_after_end; }
        public override string OfferScene() { return Scenes.HomeADSBox.ToString(); }
        public override float Interval(string current_scene) { return float.MaxValue; }

        public static void ForceShowNextScene()
        {
            var offer = SceneLoaderBase.FindOffer<HomeAdsOffer>();
            // Reusing the registered offer keeps repeated calls from adding more than one
            // HomeAdsOffer through this path.
            if (offer == null)
            {
                SceneLoaderBase.AddOffer(new HomeAdsOffer(true));
            }
            else
            {
                offer.is_force_show = true;
            }
        }

    }
}
