/*
 * Registers a small-banner lifecycle with ServiceFade during static awake. It answers visibility
 * and position from GameManager rather than from the scene name passed in. So the current
 * GameManager state decides both, whatever scene is asked about.
 */
using System.Collections.Generic;

using OBTAVEL.ADS.Core;

using UnityEngine;

namespace OBTAVEL.ADS
{
    public class SmallBannerLifecycle : SmallBannerAdLifecycle
    {
        private readonly HashSet<string> not_allowed_scenes = new HashSet<string>();
        private readonly Dictionary<string, AdPosition> position_override_scenes = new Dictionary<string, AdPosition>();

        [OBTAVEL.AwakeStatic]
        public static void StaticAwake()
        {
            AwakeStatic.Done(typeof(SmallBannerLifecycle));
            // A fresh instance is created here and handed to ServiceFade as a receiver.
            OBTAVEL.ServiceFade.AddReceiver(new SmallBannerLifecycle());
        }

        protected override bool IsVisibleOnScene(string scene_name) {
            return global::GameManager.Instance.IsBannerVisibleForCurrent();
        }

        protected override AdPosition GetPositionOnScene(string scene_name) {
            return global::GameManager.Instance.GetBannerPositionForTarget();
        }
    }
}
