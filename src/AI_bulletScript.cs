/*
 * On its first collision the bullet disables its box collider and destroys itself. If it hit the
 * Player tag, it first flags the player's control script as hit and shows a 0.1 second blood
 * effect.
 */
using UnityEngine;

public class AI_bulletScript : MonoBehaviour {
	public GameObject CoverHitExplosion;
	public GameObject bloodEffect;
	GameObject hitEffect;
	public int iBulletHitVal = 5;
	

	void OnCollisionEnter(Collision col)
	{

		// Disabling the collider first stops further contacts from registering before the object
		// is destroyed.
		GetComponent<BoxCollider>().enabled = false;
		if (col.gameObject.tag == "Player") {
			col.gameObject.GetComponentInParent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl> ().m_GetHit = true;
			hitEffect = Instantiate (bloodEffect, transform.position, Quaternion.identity);
			if (hitEffect) {
				Destroy (hitEffect,0.1f);
			}
			Destroy (gameObject);
		} else {
			Destroy (gameObject);
		}
		
	}
}
