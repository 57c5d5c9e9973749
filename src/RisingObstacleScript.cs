/*
 * Starts on an edge chosen by mode and moves inward like the sliding walls, but begins buried at y
 * = −9 and climbs at half its forward speed. At moveSpeed 4 it crosses the 20 units in 5 s while
 * rising 10 units to y = 1, then is destroyed past ±10.
 */
using UnityEngine;

public class RisingObstacleScript : MonoBehaviour
{
    public float moveSpeed;

    //0 = forward; 1 = right; 2 = back; 3 = left
    public int mode;
    // Start is called before the first frame update
    void Start()
    {
        float offsetY = -9f;
        Debug.Log(mode);
        switch(mode){
            default: break;
            case 0:
                transform.position = new Vector3(0, offsetY, -10);
                break;
            case 1:
                transform.Rotate(0,-90,0);
                transform.position = new Vector3(10, offsetY, 0);
                break;
            case 2:
                transform.Rotate(0,-180,0);
                transform.position = new Vector3(0, offsetY, 10);
                break;
            case 3:
                transform.Rotate(0,90,0);
                transform.position = new Vector3(-10, offsetY, 0);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 tempPos = transform.position;
        transform.Translate(Vector3.forward*Time.deltaTime*moveSpeed);
        // Only yaw is applied at start, so local up is world up and the climb stays vertical.
        transform.Translate(Vector3.up*Time.deltaTime*moveSpeed/2);
        if(tempPos.x>10 || tempPos.x<-10 || tempPos.z>10 || tempPos.z<-10){
            Destroy (this.gameObject);
        }
    }
}
