/*
 * Explode finds every collider within radius of this position. For each one that has a Rigidbody,
 * it pushes that body outward with power, and the upward modifier of 3 also lifts it.
 */
using UnityEngine;

public class explosion : MonoBehaviour {
	 public float radius = 5.0f;
     public float power = 10.0f;
     public Rigidbody rb;
     
     public void Explode()
     {
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
        foreach (Collider hit in colliders)
        {
            rb = hit.GetComponent<Rigidbody>();
         
            if (rb != null)
                rb.AddExplosionForce(power, explosionPos, radius, 3.0f);
        }
        }
}
