/*
 * Scene offer that targets the PurchaseMeNew scene. Its ScenesList returns the same empty readonly
 * set on every call.
 */
using System.Collections.Generic;

using OBTAVEL.SceneManagement;

using UnityEngine;

namespace OBTAVEL.PurchaseDialogue
{
    [InitializeSceneOffer]
    public class PurchaseOffer : PurchaseBaseOffer
    {
        readonly HashSet<string> purchase_dialogue_after = new HashSet<string>();

        public PurchaseOffer() : base() { }

        public override HashSet<string> ScenesList() { return purchase_dialogue_after; }
        public override string OfferScene() { return Scenes.PurchaseMeNew.ToString(); }
    }
}
