/*
 * Counts down spawnTime seconds, then drops a boulder from height 100 over a random whole-number
 * point with x and z in -10 to 9. It places a ground marker under the boulder and hands it that
 * boulder, so the marker can remove itself once the boulder lands.
 */
using UnityEngine;
using UnityEngine.UI;
public class BoulderSpawnerScript : MonoBehaviour
{
    public float spawnTime = 5.0f;
    public GameObject boulder;
    public GameObject dropIndicator;
    public float currentTime;
    // Start is called before the first frame update
    void Start()
    {
        currentTime = spawnTime;
    }
    // Update is called once per frame
    void Update()
    {
        currentTime -= Time.deltaTime;
        if(currentTime <= 0)
        {
            // Resets to the full interval instead of carrying the overshoot over, so each gap is
            // at least spawnTime.
            currentTime = spawnTime;
            GameObject tempBoulder = Instantiate(boulder);
            GameObject tempDropIndicator = Instantiate(dropIndicator);
            //Get random x,z
            int xdrop = Random.Range(-10, 10);
            int zdrop = Random.Range(-10, 10);
            //Spawn boulder in the air and indicator on ground, the indicator references the boulder
            tempBoulder.transform.position = new Vector3(xdrop,100,zdrop);
            tempDropIndicator.transform.position = new Vector3(xdrop,0.5f,zdrop);
            tempDropIndicator.GetComponent<DropIndicatorScript>().boulder = tempBoulder;
        }
    }
}
