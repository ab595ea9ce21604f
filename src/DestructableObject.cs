/*
 * Swaps an intact model for a set of physics pieces when the player enters its trigger, blasts the
 * pieces apart and snaps them back after awakeTime seconds. Start calls Initialize, which gathers
 * every child Rigidbody, sets up the destructive object's colliders and may hide the whole object
 * on a coin flip. Start then records each piece's local pose. Reset restores those poses and the
 * intact model, both on a timer after a hit and whenever the component is disabled.
 */
using UnityEngine;

/// <summary>
/// Selects which collider type Initialize re-enables on the destructive object's children; NONE
/// leaves them all disabled.
/// </summary>
public enum EColliders: int{
  NONE = 0, BOX_C = 1, MESH_C = 2
}

public class DestructableObject : MonoBehaviour {

  //PIECES---------------------------------
  private Rigidbody[] Pieces;
  /// <summary>
  /// Indexed in the same order as Pieces; Reset relies on that order matching.
  /// </summary>
  public Vector3[] InitialPosition;
  public Quaternion[] InitialRotation;
  //---------------------------------------

  public bool isCollision = false;

  public GameObject primaryObject;
  public GameObject destructiveObject;

  public float explosionForce = 10.0f;
  public float torqueMultiplier = 40.0f;
  public float collisionForce = 400.0f;
  public float awakeTime = 2.0f;

  public bool isInitialized = false;
  public bool DontRandomize = false;
  public EColliders usedColliders = EColliders.MESH_C;

  void Awake() {
  }

  void Start() {
    Initialize();
    // Initialize must run first, because these arrays are sized from Pieces.
    InitialPosition = new Vector3[Pieces.Length];
    InitialRotation = new Quaternion[Pieces.Length];

    int i = 0;
    foreach (Rigidbody piece in Pieces) {
      piece.Sleep();

      InitialPosition[i] = piece.transform.localPosition;
      InitialRotation[i] = piece.transform.localRotation;
      i++;
    }
    isInitialized = true;
    
  }
	
	// Update is called once per frame
  void Update() {

  }

  void OnTriggerEnter(Collider other){
    if (other.gameObject.name != "Player")
      return;

    if (isCollision)
      return;

    // Physics.gravity is global, so this points gravity for every rigidbody in the scene 10 units
    // along this object's down direction.
    Physics.gravity = transform.up * -10f;

    // Together with the disabled trigger collider, this blocks repeat hits until Reset.
    isCollision = true;

    collider.enabled = false;

    if (primaryObject)
      primaryObject.SetActive(false);

    if (destructiveObject)
      destructiveObject.SetActive(true);

    Vector3 force = (other.transform.position - transform.position).normalized;

    var localVector = Quaternion.Inverse(transform.rotation) * force;
    // Drops a small sideways component without renormalising. Example: local (0.3, 0, 0.95)
    // becomes (0, 0, 0.95), so the push is slightly weaker but straight.
    if (localVector.x > -0.4f && localVector.x < 0.4f) {
      localVector.x = 0;
      force = transform.rotation * localVector;
    }

    NGuiHud.AddCoin(10);

    foreach (Rigidbody piece in Pieces){
      if (piece.GetComponentInChildren<Collider>())
        piece.GetComponentInChildren<Collider>().enabled = true;



      // outwardForce points from the object's centre to the piece and grows with distance, pushing
      // far pieces harder.
      Vector3 outwardForce = piece.transform.position - transform.position;

      piece.WakeUp();
      // force points from this object toward the player, so the negative sign pushes pieces away
      // from the player.
      piece.AddForce(force * -collisionForce, ForceMode.Impulse);
      piece.AddForce(outwardForce * explosionForce, ForceMode.Impulse);
      // Each axis gets a random value in [-0.5, 0.5) scaled by torqueMultiplier, so the spin
      // differs per piece.
      piece.AddTorque(torqueMultiplier * new Vector3((float)WorldManager.Random.NextDouble() - 0.5f, (float)WorldManager.Random.NextDouble() - 0.5f, (float)WorldManager.Random.NextDouble() - 0.5f));
      // The player's velocity is applied as an impulse, so heavier pieces pick up less of it.
      piece.AddForce(PlayerMove.Instance.rigidbody.velocity, ForceMode.Impulse);
    }
    Invoke("Reset", awakeTime);
  }

  void Reset() {
    // OnDisable can run before Start, while Pieces is still null.
    if (Pieces != null) {
      int i = 0;
      foreach (Rigidbody piece in Pieces) {
      piece.velocity = Vector3.zero;
      piece.Sleep();
      piece.transform.localPosition = InitialPosition[i];
      piece.transform.localRotation = InitialRotation[i];
      i++;
      }
      if (destructiveObject)
        destructiveObject.SetActive(false);

      if (primaryObject)
        primaryObject.SetActive(true);

      collider.enabled = true;
      isCollision = false;
    }
  }

  void Initialize() {
    // Runs before destructiveObject is deactivated below, because GetComponentsInChildren skips
    // inactive objects by default.
    Pieces = GetComponentsInChildren<Rigidbody>();

    if (destructiveObject) {
      Collider[] colliders = destructiveObject.GetComponentsInChildren<Collider>();
      foreach (Collider o in colliders) {
        o.enabled = false;
      }
      switch (usedColliders) {

        case EColliders.NONE:
          break;

        case EColliders.BOX_C:
          BoxCollider[] boxColliders = destructiveObject.GetComponentsInChildren<BoxCollider>();
          foreach (BoxCollider o in boxColliders) {
            o.enabled = true;
          }
          break;

        case EColliders.MESH_C:
          MeshCollider[] meshColliders = destructiveObject.GetComponentsInChildren<MeshCollider>();
          foreach (MeshCollider o in meshColliders) {
            o.enabled = true;
          }
          break;

      }
      
      destructiveObject.SetActive(false);
    }

    collider.enabled = true;
    if (primaryObject)
      primaryObject.SetActive(true);

    isCollision = false;

    // Random.value lies in [0, 1], so about half of these objects start hidden with no trigger.
    // This roll only happens from Start; Reset re-enables the primary object and collider without
    // repeating it.
    if (Random.value < 0.5f && !DontRandomize) {
      if (destructiveObject)
        destructiveObject.SetActive(false);

      if (primaryObject)
        primaryObject.SetActive(false);

      collider.enabled = false;
    }

  }

  void OnEnable() {

  }

  void OnDisable() {
    Reset();
  }
}
