/*
 * Reads ground settings once at start from the shared SettingsScript instance. It then either
 * builds a centred square grid of tiles as children of this object or raises the holed ground into
 * place. Each frame it spins this object, and with it any tiles, about the vertical axis.
 */
using UnityEngine;

public class GroundController : MonoBehaviour
{
    public GameObject tileGround;
    public GameObject sideHoleGround;
    public GameObject player;
    public float worldSize = 20;
    public int xsize;
    public int zsize;
    public int tileSize = 3;
    public float groundRotSpeed;

    //0 = default; 1 = hole;
    public int groundMode;

    void Start()
    {
        groundRotSpeed = SettingsScript.Instance.groundRotSpeed;
        tileSize = (int) SettingsScript.Instance.tileSize;
        groundMode = SettingsScript.Instance.groundMode;
        worldSize = SettingsScript.Instance.worldSize;

        // Tiles per side: worldSize 20 and tileSize 3 give floor(20/3 + 1) = 7.
        xsize=(int)Mathf.Floor(worldSize/tileSize+1);
        zsize = xsize;
        // Kept below the play area unless mode 1 raises it.
        sideHoleGround.transform.position = new Vector3(0, -20, 0);
        if (groundMode == 0) {
            // Half the grid span, used to centre the grid on the origin; 7 tiles of size 3 give 9,
            // so tiles sit at -9, -6 … 9.
            int xctr = tileSize * (xsize - 1) / 2;
            int zctr = tileSize * (zsize - 1) / 2;
            for (int x = 0; x < xsize; x++) {
                for (int z = 0; z < zsize; z++) {
                    GameObject temp = Instantiate(tileGround);
                    temp.transform.parent = this.transform;
                    temp.transform.localScale = new Vector3(tileSize, 1, tileSize);
                    temp.transform.position = new Vector3(-xctr + x * tileSize, 0, -zctr + z * tileSize);
                }
            }
        }
        else if (groundMode == 1) {
            sideHoleGround.transform.position = new Vector3(0, 0, 0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (groundRotSpeed != 0) {
            this.transform.Rotate(Vector3.up * groundRotSpeed * Time.deltaTime);   
        }

    }
}
