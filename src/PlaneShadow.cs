/*
 * Lets callers show, scale and move a separate shadow renderer.
 */
using UnityEngine;

public class PlaneShadow : MonoBehaviour {

  public Renderer Shadow;
	// Use this for initialization
  void Start() 
  {
  }

	// Update is called once per frame
  void Update() 
  {
    
  }
	
  public void Display(bool show)
  {
    Shadow.enabled = show;
  }

  public void SetShadowScale(Vector3 localScale)
  {
    Shadow.transform.localScale = localScale;
  }

  public Vector3 GetShadowScale()
  {
    return Shadow.transform.localScale;
  }

  public void SetShadowLocalPosition(Vector3 position)
  {
    // Writes transform.position, so the argument is a world-space position despite the method
    // name.
    Shadow.transform.position = position;
  }
}
