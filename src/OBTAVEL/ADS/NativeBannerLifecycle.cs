/*
 * Declares a native-banner lifecycle with no members of its own.
 */
using OBTAVEL.ADS.Core;

namespace OBTAVEL.ADS
{
    public class NativeBannerLifecycle : NativeBannerAdLifecycle
    {
    }
}
