/*
 * Makes a floor tile fall away after the player touches it while the settings fallingTiles flag is
 * on, acting on the parent object's collider and renderer. When the object named Player enters the
 * trigger, an idle tile (status 0) switches to the second material and moves to status 1. After
 * delayBeforeDrop the tile hides and its collider becomes a trigger (status 2). After
 * delayDropTime it turns solid and visible again with the default material. Only tiles with mode 1
 * take part.
 */
using UnityEngine;

public class tileGroundScript : MonoBehaviour
{
    public Material defaultMaterial;
    public Material secondMaterial;
    public int mode; // 0 = don't update, 1 = update
    public float delayBeforeDrop;
    public float delayDropTime;
    private float currentDelay;
    private float status = 0; // default = 0, first colour = 1, second colour + falling = 2
    public float tileSize;
    // Start is called before the first frame update
    void Start()
    {
        tileSize = SettingsScript.Instance.tileSize;
        // tileFallDelay becomes the warning time and tileSpawnDelay the time the tile stays gone,
        // so the defaults give 1.5 seconds of warning and 2.5 seconds without a tile.
        delayBeforeDrop = SettingsScript.Instance.tileFallDelay;
        delayDropTime = SettingsScript.Instance.tileSpawnDelay;
    }

    // Update is called once per frame
    void Update()
    {
        // While fallingTiles is off the timers do not advance, so a tile keeps whatever status it
        // had.
        if (SettingsScript.Instance.fallingTiles)
        {
            if (mode == 1 && status == 1)
            {
                currentDelay -= Time.deltaTime;
                if (currentDelay <= 0)
                {
                    status = 2;
                    currentDelay = delayDropTime;
                    // A trigger collider no longer blocks, so the player can drop through while
                    // the tile is hidden.
                    transform.parent.GetComponent<BoxCollider>().isTrigger = true;
                    transform.parent.GetComponent<MeshRenderer>().enabled = false;
                }
            }

            // A tile that just reached status 2 above is handled here in the same frame, so one
            // frame's time comes off the hidden period straight away.
            if (mode == 1 && status == 2)
            {
                currentDelay -= Time.deltaTime;
                if (currentDelay <= 0)
                {
                    status = 0;
                    currentDelay = 0;
                    transform.parent.GetComponent<BoxCollider>().isTrigger = false;
                    transform.parent.GetComponent<MeshRenderer>().enabled = true;
                    transform.parent.GetComponent<MeshRenderer>().sharedMaterial = defaultMaterial;
                }
            }
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (SettingsScript.Instance.fallingTiles)
        {
            if (col.name == "Player")
            {
                if (mode == 1 && status == 0)
                {
                    transform.parent.GetComponent<MeshRenderer>().sharedMaterial = secondMaterial;
                    status = 1;
                    currentDelay = delayBeforeDrop;
                }
            }
        }
    }
}
