/*
 * Moves a wall from one edge of the 20-by-20 area straight across it and destroys it past the far
 * side. The mode picks the edge and turns the wall so its local forward points inward: mode 1
 * starts at x = 10, turned −90°, and travels toward −x.
 */
using UnityEngine;

public class ObstacleController : MonoBehaviour
{
    public float moveSpeed;

    //0 = forward; 1 = right; 2 = back; 3 = left
    public int mode;
    // Start is called before the first frame update
    void Start()
    {
        float offsetY = 0.9f;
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
        // Tests the position from before this frame's move, so a wall starting exactly on ±10
        // survives and is removed one frame after crossing the far edge.
        if(tempPos.x>10 || tempPos.x<-10 || tempPos.z>10 || tempPos.z<-10){
            Destroy (this.gameObject) ;
        }
    }
}
