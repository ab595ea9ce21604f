/*
 * Raises SceneExitEvent, if a handler is attached, each time OnSceneExit is called.
 */
using UnityEngine;

public class DynamicSceneController : MonoBehaviour {

  public System.Action SceneExitEvent;

  public DynamicSceneController()
  {

  }

  public void OnSceneExit()
  {
      if (SceneExitEvent != null)
          SceneExitEvent();

  }

}
