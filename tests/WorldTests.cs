/*
 * Tests the in-world scripts: the breakable crate, the knocked-over skater, limb contact
 * reporting, the explosion effect, the plane shadow and the scene exit event. Each test builds its
 * objects with the Scene helpers, fires triggers with SendMessage("OnTriggerEnter", collider),
 * advances time with Engine.Run and then checks state. The pieces field is the one state shared
 * inside a test: Crate fills it and the crate tests read it.
 */
using UnityEngine;
using Xunit;

public class WorldTests : Scene {

  /// <summary>
  /// Rigidbodies of the broken crate's two pieces in hierarchy order, so index 0 is Piece1 and
  /// index 1 is Piece2; each Crate call replaces it.
  /// </summary>
  Rigidbody[] pieces;

  /// <summary>
  /// A crate turned 90 degrees about y (its local x along world -z), with an intact child and a
  /// broken one of two pieces at world (1, 0, 0) and (2, 0, 0), started by one frame.
  /// </summary>
  DestructableObject Crate(EColliders colliders) {
    GameObject crate = Make("Crate", null, Vector3.zero);
    // This is 90 degrees about y: local x turns to world -z and local z turns to world +x.
    crate.transform.localRotation = new Quaternion(0f, 0.70710678f, 0f, 0.70710678f);
    crate.AddComponent<BoxCollider>();
    GameObject broken = Make("Broken", crate, Vector3.zero);
    for (int i = 1; i <= 2; i++) {
      // Piece i sits at local z = i, which the turn puts at world (i, 0, 0).
      GameObject piece = Make("Piece" + i, broken, new Vector3(0f, 0f, i));
      piece.AddComponent<Rigidbody>();
      piece.AddComponent<BoxCollider>();
      piece.AddComponent<MeshCollider>();
    }
    pieces = broken.GetComponentsInChildren<Rigidbody>();
    DestructableObject destructable = crate.AddComponent<DestructableObject>();
    destructable.primaryObject = Make("Intact", crate, Vector3.zero);
    destructable.destructiveObject = broken;
    destructable.DontRandomize = true;
    destructable.usedColliders = colliders;
    // One frame lets the crate's script start before any trigger arrives, which is when the
    // collider choice is applied.
    Engine.Run(0.02f);
    return destructable;
  }

  [Fact]
  public void PlayerBreaksTheCrateAndThePiecesFly() {
    DestructableObject crate = Crate(EColliders.MESH_C);
    // Seen from the crate the player is mostly along local -z, with a small local x part.
    crate.gameObject.SendMessage("OnTriggerEnter", Player(new Vector3(-5f, 0f, -1f), new Vector3(0f, 3f, 0f)));
    // One break is worth 10 coins.
    Assert.Equal(10, UserData.coins);
    Assert.False(crate.primaryObject.activeSelf);
    Assert.True(crate.destructiveObject.activeSelf);
    Assert.False(crate.collider.enabled);
    Assert.False(pieces[0].IsSleeping());
    // The pieces take the player's y speed of 3 and no z speed, and the two pieces, one unit apart
    // along world x, differ in x speed by exactly explosionForce.
    Assert.Equal(0f, pieces[0].velocity.z, 3);
    Assert.Equal(3f, pieces[0].velocity.y, 3);
    Assert.Equal(crate.explosionForce, pieces[1].velocity.x - pieces[0].velocity.x, 3);
  }

  [Fact]
  public void OnlyThePlayersFirstHitCountsUntilAllIsPutBack() {
    DestructableObject crate = Crate(EColliders.MESH_C);
    Collider player = Player(new Vector3(-5f, 0f, -1f), Vector3.zero);
    // A collider that is not the player leaves the crate intact.
    crate.gameObject.SendMessage("OnTriggerEnter", Make("Rock", null, Vector3.zero).AddComponent<BoxCollider>());
    Assert.True(crate.primaryObject.activeSelf);
    crate.gameObject.SendMessage("OnTriggerEnter", player);
    // The second hit during the same break adds nothing, so the total stays at 10.
    crate.gameObject.SendMessage("OnTriggerEnter", player);
    Assert.Equal(10, UserData.coins);

    // After awakeTime everything is put back: the intact crate is shown, the pieces are hidden,
    // asleep and at their starting local positions.
    Engine.Run(crate.awakeTime + 0.1f);
    Assert.True(crate.primaryObject.activeSelf);
    Assert.False(crate.destructiveObject.activeSelf);
    Assert.True(crate.collider.enabled);
    Assert.True(pieces[1].IsSleeping());
    Near(new Vector3(0f, 0f, 2f), pieces[1].transform.localPosition);

    // Once reset, the crate can break again and pays another 10.
    crate.gameObject.SendMessage("OnTriggerEnter", player);
    Assert.Equal(20, UserData.coins);
    Engine.Run(0.1f);
    // Turning the crate off in the middle of a break also restores it at once.
    crate.gameObject.SetActive(false);
    Assert.True(crate.primaryObject.activeSelf);
    Assert.False(crate.destructiveObject.activeSelf);
    Near(new Vector3(0f, 0f, 2f), pieces[1].transform.localPosition);
  }

  [Theory]
  [InlineData(EColliders.BOX_C, true, false)]
  [InlineData(EColliders.MESH_C, false, true)]
  [InlineData(EColliders.NONE, false, false)]
  public void BrokenCrateUsesOnlyTheChosenColliders(EColliders colliders, bool box, bool mesh) {
    // Only the collider type named by usedColliders stays enabled on the pieces; NONE disables
    // both.
    Crate(colliders);
    Assert.Equal(box, pieces[0].GetComponent<BoxCollider>().enabled);
    Assert.Equal(mesh, pieces[0].GetComponent<MeshCollider>().enabled);
  }

  [Fact]
  public void PlayerKnocksTheSkaterOverUntilResetTime() {
    GameObject skater = Make("Skater", null, new Vector3(0f, 0f, 10f));
    skater.AddComponent<BoxCollider>();
    skater.AddComponent<Animation>();
    GameObject hips = Make("Hips", skater, new Vector3(0f, 1f, 0f));
    hips.layer = LayerMask.NameToLayer("Ragdoll");
    hips.AddComponent<BoxCollider>().enabled = false;
    Collider board = Make("Board", skater, Vector3.zero).AddComponent<BoxCollider>();
    OtherSkateScript other = skater.AddComponent<OtherSkateScript>();
    other.rootRigidbody = hips.AddComponent<Rigidbody>();
    // One frame lets the skater's script start before the hit.
    Engine.Run(0.02f);

    // The player stands 5 units behind the skater and moves toward it at 2 along z.
    skater.SendMessage("OnTriggerEnter", Player(new Vector3(0f, 0f, 5f), new Vector3(0f, 0f, 2f)));
    // A knockdown is worth 25 coins and swaps the skater's own collider, board and animation for
    // the ragdoll collider on the hips.
    Assert.Equal(25, UserData.coins);
    Assert.False(skater.GetComponent<BoxCollider>().enabled);
    Assert.True(hips.GetComponent<BoxCollider>().enabled);
    Assert.False(board.enabled);
    Assert.False(skater.animation.enabled);
    Near(new Vector3(0f, 3000f, 2000f), other.rootRigidbody.velocity);

    // After resetTime the hips return to their local (0, 1, 0), stop moving, and animation and the
    // skater collider come back.
    Engine.Run(other.resetTime + 0.1f);
    Near(new Vector3(0f, 1f, 0f), hips.transform.localPosition);
    Assert.True(other.rootRigidbody.IsSleeping());
    Assert.True(skater.animation.enabled);
    Assert.True(skater.GetComponent<BoxCollider>().enabled);
  }

  [Fact]
  public void LimbContactReachesTheRootAndClearsAfterCollisionTime() {
    GameObject player = Make("Player", null, Vector3.zero);
    CharacterCollision character = player.AddComponent<CharacterCollision>();
    // The hand is a child of the object holding CharacterCollision, which receives the part's name
    // and the collider it touched.
    PartCollision hand = Make("LeftHand", player, new Vector3(0.5f, 1f, 0f)).AddComponent<PartCollision>();
    Collider rail = Make("Rail", null, new Vector3(1f, 0f, 2f)).AddComponent<BoxCollider>();
    Engine.Run(0.02f);

    hand.gameObject.SendMessage("OnTriggerEnter", rail);
    Assert.Equal("LeftHand", character.PartName);
    Assert.Same(rail, character.Other);
    Assert.True(hand.IsColliding);
    Assert.Equal("Rail", hand.CollsitionWith);
    Near(new Vector3(1f, 0f, 2f), hand.CollisionPosition);
    // The contact still holds after 0.06 s but is gone after 0.12 s, so the hold ends between
    // those two times.
    Engine.Run(0.06f);
    Assert.True(hand.IsColliding);
    Engine.Run(0.06f);
    Assert.False(hand.IsColliding);
    Assert.Equal("", hand.CollsitionWith);
  }

  [Fact]
  public void ExplosionGrowsAndBrightensOverExplosionTime() {
    GameObject explosion = Make("Explosion", null, Vector3.zero);
    Material material = explosion.AddComponent<Renderer>().material;
    ExplosionController controller = explosion.AddComponent<ExplosionController>();
    // Setting this flag starts an explosion on the next frame, and the controller clears it.
    controller.Debug_Explode = true;
    Engine.Run(1f);
    Assert.False(controller.Debug_Explode);
    Near(new Vector3(1.125f, 1.125f, 1.125f), explosion.transform.localScale);
    Vector4 channels = material.GetVector("_ChannelFactor");
    Near(new Vector3(1.55f, 1.55f, 0f), new Vector3(channels.x, channels.y, channels.z));

    // Explode restarts the effect, so the scale drops below 0.3 at once.
    controller.Explode();
    Assert.True(explosion.transform.localScale.x < 0.3f);
    // After 2 s the explosion reaches its full scale of 2.
    Engine.Run(2f);
    Near(new Vector3(2f, 2f, 2f), explosion.transform.localScale);
    controller.Explode();
    Engine.Run(0.5f);
    // Stop shrinks the effect to zero within 0.1 s.
    controller.Stop();
    Engine.Run(0.1f);
    Near(Vector3.zero, explosion.transform.localScale);
  }

  [Fact]
  public void PlaneShadowShowsScalesAndPlacesTheShadow() {
    PlaneShadow shadow = Make("Holder", null, Vector3.zero).AddComponent<PlaneShadow>();
    shadow.Shadow = Make("Shadow", null, Vector3.zero).AddComponent<Renderer>();
    shadow.Display(false);
    Assert.False(shadow.Shadow.enabled);
    shadow.Display(true);
    Assert.True(shadow.Shadow.enabled);
    shadow.SetShadowScale(new Vector3(2f, 1f, 2f));
    Near(new Vector3(2f, 1f, 2f), shadow.GetShadowScale());
    // The shadow object has no parent, so its world position equals the local one just set.
    shadow.SetShadowLocalPosition(new Vector3(0f, 0.01f, 3f));
    Near(new Vector3(0f, 0.01f, 3f), shadow.Shadow.transform.position);
  }

  [Fact]
  public void SceneExitTellsItsSubscriberIfAny() {
    DynamicSceneController scene = Make("Scene", null, Vector3.zero).AddComponent<DynamicSceneController>();
    // Firing the event with no subscriber must not throw; the one subscriber added after is called
    // exactly once.
    scene.OnSceneExit();
    int told = 0;
    scene.SceneExitEvent = () => told++;
    scene.OnSceneExit();
    Assert.Equal(1, told);
  }
}
