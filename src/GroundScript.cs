/*
 * Spins this object about its own up axis at speed degrees per second, scaled by frame time.
 */
using UnityEngine;

public class GroundScript : MonoBehaviour
{
    public int speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       transform.Rotate(Vector3.up * speed * Time.deltaTime);
    }
}
