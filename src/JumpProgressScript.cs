/*
 * Builds a stack of square frames of bars around the play area, one frame per possible jump
 * charge. Start sizes the array from SettingsScript's maxNumJumps and places four bars for each
 * slot. Each frame, Update reads jumpDelay, currJumpDelay and currNumJumps from the player's
 * PlayerController. Charged slots are drawn full in the complete material, and the next slot grows
 * with the recharge fraction in the incomplete material. All other slots collapse to zero scale.
 */
using UnityEngine;

public class JumpProgressScript : MonoBehaviour
{
    public GameObject barBottom;
    public GameObject barTop;
    public GameObject barLeft;
    public GameObject barRight;
    public GameObject player;

    public GameObject progressBarPrefab;
    public Material completeProgressMaterial;
    public Material incompleteProgressMaterial;

    public float thickness = 0.2f;
    public float boardWidth = 3f;
    public float boardGap = 0.55f;
    public float sizeRatio = 0.6f;
    public float yHeightStart = 2f;

    /// <summary>
    /// Four bars per jump slot at indices i*4 to i*4+3, in the order +z, -z, +x, -x; the length is
    /// fixed from maxNumJumps at start.
    /// </summary>
    private GameObject[] progressBars;

    // Start is called before the first frame update
    void Start()
    {
        progressBars = new GameObject[SettingsScript.Instance.maxNumJumps*4];
        for(int i = 0; i < SettingsScript.Instance.maxNumJumps; i++){
            // Slots stack upward from yHeightStart by boardGap; slot i = 2 sits at 2 + 2 × 0.55 =
            // 3.1.
            float yHeight = yHeightStart+(i*boardGap);

            //BarBottomN
            float worldSize = SettingsScript.Instance.worldSize;
            GameObject ProgressBarBottomN = Instantiate(progressBarPrefab);
            ProgressBarBottomN.transform.position = new Vector3(0, yHeight, worldSize / 2);
            // This starting length of 20 lasts only until the first Update, which rescales every
            // bar.
            ProgressBarBottomN.transform.localScale = new Vector3(20, thickness, boardWidth);
            ProgressBarBottomN.name = "barBottom" + (i+1).ToString();
            ProgressBarBottomN.transform.parent = transform;
            ProgressBarBottomN.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            progressBars[i*4]=ProgressBarBottomN;

            //BarTopN
            GameObject ProgressBarTopN = Instantiate(progressBarPrefab);
            ProgressBarTopN.transform.position = new Vector3(0, yHeight, -worldSize/2);
            ProgressBarTopN.transform.localScale = new Vector3(20, thickness, boardWidth);
            ProgressBarTopN.name = "barTop" + (i+1).ToString();
            ProgressBarTopN.transform.parent = transform;
            ProgressBarTopN.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            progressBars[i*4+1]=ProgressBarTopN;

            //BarLeftN
            GameObject ProgressBarLeftN = Instantiate(progressBarPrefab);
            ProgressBarLeftN.transform.position = new Vector3(worldSize / 2, yHeight, 0);
            ProgressBarLeftN.transform.localScale = new Vector3(boardWidth, thickness, 20);
            ProgressBarLeftN.name = "barLeft" + (i+1).ToString();
            ProgressBarLeftN.transform.parent = transform;
            ProgressBarLeftN.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            progressBars[i*4+2]=ProgressBarLeftN;

            //BarRightN
            GameObject ProgressBarRightN = Instantiate(progressBarPrefab);
            ProgressBarRightN.transform.position = new Vector3(-worldSize / 2, yHeight, 0);
            ProgressBarRightN.transform.localScale = new Vector3(boardWidth, thickness, 20);
            ProgressBarRightN.name = "barRight" + (i+1).ToString();
            ProgressBarRightN.transform.parent = transform;
            ProgressBarRightN.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            progressBars[i*4+3]=ProgressBarRightN;
        }
        
    }

    // Update is called once per frame
    void Update()
    {   
        //Set all bars to 0 size
        for(int i = 0; i < SettingsScript.Instance.maxNumJumps*4; i++){
            // Clearing all bars first means slots above the current charge count stay hidden
            // without remembering earlier frames.
            progressBars[i].transform.localScale = new Vector3(0, 0, 0);
        }
        //Get the fraction towards max bars
        float num = player.GetComponent<PlayerController>().jumpDelay - player.GetComponent<PlayerController>().currJumpDelay;
        float den = player.GetComponent<PlayerController>().jumpDelay;
        // Fraction of the recharge already elapsed: jumpDelay 2 and currJumpDelay 0.5 give (2 −
        // 0.5) / 2 = 0.75.
        float tempscale = num/den;
        //Set all complete bars to max size
        for(int i = 0; i<player.GetComponent<PlayerController>().currNumJumps; i++){
            // Full length is a share of the world size, e.g. 20 × 0.6 = 12.
            float tempsize = SettingsScript.Instance.worldSize*sizeRatio;
            progressBars[i*4].transform.localScale = new Vector3(tempsize, thickness, boardWidth);
            progressBars[i*4+1].transform.localScale = new Vector3(tempsize, thickness, boardWidth);
            progressBars[i*4+2].transform.localScale = new Vector3(boardWidth, thickness, tempsize);
            progressBars[i*4+3].transform.localScale = new Vector3(boardWidth, thickness, tempsize);

            // The material is reassigned every frame, so a slot drawn as incomplete turns complete
            // as soon as its charge is counted.
            progressBars[i*4+0].GetComponent<MeshRenderer>().material = completeProgressMaterial;
            progressBars[i*4+1].GetComponent<MeshRenderer>().material = completeProgressMaterial;
            progressBars[i*4+2].GetComponent<MeshRenderer>().material = completeProgressMaterial;
            progressBars[i*4+3].GetComponent<MeshRenderer>().material = completeProgressMaterial;
        }
        //Make the incomplete jump bar size whatever tempscale specifies.
        if(player.GetComponent<PlayerController>().currNumJumps!=SettingsScript.Instance.maxNumJumps){
            // The next slot only exists below the maximum; at the maximum, index currNumJumps*4
            // would run past the array end. A delay still equal to jumpDelay means the countdown
            // has not started, because it is held there while airborne and reset on landing, so
            // the partial bar stays hidden.
            if(player.GetComponent<PlayerController>().currJumpDelay==player.GetComponent<PlayerController>().jumpDelay){
                progressBars[player.GetComponent<PlayerController>().currNumJumps*4+0].transform.localScale = new Vector3(0, 0, 0);
                progressBars[player.GetComponent<PlayerController>().currNumJumps*4+1].transform.localScale = new Vector3(0, 0, 0);
                progressBars[player.GetComponent<PlayerController>().currNumJumps*4+2].transform.localScale = new Vector3(0, 0, 0);
                progressBars[player.GetComponent<PlayerController>().currNumJumps*4+3].transform.localScale = new Vector3(0, 0, 0);
            }
            else{
                float maxLength = SettingsScript.Instance.worldSize*sizeRatio;
                // The partial bar fills the first empty slot, index currNumJumps, scaled by the
                // elapsed fraction; with a full length of 12 and 0.75 elapsed it is 9 long.
                progressBars[player.GetComponent<PlayerController>().currNumJumps*4+0].transform.localScale = new Vector3(maxLength*(tempscale), thickness, boardWidth);
                progressBars[player.GetComponent<PlayerController>().currNumJumps*4+1].transform.localScale = new Vector3(maxLength*(tempscale), thickness, boardWidth);
                progressBars[player.GetComponent<PlayerController>().currNumJumps*4+2].transform.localScale = new Vector3(boardWidth, thickness, maxLength*(tempscale));
                progressBars[player.GetComponent<PlayerController>().currNumJumps*4+3].transform.localScale = new Vector3(boardWidth, thickness, maxLength*(tempscale));
                //change material to incompletejump
                progressBars[player.GetComponent<PlayerController>().currNumJumps*4+0].GetComponent<MeshRenderer>().material = incompleteProgressMaterial;
                progressBars[player.GetComponent<PlayerController>().currNumJumps*4+1].GetComponent<MeshRenderer>().material = incompleteProgressMaterial;
                progressBars[player.GetComponent<PlayerController>().currNumJumps*4+2].GetComponent<MeshRenderer>().material = incompleteProgressMaterial;
                progressBars[player.GetComponent<PlayerController>().currNumJumps*4+3].GetComponent<MeshRenderer>().material = incompleteProgressMaterial;
            }
            return;
        }
    }
}
