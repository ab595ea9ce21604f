using UnityEngine;

/// <summary>
/// Plays the game's music through the AudioSource on the same object.
/// </summary>
public class Audio : MonoBehaviour {

  private static AudioSource music;

  void Awake() {
    music = GetComponent<AudioSource>();
  }

  public static void EnableMusic(bool enable) {
    music.mute = !enable;
  }
}
