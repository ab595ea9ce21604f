using UnityEngine;

/// <summary>
/// The player's skater, the object named "Player"; obstacles read its rigidbody's velocity.
/// </summary>
public class PlayerMove : MonoBehaviour {

  public static PlayerMove Instance;

  void Awake() {
    Instance = this;
  }
}
