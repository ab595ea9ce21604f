/*
 * Plays a timed explosion by growing this object's scale and brightening its material's red and
 * green channel factors over ExplosionTime seconds. Explode restarts the coroutine; Stop cancels
 * it and hides the object.
 */
using UnityEngine;
using System.Collections;

public class ExplosionController : MonoBehaviour {

  public float ExplosionTime = 2.0f;
  public float ExplosionScale = 2.0f;
  public float MaxChanelFactor = 3.0f;

  public bool Debug_Explode = false;

  private Material _material;
	// Use this for initialization
  void Awake()
  {
    _material = renderer.material;
    transform.localScale = Vector3.zero;
  }

	// Update is called once per frame
	void Update () 
  {
    if (Debug_Explode)
    {
      Explode();
      Debug_Explode = false;
    }
  }

  public void Explode()
  {
    // Stopping by name first makes a running explosion restart from zero instead of running twice.
    StopCoroutine("Explosion");
    StartCoroutine("Explosion");
  }

  IEnumerator Explosion()
  {
    float timer = ExplosionTime;

    float r = 0;
    float g = 0;
    float b = 0;
    float scale = 0;

    while (timer > 0f)
    {
      timer -= Time.deltaTime;

      // Example: with ExplosionTime 2, after 1 s ratio is 0.5 and scale is Lerp(0.25, 2, 0.5) =
      // 1.125. On the last frame timer may drop below zero, but Mathf.Lerp clamps the ratio to 1.
      float ratio = 1f - timer / ExplosionTime;

      r = Mathf.Lerp(0.1f, MaxChanelFactor, ratio);
      g = Mathf.Lerp(0.1f, MaxChanelFactor, ratio);

      scale = Mathf.Lerp(0.25f, ExplosionScale, ratio);
      transform.localScale = new Vector3(scale, scale, scale);

      _material.SetVector("_ChannelFactor", new Vector4(r, g, b, 0f));
      yield return 0;
    }
  }
  public void Play()
  {
    Explode();
  }

  public void Stop()
  {
    StopCoroutine("Explosion");
    transform.localScale = Vector3.zero;
  }
}
