/*
 * Builds a wall with a gap from two cubes and sends it across the arena. Start sizes the cubes
 * from the settings, then places and turns the whole wall on the edge chosen by mode. Update moves
 * it forward along its own facing each frame and destroys it once it is past an edge.
 */
using UnityEngine;

public class holeObstacleScript : MonoBehaviour
{
    public float moveSpeed;
    public GameObject startCube;
    public GameObject endCube;
    public int mode;
    public float holeSize;
    public int startPoint;
    public float worldSize;
    public float thickness;
    // Start is called before the first frame update
    void Start()
    {
        holeSize = SettingsScript.Instance.holeSize;
        worldSize = SettingsScript.Instance.worldSize;
        thickness = SettingsScript.Instance.obstacleWidth;
        moveSpeed = SettingsScript.Instance.obstacleMoveSpeed;

        // set the heights
        float y_height = 0.9f;

        // Random.Range with ints excludes the upper bound, so with worldSize 20 and holeSize 5
        // startPoint falls between 1 and 13.
        startPoint = Random.Range(1, (int)Mathf.Floor(worldSize - 1 - Mathf.Ceil(holeSize)));
        startCube.transform.localScale = new Vector3(startPoint, 2, thickness);
        startCube.transform.position = new Vector3((worldSize/2) - (startPoint/2f), 0, 0);

        // The two cubes together fill worldSize minus holeSize. With worldSize 20, holeSize 5 and
        // startPoint 4, the start cube spans x 6 to 10, the end cube spans x -10 to 1, and the
        // hole runs from x 1 to 6.
        endCube.transform.localScale = new Vector3(worldSize - startPoint - holeSize, 2, thickness);
        endCube.transform.position = new Vector3(- (worldSize / 2) + (worldSize - startPoint - holeSize) / 2f, 0, 0);

        // set position x or z then rotate 90 deg
        switch (mode)
        {
            // Each case starts the wall on one edge with its forward axis pointing into the arena:
            // mode 0 moves toward +z, 1 toward -x, 2 toward -z and 3 toward +x.
            case 0:
                transform.position = new Vector3(0, y_height, -worldSize/2);
                break;
            case 1:
                transform.Rotate(0, -90, 0);
                transform.position = new Vector3(worldSize/2, y_height, 0);
                break;
            case 2:
                transform.Rotate(0, -180, 0);
                transform.position = new Vector3(0, y_height, worldSize/2);
                break;
            case 3:
                transform.Rotate(0, 90, 0);
                transform.position = new Vector3(- worldSize / 2, y_height, 0);
                break;
            default:
                break;
        }
    }

    public int maxSize = 20;
    
    // Update is called once per frame
    void Update()
    {
        // The bounds check uses the position from before this frame's move, and the comparisons
        // are strict, so a wall starting exactly on an edge is not destroyed at once.
        Vector3 checkPos = transform.position;
        transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);

        if (checkPos.x > worldSize / 2 || checkPos.x < -(worldSize / 2) || checkPos.z > worldSize / 2 || checkPos.z < -(worldSize / 2))
        {
            Destroy(gameObject);
        }
    }
}
