/*
 * Counts the objects tagged Crushable overlapping this trigger and keeps hit true while any do.
 * After each frame's updates it resets to its starting rotation and to the parent's position plus
 * its starting offset in world axes, so it follows the player without turning.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerSensorScript : MonoBehaviour
{
    private List<GameObject> currentCollisions = new List<GameObject>();
    public bool hit = false;
    private Quaternion iniRot; //initial rotation
    private Vector3 iniPos; //initial position
    // Start is called before the first frame update
    void Start()
    {
        iniRot = transform.rotation;
        iniPos = transform.localPosition;
    }

    // Update is called once per frame
    void LateUpdate(){
        transform.rotation = iniRot;
        transform.position = transform.parent.position + iniPos;
        // A destroyed object sends no exit, so it is dropped here.
        currentCollisions.RemoveAll(col => col == null);
        hit = currentCollisions.Count > 0;
    }

    private void OnTriggerEnter(Collider col){
        if(col.gameObject.tag == "Crushable"){
            currentCollisions.Add(col.gameObject);
            hit = currentCollisions.Count > 0;
        }
    }

    private void OnTriggerExit(Collider col){
        if(col.gameObject.tag == "Crushable"){
            currentCollisions.Remove(col.gameObject);
            hit = currentCollisions.Count > 0;
        }
    }
}
