using UnityEngine;

/// <summary>
/// The main menu: whether it shows the two video buttons, and the message it puts on screen.
/// </summary>
public class MenuManager : MonoBehaviour {

  public static MenuManager Instance;

  public bool MoreGamesVideoButtonEnabled;
  public bool DailyVideoButtonEnabled;
  public string Text = string.Empty;

  void Awake() {
    Instance = this;
  }

  public static void SetText(string text) {
    Instance.Text = text;
  }
}
