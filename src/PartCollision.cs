/*
 * Reports trigger hits on one body part to the CharacterCollision on the root, and keeps the
 * latest contact's name and position readable for a short window.
 */
using UnityEngine;

public class PartCollision : MonoBehaviour {

	CharacterCollision parent;

	public bool IsColliding;
	public string CollsitionWith;
  private float _collisionTimer = 0.0f;
	public Vector3 CollisionPosition = Vector3.zero;

  /// <summary>
  /// Window length in seconds; FixedUpdate clears IsColliding and CollsitionWith when it runs out,
  /// for example after five fixed steps of 0.02 s.
  /// </summary>
  float collisionTime = 0.1f;
	// Use this for initialization
	void Start () 
	{
    parent = transform.root.GetComponent<CharacterCollision>();
	}
	
	// Update is called once per frame
	void Update () 
 {

	}
  void FixedUpdate()
  {
    if (_collisionTimer > 0)
    {
      _collisionTimer -= Time.fixedDeltaTime;

      if (_collisionTimer <= 0f)
      {
        CollsitionWith = string.Empty;
        IsColliding = false;
      }
    }
  }
	void OnTriggerEnter(Collider other)
	{
    parent.OnPartCollisionEnter(name, other);
    CollectInfo(other);
	}
	void OnTriggerExit(Collider other)
	{
	  // CollectInfo right after this sets IsColliding back to true, so an exit also holds the flag
	  // for collisionTime.
	  IsColliding = false;
    CollectInfo(other);
	}

  void OnCollisionEnter(Collision collision)
  {
  }

  void CollectInfo(Collider other)
  {
    IsColliding = true;
    CollsitionWith = other.name;
    CollisionPosition = other.transform.position;
    _collisionTimer = collisionTime;
  }
}
