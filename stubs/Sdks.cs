// Stand-ins for the ad and analytics SDKs (Chartboost, AdColony, Vungle, Flurry, Upsight), not the
// SDKs: nothing is sent anywhere. What a real SDK would show or send is printed as one line, and
// whoever plays the ad network's part raises the callbacks.
using System;
using System.Collections.Generic;

public class CBLocation {
  public static readonly CBLocation GameOver = new CBLocation("Game Over");
  readonly string name;

  CBLocation(string name) { this.name = name; }

  public override string ToString() { return name; }
}

public static class Chartboost {
  public static Action<CBLocation> didCacheInterstitialEvent;
  public static Action<string> didFinishMoreAppsEvent;
  public static Action didFailToCacheMoreAppsEvent;

  public static void init(string androidAppId, string androidSignature, string iosAppId, string iosSignature, bool autoCache) {
    Console.WriteLine("Chartboost: started with " + androidAppId);
  }

  public static void cacheMoreApps() { }

  public static void showMoreApps() { Console.WriteLine("Chartboost: more games page shown"); }

  /// <summary>Reports the location cached at once.</summary>
  public static void cacheInterstitial(CBLocation location) {
    // The event fires synchronously, inside the call. The real Chartboost reports a cached
    // interstitial later, once the ad has loaded.
    if (didCacheInterstitialEvent != null)
      didCacheInterstitialEvent(location);
  }

  public static void showInterstitial(CBLocation location) { Console.WriteLine("Chartboost: interstitial shown at " + location); }
}

public static class AdColony {
  public static Action<bool> OnVideoFinished;
  static string[] zones = new string[0];

  public static void Configure(string appVersion, string appId, params string[] zoneIds) {
    zones = zoneIds;
    Console.WriteLine("AdColony: started with " + appId + " for " + zoneIds.Length + " zones");
  }

  /// <summary>
  /// True for any zone passed to Configure. The real AdColony answers whether a video is actually
  /// ready in that zone.
  /// </summary>
  public static bool IsVideoAvailable(string zoneId) { return Array.IndexOf(zones, zoneId) >= 0; }

  public static void ShowVideoAd(string zoneId) { Console.WriteLine("AdColony: video shown in " + zoneId); }
}

public static class Vungle {
  public static Action onAdEndedEvent;
  public static bool started;

  public static void init(string androidAppId, string iosAppId) {
    started = true;
    Console.WriteLine("Vungle: started with " + androidAppId);
  }

  /// <summary>
  /// True as soon as init has run. The real Vungle answers whether an ad has been downloaded.
  /// </summary>
  public static bool isAdvertAvailable() { return started; }

  public static void displayAdvert(bool incentivized) { Console.WriteLine("Vungle: ad shown"); }
}

public static class FlurryAndroid {
  public static void onStartSession(string apiKey, bool reportExceptions, bool useHttps) {
    Console.WriteLine("Flurry: session started with " + apiKey);
  }

  public static void logEvent(string eventName, bool isTimed) {
    Console.WriteLine("Flurry: event " + eventName + (isTimed ? " (timed)" : ""));
  }

  public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed) {
    Console.WriteLine("Flurry: event " + eventName + " " + string.Join(", ", parameters) + (isTimed ? " (timed)" : ""));
  }

  public static void endTimedEvent(string eventName, Dictionary<string, string> parameters) {
    Console.WriteLine("Flurry: end of " + eventName + " " + string.Join(", ", parameters));
  }
}

public static class Upsight {
  public static void init(string appToken, string appSecret, string gcmProjectNumber) {
    Console.WriteLine("Upsight: started with " + appToken);
  }

  public static void registerForPushNotifications() { Console.WriteLine("Upsight: push registration"); }

  public static void requestAppOpen() { Console.WriteLine("Upsight: app open"); }
}
