using UnityEngine;

/// <summary>
/// Holds whether the game is in the menu, running or paused.
/// </summary>
public class GameManager : MonoBehaviour {

  public enum EGameState {
    Menu, Run, Pause
  }

  public static GameManager Instance;

  public EGameState State = EGameState.Menu;

  void Awake() {
    Instance = this;
  }
}
