/// <summary>
/// An ad network that AdHandler asks to preload and show ads.
/// </summary>
public interface IAdProfider
{
    void PreloadReward();
    void PreloadInterstitial();
    void ShowReward();
    void ShowForced();
}
