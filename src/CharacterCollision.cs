using UnityEngine;

/// <summary>
/// On the player's root: keeps the latest limb contact that a PartCollision reports.
/// </summary>
public class CharacterCollision : MonoBehaviour {

  public string PartName;
  public Collider Other;

  public void OnPartCollisionEnter(string partName, Collider other) {
    PartName = partName;
    Other = other;
  }
}
