/*
 * Each LateUpdate copies the target's world rotation into this object's local rotation; without a
 * target, the component disables itself.
 */
using UnityEngine;

namespace ProFlares {
 public class CopyRotationValue : MonoBehaviour {
    public Transform target;
    private Transform thisTrans;


  	void Start () {
   		thisTrans = transform;
   		if(target == null) {
   			enabled = false;
   		}
   		
   	}
   	
   	void LateUpdate() {
   		thisTrans.localRotation = target.rotation;
   	}
}
}
