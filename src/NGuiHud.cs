using UnityEngine;

/// <summary>
/// The in-game HUD: pauses the game and counts the coins the player picks up.
/// </summary>
public class NGuiHud : MonoBehaviour {

  public static NGuiHud Instance;

  void Awake() {
    Instance = this;
  }

  public void OnPause() {
    GameManager.Instance.State = GameManager.EGameState.Pause;
  }

  public static void AddCoin(int count) {
    UserData.coins += count;
  }
}
