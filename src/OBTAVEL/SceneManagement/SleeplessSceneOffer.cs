/*
 * Sleepless scene offer whose ScenesList returns one readonly set, which stays empty unless
 * something else adds to it.
 */
using System.Collections.Generic;

using OBTAVEL.ADS.Core;

using UnityEngine;

namespace OBTAVEL.SceneManagement
{
    [InitializeSceneOffer]
    public class SleeplessSceneOffer : SleeplessSceneBaseOffer
    {
        readonly HashSet<string> slepless_scenes = new HashSet<string>();

        public SleeplessSceneOffer() : base() { }

        public override HashSet<string> ScenesList()
        {
            return slepless_scenes;
        }
    }
}
