/*
 * Holds static read-only settings for the game's store, ad, analytics, push and social plugins:
 * per-platform product ID tables keyed by ShopItems, and the app IDs, keys and secrets each SDK is
 * initialised with. Values are set once, when the class is first used. AdsController reads the
 * Flurry, Chartboost, Vungle, AdColony and Upsight entries from here.
 */
using System.Collections.Generic;

public class PluginsConfiguration
{
    public static readonly string googleIAPKey = "YOUR_GOOGLE_IAP_KEY";

    /// <summary>
    /// Values run from 0 for CoinPack_1 to 11 for DoubleCoins, because each member after the first
    /// takes the next integer; reordering the members changes those numbers.
    /// </summary>
    public enum ShopItems
    {
        CoinPack_1 = 0,
        CoinPack_2,
        CoinPack_3,
        CoinPack_4,
        CoinPack_5,
        DiamondsPack_1,
        DiamondsPack_2,
        DiamondsPack_3,
        DiamondsPack_4,
        DiamondsPack_5,
        NoAdvertisment,
        DoubleCoins
    }

    /// <summary>
    /// readonly only stops the field from being reassigned; the dictionary itself can still change
    /// at run time. This iOS table differs from the Android one only in the CoinPack_1 ID.
    /// </summary>
    public static readonly Dictionary<ShopItems, string> shopProductsIOS = new Dictionary<ShopItems, string>()
    {
        {ShopItems.CoinPack_1,      "coin_pack_1_new"},
        {ShopItems.CoinPack_2,      "coin_pack_2"},
        {ShopItems.CoinPack_3,      "coin_pack_3"},
        {ShopItems.CoinPack_4,      "coin_pack_4"},
        {ShopItems.CoinPack_5,      "coin_pack_5"},
        {ShopItems.DiamondsPack_1,  "revivals_10"},
        {ShopItems.DiamondsPack_2,  "revivals_25"},
        {ShopItems.DiamondsPack_3,  "revivals_50"},
        {ShopItems.DiamondsPack_4,  "revivals_100"},
        {ShopItems.NoAdvertisment,  "unlock_level"},
        {ShopItems.DoubleCoins,     "unlock_level"}
    };

    /// <summary>
    /// No table has a DiamondsPack_5 entry, so indexing any of them with it throws
    /// KeyNotFoundException. NoAdvertisment and DoubleCoins share one product ID, so mapping a
    /// purchased ID back to a ShopItems value cannot tell them apart.
    /// </summary>
    public static readonly Dictionary<ShopItems, string> shopProductsAndroid = new Dictionary<ShopItems, string>()
    {
        {ShopItems.CoinPack_1,      "coin_pack_1"},
        {ShopItems.CoinPack_2,      "coin_pack_2"},
        {ShopItems.CoinPack_3,      "coin_pack_3"},
        {ShopItems.CoinPack_4,      "coin_pack_4"},
        {ShopItems.CoinPack_5,      "coin_pack_5"},
        {ShopItems.DiamondsPack_1,  "revivals_10"},
        {ShopItems.DiamondsPack_2,  "revivals_25"},
        {ShopItems.DiamondsPack_3,  "revivals_50"},
        {ShopItems.DiamondsPack_4,  "revivals_100"},
        {ShopItems.NoAdvertisment,  "unlock_level"},
        {ShopItems.DoubleCoins,     "unlock_level"}
    };

    /// <summary>
    /// Every entry except the last two carries the same prefix in front of the Android ID.
    /// </summary>
    public static readonly Dictionary<ShopItems, string> shopProductsWP8 = new Dictionary<ShopItems, string>()
    {
        {ShopItems.CoinPack_1,      "MarinesVSZombies.coin_pack_1"},
        {ShopItems.CoinPack_2,      "MarinesVSZombies.coin_pack_2"},
        {ShopItems.CoinPack_3,      "MarinesVSZombies.coin_pack_3"},
        {ShopItems.CoinPack_4,      "MarinesVSZombies.coin_pack_4"},
        {ShopItems.CoinPack_5,      "MarinesVSZombies.coin_pack_5"},
        {ShopItems.DiamondsPack_1,  "MarinesVSZombies.revivals_10"},
        {ShopItems.DiamondsPack_2,  "MarinesVSZombies.revivals_25"},
        {ShopItems.DiamondsPack_3,  "MarinesVSZombies.revivals_50"},
        {ShopItems.DiamondsPack_4,  "MarinesVSZombies.revivals_100"},
        {ShopItems.NoAdvertisment,  "unlock_level"},
        {ShopItems.DoubleCoins,     "unlock_level"}
    };

    public static readonly string flurryIOSKey = "YOUR_FLURRY_IOS_KEY";
    /// <summary>
    /// FlurryInit starts the session with the Android key only.
    /// </summary>
    public static readonly string flurryAndroidKey = "YOUR_FLURRY_ANDROID_KEY";

    /// <summary>
    /// ChartboostInit passes both the Android and the iOS ID and signature pairs to
    /// Chartboost.init.
    /// </summary>
    public static readonly string chartboostIOSId = "YOUR_CHARTBOOST_IOS_ID";
    public static readonly string chartboostIOSSiganture = "YOUR_CHARTBOOST_IOS_SIGNATURE";
    public static readonly string chartboostAndroidId = "YOUR_CHARTBOOST_ANDROID_ID";
    public static readonly string chartboostAndroidSignature = "YOUR_CHARTBOOST_ANDROID_SIGNATURE";

    public static readonly string tapJoyIOSId = "YOUR_TAPJOY_IOS_ID";
    public static readonly string tapJoyIOSSecret = "YOUR_TAPJOY_IOS_SECRET";
    public static readonly string tapJoyAndroidId = "YOUR_TAPJOY_ANDROID_ID";
    public static readonly string tapJoyAndroidSecret = "YOUR_TAPJOY_ANDROID_SECRET";

    /// <summary>
    /// VungleInit passes both of these IDs to Vungle.init.
    /// </summary>
    public static readonly string vungleIOSId = "YOUR_VUNGLE_IOS_ID";
    public static readonly string vungleAndroidId = "YOUR_VUNGLE_ANDROID_ID";

    public static readonly string nextpeerIOSKey = "YOUR_NEXTPEER_IOS_KEY";
    public static readonly string nextpeerAndroidKey = "YOUR_NEXTPEER_ANDROID_KEY";

    public static readonly string adMobPublisherId = "YOUR_ADMOB_PUBLISHER_ID";
    public static readonly string adMobAndroidUnitId = "YOUR_ADMOB_ANDROID_UNIT_ID";
    public static readonly string adMobIOSUnitId = "YOUR_ADMOB_IOS_UNIT_ID";

    /// <summary>
    /// AdColonyInit passes this version string together with the Android app ID.
    /// </summary>
    public static readonly string AdColonyAppVersion = "1.0";
    public static readonly string AdColonyAndroidAppId = "YOUR_ADCOLONY_ANDROID_APP_ID";
    /// <summary>
    /// AdColonyInit configures these two zones, and PlayGameOverVideo and PlayButtonVideo play
    /// them, so changing an ID here changes both the configuration and the playback.
    /// </summary>
    public static readonly string AdColonyAndroidZoneIdGameOver = "YOUR_ADCOLONY_ANDROID_ZONE_GAMEOVER";
    public static readonly string AdColonyAndroidZoneIdButton = "YOUR_ADCOLONY_ANDROID_ZONE_BUTTON";

    public static readonly string AdColonyIOSAppId = "YOUR_ADCOLONY_IOS_APP_ID";
    public static readonly string AdColonyIOSZoneIdGameOver = "YOUR_ADCOLONY_IOS_ZONE_GAMEOVER";
    public static readonly string AdColonyIOSZoneIdButton = "YOUR_ADCOLONY_IOS_ZONE_BUTTON";


    //UPSIGHT
    public static readonly string UpsightAndroidAppToken = "YOUR_UPSIGHT_ANDROID_APP_TOKEN";
    /// <summary>
    /// UpsightInit passes the Android token, secret and GCM project number to Upsight.init in that
    /// order.
    /// </summary>
    public static readonly string UpsightAndroidAppSecret = "YOUR_UPSIGHT_ANDROID_APP_SECRET";
    public static readonly string UpsightAndroidGCMProjectNumber = "YOUR_GCM_PROJECT_NUMBER";

    public static readonly string UpsightIOSAppToken = "YOUR_UPSIGHT_IOS_APP_TOKEN";
    public static readonly string UpsightIOSAppSecret = "YOUR_UPSIGHT_IOS_APP_SECRET";

    //EVERYPLAY
    public static readonly string everyplayRedirectURI = "https://m.everyplay.com/auth";
    public static readonly string everyplayClientId = "YOUR_EVERYPLAY_CLIENT_ID";
    public static readonly string everyplaySecret = "YOUR_EVERYPLAY_SECRET";
    
    //MICROSOFT ADS
    public static readonly string WP8_MicrosoftAdsAdUnitId = "YOUR_MICROSOFT_ADS_AD_UNIT_ID";
    public static readonly string WP8_MicrosoftAdsApplicationId = "YOUR_MICROSOFT_ADS_APPLICATION_ID";
}
