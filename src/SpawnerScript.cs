/*
 * Spawns obstacle prefabs on a fixed interval taken from the settings spawnSpeed, after an initial
 * wait. Each obstacle and its direct children are tagged Crushable, and the obstacle gets a mode
 * that holeObstacleScript uses to pick the edge it enters from.
 */
using UnityEngine;

public class SpawnerScript : MonoBehaviour
{
    public GameObject obstacle;
    public float spawnDelay;
    private float timeRem;
    public float initialWait = 2;

    // mode 0 = normal hole thing
    private int lastUsedMode = 0;
    // mode 1 = player concrete wall
    // mode 2 = 2 walls

    // Start is called before the first frame update
    void Start()
    {
        spawnDelay = SettingsScript.Instance.spawnSpeed;
        timeRem = spawnDelay;
    }

    // Update is called once per frame
    void Update()
    {
        initialWait -= Time.deltaTime;
        timeRem -= Time.deltaTime;
        // Both timers count down every frame and a spawn needs both below zero. With spawnSpeed
        // 1.5 and initialWait 2, the first obstacle appears after about 2 seconds and the rest
        // every 1.5 seconds.
        if (timeRem < 0 && initialWait < 0)
        {
            timeRem = spawnDelay;
            Debug.LogFormat("{0} {1}", spawnDelay, SettingsScript.Instance.spawnSpeed);
            spawnObstacle();
        }
    }

    private void spawnObstacle()
    {
        GameObject obst = GameObject.Instantiate(obstacle);

        obst.tag = "Crushable";
        foreach (Transform child in obst.transform)
        {
            child.gameObject.tag = "Crushable";
        }

        // Each branch leaves out the mode opposite the previous one: 0 and 2 enter from opposite z
        // edges, 1 and 3 from opposite x edges. Two consecutive obstacles therefore never come
        // from facing sides, though they can repeat the same side.
        int selectMode = 0;
        if (lastUsedMode == 0)
        {
            int[] possibleModes = { 0, 1, 3 };
            selectMode = possibleModes[Random.Range(0, possibleModes.Length)];
        } else if (lastUsedMode == 1)
        {
            int[] possibleModes = { 0, 1, 2 };
            selectMode = possibleModes[Random.Range(0, possibleModes.Length)];
        } else if (lastUsedMode == 2)
        {
            int[] possibleModes = { 1, 2, 3 };
            selectMode = possibleModes[Random.Range(0, possibleModes.Length)];
        } else
        {
            int[] possibleModes = { 0, 2, 3 };
            selectMode = possibleModes[Random.Range(0, possibleModes.Length)];
        }
        lastUsedMode = selectMode;
        // The mode is set before the obstacle's Start runs on a later frame, so holeObstacleScript
        // sees it when placing the wall.
        obst.GetComponent<holeObstacleScript>().mode = selectMode;
    }
}
