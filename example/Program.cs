// The start: plays the Unity engine's part. It puts the game's scripts on objects, runs frames,
// delivers the triggers and the ad networks' answers, and prints what happens.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds one scene by hand and drives it. Engine.Run plays the frames, SendMessage delivers the
/// triggers, and the static SDK delegates are invoked directly where an ad network would answer.
/// </summary>
static class Program {

  static AudioSource music;

  /// <summary>
  /// The parent is set before localPosition, so the position is relative to the parent. For
  /// example, LeftHand at (0.5, 1, 0) under Player at (-5, 0, -1) ends up at world (-4.5, 1, -1),
  /// because Player has no rotation. With a null parent, the local position is the world position.
  /// </summary>
  static GameObject Make(string name, GameObject parent, Vector3 localPosition) {
    GameObject o = new GameObject(name);
    o.transform.parent = parent == null ? null : parent.transform;
    o.transform.localPosition = localPosition;
    return o;
  }

  static void Show(string what) {
    Console.WriteLine("-> {0}: coins {1}, more games button {2}, daily button {3}, music {4}, game {5}, menu '{6}'",
      what, UserData.coins, MenuManager.Instance.MoreGamesVideoButtonEnabled, MenuManager.Instance.DailyVideoButtonEnabled,
      music.mute ? "muted" : "on", GameManager.Instance.State, MenuManager.Instance.Text);
  }

  static void Main() {
    // The menu, with the ad hub beside the menu, game, HUD and music.
    GameObject menu = new GameObject("Menu");
    // The AudioSource is added before Audio because Audio's Awake, run inside AddComponent, looks
    // it up with GetComponent. Swapping the order would leave Audio's static music null.
    music = menu.AddComponent<AudioSource>();
    menu.AddComponent<MenuManager>();
    menu.AddComponent<GameManager>();
    menu.AddComponent<NGuiHud>();
    menu.AddComponent<Audio>();
    // Both finish callbacks are assigned right after AddComponent, before any video can finish,
    // and each only prints the shown flag it receives.
    AdsController ads = menu.AddComponent<AdsController>();
    ads.OnAddColonyGameOverFinish = shown => Console.WriteLine("game told: game-over video finished, shown " + shown);
    ads.OnAddColonyButtonFinish = shown => Console.WriteLine("menu told: daily video finished, shown " + shown);
    // 0.02 s rounds to one frame. In it every script gets Start, then FixedUpdate, a physics step
    // and Update.
    Engine.Run(0.02f);
    Show("started");

    AdsController.ShowMoreApps();
    Show("more games page open");
    Chartboost.didFinishMoreAppsEvent("close");
    AdsController.ShowMoreAppsForCoins();
    Chartboost.didFinishMoreAppsEvent("click");
    Show("more games for coins clicked");
    Chartboost.didFailToCacheMoreAppsEvent();
    Show("more games failed to load");

    AdsController.PlayButtonVideo();
    // True tells the listener that the video was actually shown.
    AdColony.OnVideoFinished(true);
    Show("daily video watched");
    // The game is put in Run because the tests expect the game-over interstitial to pause only a
    // running game.
    GameManager.Instance.State = GameManager.EGameState.Run;
    // Five unshown game-over videos. The test FifthGameOverVideoNotShownBringsAnInterstitial
    // expects the fifth one to pause the game, so Show is expected to print Pause.
    for (int i = 0; i < 5; i++) {
      AdsController.PlayGameOverVideo();
      AdColony.OnVideoFinished(false);
    }
    Show("fifth game-over video not shown");
    AdsController.VungleShowVideo();
    Vungle.onAdEndedEvent();
    Show("Vungle ad ended");
    AdsController.FlurryLogEvent("level_start", true);
    AdsController.FlurryLogEvent("level_end", new Dictionary<string, string> { { "score", "120" } });
    AdsController.FlurryEndTimedEvent("level_start", new Dictionary<string, string>());
    // SendMessage reaches every script on the menu, private methods included. Scripts without an
    // OnApplicationPause method are skipped, because Call returns null when no method is found.
    menu.SendMessage("OnApplicationPause", false);

    // The player, with a limb that reports its contacts.
    GameObject player = Make("Player", null, new Vector3(-5f, 0f, -1f));
    // The player moves along +z, toward the skater placed at z 10. Step also pulls it down by
    // gravity on each frame Engine.Run plays, since nothing collides.
    player.AddComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 8f);
    player.AddComponent<PlayerMove>();
    CharacterCollision character = player.AddComponent<CharacterCollision>();
    // The hand is a child of Player, so its transform.root is the player's transform.
    PartCollision hand = Make("LeftHand", player, new Vector3(0.5f, 1f, 0f)).AddComponent<PartCollision>();

    // A crate that breaks into two pieces, and a skater that is knocked over.
    GameObject crate = Make("Crate", null, Vector3.zero);
    crate.AddComponent<BoxCollider>();
    GameObject intact = Make("Intact", crate, Vector3.zero);
    GameObject broken = Make("Broken", crate, Vector3.zero);
    // The pieces sit at local x 0.5 and 1.5 under Broken, which is under Crate at the origin with
    // no rotation, so their world positions equal their local ones.
    Rigidbody[] pieces = { Make("Piece1", broken, new Vector3(0.5f, 0f, 0f)).AddComponent<Rigidbody>(), Make("Piece2", broken, new Vector3(1.5f, 0f, 0f)).AddComponent<Rigidbody>() };
    DestructableObject destructable = crate.AddComponent<DestructableObject>();
    destructable.primaryObject = intact;
    destructable.destructiveObject = broken;
    destructable.DontRandomize = true;

    GameObject skater = Make("Skater", null, new Vector3(0f, 0f, 10f));
    skater.AddComponent<BoxCollider>();
    skater.AddComponent<Animation>();
    GameObject hips = Make("Hips", skater, new Vector3(0f, 1f, 0f));
    // In the stub this gives 8, the index of "Ragdoll" in its layer table.
    hips.layer = LayerMask.NameToLayer("Ragdoll");
    hips.AddComponent<BoxCollider>();
    OtherSkateScript other = skater.AddComponent<OtherSkateScript>();
    other.rootRigidbody = hips.AddComponent<Rigidbody>();
    // This frame gives the scripts added since the last Run their Start.
    Engine.Run(0.02f);

    // SendMessage passes the crate's BoxCollider as the single argument to each OnTriggerEnter it
    // finds.
    hand.gameObject.SendMessage("OnTriggerEnter", crate.GetComponent<BoxCollider>());
    Console.WriteLine("left hand touches the crate: player's contact {0} with {1}, colliding {2}", character.PartName, character.Other.name, hand.IsColliding);
    crate.SendMessage("OnTriggerEnter", player.AddComponent<BoxCollider>());
    skater.SendMessage("OnTriggerEnter", player.GetComponent<BoxCollider>());
    // 0.5 s is 25 frames, so 25 physics steps for every awake body on an active object.
    Engine.Run(0.5f);
    Console.WriteLine("0.5 s after the hits: hand colliding {0}, intact shown {1}, pieces at {2} {3}, skater's hips at {4}, animation {5}, coins {6}",
      hand.IsColliding, intact.activeSelf, pieces[0].transform.position, pieces[1].transform.position, hips.transform.position, skater.animation.enabled, UserData.coins);
    // 150 more frames, making 3.5 s since the hits.
    Engine.Run(3f);
    Console.WriteLine("3.5 s after: intact shown {0}, pieces at {1} {2} asleep {3}, hips at {4}, animation {5}",
      intact.activeSelf, pieces[0].transform.position, pieces[1].transform.position, pieces[0].IsSleeping(), hips.transform.position, skater.animation.enabled);

    // An explosion, a plane shadow and a scene exit.
    GameObject explosion = Make("Explosion", null, Vector3.zero);
    // The material is created on first access and the same instance is returned afterwards, so
    // flash sees whatever the explosion writes into it later.
    Material flash = explosion.AddComponent<Renderer>().material;
    ExplosionController blast = explosion.AddComponent<ExplosionController>();
    blast.Explode();
    Engine.Run(1f);
    // If _ChannelFactor was never set, GetVector returns an all-zero Vector4.
    Console.WriteLine("explosion after 1 s: scale {0}, _ChannelFactor r {1:F2}", explosion.transform.localScale, flash.GetVector("_ChannelFactor").x);
    blast.Stop();
    Console.WriteLine("explosion stopped: scale {0}", explosion.transform.localScale);

    PlaneShadow shadow = Make("ShadowHolder", null, Vector3.zero).AddComponent<PlaneShadow>();
    // PlaneShadow's Awake and OnEnable already ran inside AddComponent, before Shadow was
    // assigned. No Engine.Run follows, so its Start never runs in this program.
    shadow.Shadow = Make("Shadow", null, Vector3.zero).AddComponent<Renderer>();
    shadow.Display(false);
    shadow.SetShadowScale(new Vector3(2f, 1f, 2f));
    shadow.SetShadowLocalPosition(new Vector3(0f, 0.01f, 3f));
    Console.WriteLine("shadow shown {0}, scale {1}, at {2}", shadow.Shadow.enabled, shadow.GetShadowScale(), shadow.Shadow.transform.position);

    DynamicSceneController scene = Make("Scene", null, Vector3.zero).AddComponent<DynamicSceneController>();
    scene.SceneExitEvent = () => Console.WriteLine("scene exit heard");
    // The SceneExitEvent listener is set on the line above, so it is in place before the exit is
    // triggered.
    scene.OnSceneExit();
  }
}
