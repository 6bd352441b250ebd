// Stand-in for the maker's framework services: ads and billing (plain stand-ins that show and sell
// nothing but print what they are asked), the fade service that runs scene changes, scene offers,
// start-up hooks found by reflection, and the UI bases the game derives from.
using System;
using System.Collections.Generic;
using System.Reflection;
using OBTAVEL.ADS.Core;
using OBTAVEL.Audio;
using OBTAVEL.IAP;
using OBTAVEL.SceneManagement;
using UnityEngine;
using UnityEngine.EventSystems;

namespace OBTAVEL
{
    public enum AdPosition { BOTTOM_CENTER, TOP_CENTER, BOTTOM_LEFT, BOTTOM_RIGHT, TOP_LEFT, TOP_RIGHT, CENTER, LEFT_CENTER, RIGHT_CENTER }

    public enum AdSize { BANNER }

    public static class AdsInterop
    {
        public static event Action OnHideBannerAd;
        public static event Action<bool> OnShowBannerAd;
        public static event Action<AdPosition, AdSize> OnRefreshBannerAd;

        internal static void Show(AdPosition position)
        {
            OnShowBannerAd?.Invoke(true);
            OnRefreshBannerAd?.Invoke(position, AdSize.BANNER);
        }

        internal static void Hide() { OnHideBannerAd?.Invoke(); }
    }

    /// <summary>Ads stand-in: nothing is shown, a line is printed when the banner shows or hides.</summary>
    public static class ManagerGoogle
    {
#pragma warning disable CS0067 // raised when remove-ads is bought, which this stand-in never sells
        public static event Action<bool> OnAdsEnabled;
#pragma warning restore CS0067
        internal static bool shown;
        static AdPosition position;

        /// <summary>Ads stay on until the remove-ads product is bought.</summary>
        public static bool IsAdmobEnabled()
        {
            return !BillingManagerBase.IsProductPurchased(Products.SKU_ADMOB.ToString());
        }

        /// <summary>A standard banner's size while it shows.</summary>
        public static Vector2 GetBannerSizeInPX() { return shown ? new Vector2(320, 50) : Vector2.zero; }

        public static AdPosition GetAdPos() { return position; }

        internal static void ShowBanner(AdPosition at)
        {
            if (!shown || position != at) Console.WriteLine("Banner shown at " + at);
            shown = true;
            position = at;
            AdsInterop.Show(at);
        }

        internal static void HideBanner()
        {
            if (shown) Console.WriteLine("Banner hidden");
            shown = false;
            AdsInterop.Hide();
        }
    }

    /// <summary>Runs a scene change. The fade is only visual, so the change runs at once; then every
    /// receiver and the scene loader hear the new scene's name.</summary>
    public static class ServiceFade
    {
        internal static readonly List<SmallBannerAdLifecycle> receivers = new List<SmallBannerAdLifecycle>();

        public static void AddReceiver(SmallBannerAdLifecycle receiver) { receivers.Add(receiver); }

        public static void ChangeScene(string scene, Action change)
        {
            change();
            foreach (var r in receivers.ToArray()) r.OnSceneChanged(scene);
            SceneLoaderBase.OnSceneChanged(scene);
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class AwakeStatic : Attribute
    {
        internal static readonly HashSet<Type> done = new HashSet<Type>();

        public static void Done(Type type) { done.Add(type); }
    }

    /// <summary>The framework's start: resets its services, calls every [AwakeStatic] method once and
    /// creates one of every [InitializeSceneOffer] class.</summary>
    static class FrameworkStartup
    {
        [RuntimeInitializeOnLoadMethod]
        static void Boot()
        {
            AudioControllerBase.playing.Clear();
            AudioControllerBase.music = null;
            foreach (StreamGroup g in Enum.GetValues(typeof(StreamGroup))) AudioControllerBase.groups[g] = new AudioGroup();
            Vibration.on = true;
            ManagerGoogle.shown = false;
            ServiceFade.receivers.Clear();
            SceneLoaderBase.offers.Clear();
            SceneLoaderBase.current = Scenes.None;
            AwakeStatic.done.Clear();
            foreach (var t in EngineLoop.LoadedTypes())
            {
                foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.IsDefined(typeof(AwakeStatic)) && !AwakeStatic.done.Contains(t)) m.Invoke(null, null);
                if (t.IsDefined(typeof(InitializeSceneOffer), false)) SceneLoaderBase.AddOffer((SceneOffer)Activator.CreateInstance(t));
            }
        }
    }

    public abstract class PointerClickBase : MonoBehaviour, IPointerClickHandler
    {
        protected virtual void Awake()
        {
        }

        public abstract void Click(PointerEventData eventData = null);

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) { Click(eventData); }
    }

    /// <summary>A click flips the state.</summary>
    public class ToggleButton : PointerClickBase
    {
        bool isOn;

        public override void Click(PointerEventData eventData = null) { SetToggle(!isOn); }

        public void SetToggle(bool value)
        {
            isOn = value;
            OnValueChanged(value);
        }

        protected virtual void OnValueChanged(bool param)
        {
        }
    }

    public class LinkerWarning : MonoBehaviour { }
    public class SettingsPanel : MonoBehaviour { }
    public class QuitMenu : MonoBehaviour { }
    public class CanvasBlocker : MonoBehaviour { }
    public class DialoguePanel : MonoBehaviour { }
}

namespace OBTAVEL.Localization
{
    public class SlidingPanel : MonoBehaviour { }
    public class LangButton : MonoBehaviour { }
    public class LangToggle : MonoBehaviour { }
}

namespace OBTAVEL.ADS.Core
{
    /// <summary>On each scene change, shows the banner where the scene wants it and ads are on, else
    /// hides it.</summary>
    public abstract class SmallBannerAdLifecycle
    {
        protected abstract bool IsVisibleOnScene(string scene_name);
        protected abstract AdPosition GetPositionOnScene(string scene_name);

        internal void OnSceneChanged(string scene)
        {
            if (ManagerGoogle.IsAdmobEnabled() && IsVisibleOnScene(scene)) ManagerGoogle.ShowBanner(GetPositionOnScene(scene));
            else ManagerGoogle.HideBanner();
        }
    }

    public class NativeBannerAdLifecycle
    {
    }
}

namespace OBTAVEL.IAP
{
    public enum Products { Empty, SKU_ADMOB }

    public enum ProductType { CONSUMABLE, NON_CONSUMABLE, SUBSCRIPTION }

    public class ProductProperties
    {
        public string product, sku;
        public ProductType type;

        public static bool operator ==(ProductProperties p, Products product) { return (object)p != null && p.product == product.ToString(); }
        public static bool operator !=(ProductProperties p, Products product) { return !(p == product); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return (product ?? "").GetHashCode(); }
    }

    public static class ProductExtensions
    {
        public static T ToEnum<T>(this string value, T fallback) where T : struct
        {
            return Enum.TryParse(value, out T result) ? result : fallback;
        }
    }

    /// <summary>Billing stand-in: it sells nothing. A purchase is always cancelled.</summary>
    public class BillingManagerBase
    {
        static readonly ProductProperties[] catalogue =
        {
            new ProductProperties { product = Products.SKU_ADMOB.ToString(), sku = "remove_ads", type = ProductType.NON_CONSUMABLE }
        };

#pragma warning disable CS0067 // nothing is ever sold here
        public static event Action<ProductProperties> OnPurchaseSucceded;
#pragma warning restore CS0067
        public static event Action<ProductProperties> OnPurchaseCanceled;

        public static ProductProperties GetPropertyByName(string name)
        {
            return Array.Find(catalogue, p => p.product == name) ?? new ProductProperties { product = name, sku = "" };
        }

        public static ProductProperties GetPropertyBySku(string sku)
        {
            return Array.Find(catalogue, p => p.sku == sku) ?? new ProductProperties { product = "", sku = sku };
        }

        public static void Purchase(string product)
        {
            Console.WriteLine("Purchase " + product + ": cancelled");
            OnPurchaseCanceled?.Invoke(GetPropertyByName(product));
        }

        public static void RestoreProducts() { Console.WriteLine("Restore purchases: nothing bought"); }

        /// <summary>
        /// This is fixed to false whatever product is asked, so IsAdmobEnabled above always reports
        /// ads as on.
        /// </summary>
        public static bool IsProductPurchased(string product) { return false; }
    }
}

namespace OBTAVEL.SceneManagement
{
    public static class Scenes
    {
        public const string None = "None", MainMenu = "MainMenu", RateMeScene = "RateMeScene", PurchaseMeNew = "PurchaseMeNew", HomeADSBox = "HomeADSBox";
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class InitializeSceneOffer : Attribute { }

    public static class SceneLoaderBase
    {
        internal static readonly List<SceneOffer> offers = new List<SceneOffer>();
        internal static string current = Scenes.None;

        public static void AddOffer(SceneOffer offer) { offers.Add(offer); }

        public static T FindOffer<T>() where T : SceneOffer { return (T)offers.Find(o => o is T); }

        internal static void OnSceneChanged(string scene)
        {
            string left = current;
            current = scene;
            foreach (var o in offers.ToArray()) o.OnSceneChanged(left, scene);
        }

        internal static void Open(string scene) { Console.WriteLine("Offer scene opened: " + scene); }
    }

    public abstract class SceneOffer
    {
        public abstract HashSet<string> ScenesList();
        internal abstract void OnSceneChanged(string left, string entered);
    }

    /// <summary>Opens its scene when the scene left is in its list.</summary>
    public abstract class DialogueOffer : SceneOffer
    {
        public abstract string OfferScene();

        internal override void OnSceneChanged(string left, string entered)
        {
            if (ScenesList().Contains(left)) SceneLoaderBase.Open(OfferScene());
        }
    }

    public abstract class RataMeBaseOffer : DialogueOffer { }
    public abstract class PurchaseBaseOffer : DialogueOffer { }

    /// <summary>Also opens when forced (once) or when its interval has passed since it last showed.</summary>
    public abstract class HomeAdsBaseOffer : DialogueOffer
    {
        public bool is_force_show;
        float lastShown;

        protected HomeAdsBaseOffer(bool is_force_show) { this.is_force_show = is_force_show; }

        public abstract float Interval(string current_scene);

        internal override void OnSceneChanged(string left, string entered)
        {
            if (!is_force_show && !ScenesList().Contains(left) && Time.unscaledTime - lastShown < Interval(entered)) return;
            is_force_show = false;
            lastShown = Time.unscaledTime;
            SceneLoaderBase.Open(OfferScene());
        }
    }

    /// <summary>Shows an interstitial, while ads are on, on changes that neither leave nor enter a
    /// scene of its list.</summary>
    public abstract class InterstitialAdsBaseOffer : SceneOffer
    {
        internal override void OnSceneChanged(string left, string entered)
        {
            if (ManagerGoogle.IsAdmobEnabled() && !ScenesList().Contains(left) && !ScenesList().Contains(entered))
                Console.WriteLine("Interstitial ad shown");
        }
    }

    /// <summary>Keeps the screen awake on the scenes of its list.</summary>
    public abstract class SleeplessSceneBaseOffer : SceneOffer
    {
        internal override void OnSceneChanged(string left, string entered)
        {
            if (ScenesList().Contains(entered)) Console.WriteLine("Screen kept awake on " + entered);
        }
    }
}

namespace RateMePlugin
{
    public static class RateMeModule
    {
        /// <summary>Opens the rate offer's scene; what the three flags tune is not known here.</summary>
        public static void ShowDialogue(bool flag1, bool flag2, bool flag3)
        {
            OBTAVEL.SceneManagement.SceneLoaderBase.Open(OBTAVEL.SceneManagement.SceneLoaderBase.FindOffer<OBTAVEL.SceneManagement.RataMeBaseOffer>().OfferScene());
        }
    }
}
