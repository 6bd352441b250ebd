/*
 * Scene offer that targets the RateMeScene scene. Its ScenesList returns the same empty readonly
 * set on every call.
 */
using System.Collections.Generic;

using OBTAVEL;
using OBTAVEL.SceneManagement;

using UnityEngine;

namespace RateMePlugin
{
    [InitializeSceneOffer]
    public class RateMeOffer : RataMeBaseOffer
    {
        readonly HashSet<string> rate_me_after_end = new HashSet<string>();

        public RateMeOffer() : base() { }

        public override HashSet<string> ScenesList() { return rate_me_after_end; }
        public override string OfferScene() { return Scenes.RateMeScene.ToString(); }

    }
}
