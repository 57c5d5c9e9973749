/*
 * Sizes and places four walls of length worldSize along the edges of the square arena, and lays
 * them out again whenever the settings worldSize differs from the size last applied. Start and
 * Update run the same layout steps. currentLoaded records the applied size, so Update only repeats
 * the work after the setting changes, for example when a preset is loaded.
 */
using UnityEngine;

public class WallController : MonoBehaviour
{
    public GameObject wallTop;
    public GameObject wallBottom;
    public GameObject wallLeft;
    public GameObject wallRight;
    public float currentLoaded;
    public float yHeight;
    // Start is called before the first frame update
    void Start()
    {
        currentLoaded = 0;
        // yHeight is forced to 1 here, so any value set on the component beforehand is replaced.
        yHeight = 1;
        float wallSize = SettingsScript.Instance.worldSize;
        // Walls are 1 high and 3 thick and centred on the edge line, so each reaches 1.5 units
        // inside and outside the arena. With worldSize 50, the top wall is scaled to 50 x 1 x 3
        // and placed at z = 25.
        wallTop.transform.localScale = new Vector3(wallSize, 1, 3);
        wallBottom.transform.localScale = new Vector3(wallSize, 1, 3);
        wallLeft.transform.localScale = new Vector3(3, 1, wallSize);
        wallRight.transform.localScale = new Vector3(3, 1, wallSize);

        wallTop.transform.position = new Vector3(0, yHeight, wallSize/2);
        wallBottom.transform.position = new Vector3(0, yHeight, -wallSize / 2);
        wallLeft.transform.position = new Vector3(-wallSize / 2, yHeight, 0);
        wallRight.transform.position = new Vector3(wallSize / 2, yHeight, 0);

        // Recording the applied size here means the first Update finds nothing to change.
        currentLoaded = wallSize;
    }

    // Update is called once per frame
    void Update()
    {
        if (currentLoaded != SettingsScript.Instance.worldSize)
        {
            float wallSize = SettingsScript.Instance.worldSize;
            wallTop.transform.localScale = new Vector3(wallSize, 1, 3);
            wallBottom.transform.localScale = new Vector3(wallSize, 1, 3);
            wallLeft.transform.localScale = new Vector3(3, 1, wallSize);
            wallRight.transform.localScale = new Vector3(3, 1, wallSize);

            wallTop.transform.position = new Vector3(0, yHeight, wallSize / 2);
            wallBottom.transform.position = new Vector3(0, yHeight, -wallSize / 2);
            wallLeft.transform.position = new Vector3(-wallSize / 2, yHeight, 0);
            wallRight.transform.position = new Vector3(wallSize / 2, yHeight, 0);

            currentLoaded = wallSize;
        }
    }
}
