// Stand-in for the ad SDK's banner, native and splash ad objects, which the game's callback
// interfaces (src/ByteDance/Union) name but never create. They show nothing.
namespace ByteDance.Union
{
    /// <summary>A loaded banner ad.</summary>
    public class ABUBannerAd
    {
    }

    /// <summary>A loaded native (feed) ad.</summary>
    public class ABUNativeAd
    {
    }

    /// <summary>A loaded splash ad.</summary>
    public class ABUSplashAd
    {
    }
}
