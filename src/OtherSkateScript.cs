/*
 * Turns an animated character into a ragdoll and flings it by the player's velocity when the
 * player enters its trigger, then restores it after resetTime seconds. Start records the root
 * body's local position and puts every child body to sleep. OnTriggerEnter pays coins and launches
 * the body. Reset, run by Invoke or OnDisable, puts the root back, sleeps the bodies and resumes
 * animation.
 */
using UnityEngine;

public class OtherSkateScript : MonoBehaviour {
 
  public Rigidbody	 rootRigidbody		= null;
  public float collForce = 1000.0f;
  public float resetTime = 3.0f;
  private bool IsInit = true;
  private Vector3 originalPosition = Vector3.zero;
 
 // Use this for initialization
  void Start () 
  {
    originalPosition = rootRigidbody.transform.localPosition;
    Rigidbody[] rigidbodies = gameObject.GetComponentsInChildren<Rigidbody>();

    foreach(Rigidbody body in rigidbodies)
      body.Sleep();

  }

  void OnTriggerEnter(Collider other)
  {
    if (other.gameObject.name != "Player")
      return;

    NGuiHud.AddCoin(25);
    
    Vector3 force = (transform.position - other.transform.position).normalized;
    Physics.gravity = Vector3.zero;
    Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();
    collider.enabled = false;
    foreach (Collider coll in colliders)
    {
      // Only colliders on the Ragdoll layer are switched on, so the limbs collide while every
      // other child collider goes off.
      if (coll.gameObject.layer == LayerMask.NameToLayer("Ragdoll"))
            coll.enabled = true;
      else
        coll.enabled = false;
    }

    Physics.gravity = transform.up * -10f;
    
    Rigidbody[] rigidbodies = gameObject.GetComponentsInChildren<Rigidbody>();
    foreach (Rigidbody body in rigidbodies)
    {
      

      body.WakeUp();
      body.velocity = Vector3.zero;
      body.angularVelocity = Vector3.zero;
    }
    
    gameObject.animation.enabled = false;
    Vector3 velocity = PlayerMove.Instance.rigidbody.velocity;

    // VelocityChange ignores mass. Example: a player speed of 10 and collForce 1000 give an upward
    // term of 3 × 1000 × 10 / 2 = 15000 along this object's up, added to velocity × 1000.
    rootRigidbody.AddForce( (velocity* collForce ) + ( 3 * transform.up * collForce * velocity.magnitude / 2.0f ) , ForceMode.VelocityChange);

    Invoke("Reset", resetTime);
  }

  void OnDisable() {
    IsInit = false;
    Reset();
  }

  void Reset() {
    Rigidbody[] rigidbodies = gameObject.GetComponentsInChildren<Rigidbody>();
    rootRigidbody.transform.localPosition = originalPosition;
    foreach (Rigidbody body in rigidbodies) {

      body.Sleep();
    }

    
    gameObject.animation.enabled = true;
    collider.enabled = true;
  }
}
