using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts share statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new start of the app: an unloaded scene, empty PlayerPrefs, 0 coins, the
/// SDK callbacks cleared and AdsController's statics at their start values.
/// </summary>
public abstract class Scene {

  protected Scene() {
    Restart();
    PlayerPrefs.DeleteAll();
    UserData.coins = 0;
  }

  protected static void Restart() {
    Engine.Unload();
    Chartboost.didCacheInterstitialEvent = null;
    Chartboost.didFinishMoreAppsEvent = null;
    Chartboost.didFailToCacheMoreAppsEvent = null;
    AdColony.OnVideoFinished = null;
    Vungle.onAdEndedEvent = null;
    Vungle.started = false;
    foreach (FieldInfo field in typeof(AdsController).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
      field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
  }

  /// <summary>The menu object as the game has it, with AdsController last.</summary>
  protected static AdsController Menu() {
    GameObject menu = new GameObject("Menu");
    menu.AddComponent<AudioSource>();
    menu.AddComponent<MenuManager>();
    menu.AddComponent<GameManager>();
    menu.AddComponent<NGuiHud>();
    menu.AddComponent<Audio>();
    return menu.AddComponent<AdsController>();
  }

  protected static bool MusicMuted { get { return MenuManager.Instance.GetComponent<AudioSource>().mute; } }

  protected static GameObject Make(string name, GameObject parent, Vector3 localPosition) {
    GameObject o = new GameObject(name);
    o.transform.parent = parent == null ? null : parent.transform;
    o.transform.localPosition = localPosition;
    return o;
  }

  /// <summary>The "Player", with its rigidbody moving at velocity.</summary>
  protected static Collider Player(Vector3 position, Vector3 velocity) {
    GameObject player = Make("Player", null, position);
    player.AddComponent<Rigidbody>().velocity = velocity;
    player.AddComponent<PlayerMove>();
    return player.AddComponent<BoxCollider>();
  }

  protected static void Near(Vector3 expected, Vector3 actual) {
    Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + ", got " + actual);
  }
}
