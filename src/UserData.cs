using UnityEngine;

/// <summary>
/// The player's coins, kept in PlayerPrefs.
/// </summary>
public class UserData {

  public static int coins = PlayerPrefs.GetInt("coins");

  public static void Save() {
    PlayerPrefs.SetInt("coins", coins);
  }
}
