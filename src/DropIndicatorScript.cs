/*
 * Draws a plus-shaped marker from two flattened cylinders whose height eases toward endScale, and
 * destroys the marker once its linked boulder reaches ground level.
 */
using UnityEngine;
public class DropIndicatorScript : MonoBehaviour
{
    public GameObject cylinderZ;
    public GameObject cylinderX;
    public GameObject boulder;
    public float endScale = 5.0f;
    public float startScale;
    public float intervalTime;
    // Start is called before the first frame update
    void Start()
    {
        //Initial values
        endScale = 5.0f;
        float initialX = 0.5f;
        float initialZ = 3.0f;

        //initalise to general shape, x,z are fixed to create the (+)
        cylinderX.transform.localScale = new Vector3(initialX, 0, initialZ);
        cylinderZ.transform.localScale = new Vector3(initialX, 0, initialZ);
    }
    // Update is called once per frame
    void Update()
    {
        //Grow both y
        cylinderX.transform.localScale += new Vector3(0, (endScale - cylinderX.transform.localScale.y)*Time.deltaTime, 0);
        // Each bar's height grows by the remaining gap to endScale times deltaTime, so growth
        // slows as it nears 5; from 0 at 50 fps the first step is 5 × 0.02 = 0.1.
        cylinderZ.transform.localScale += new Vector3(0, (endScale - cylinderZ.transform.localScale.y)*Time.deltaTime, 0);
        //When boulder is touching ground destroy itself
        if (boulder.transform.position.y <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
