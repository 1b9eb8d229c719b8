/*
 * Each physics step pushes the rigidbody along its offset to the target, scaled by distance times
 * 0.01. For example, a target 10 units away with force 5 gives a push of 5.
 */
using UnityEngine;

namespace ProFlares {
    public class AddForceToTarget : MonoBehaviour {
       
       public Transform target;
       public float force;
       public ForceMode mode;
       
       void FixedUpdate() {
          float d;
          Vector3 dir;
          d = Vector3.Distance(transform.position, target.position);
          d = d * 0.01f;
          dir =  target.position - transform.position;
          rigidbody.AddForce(dir * (force * d), mode);
       }
    }
}
