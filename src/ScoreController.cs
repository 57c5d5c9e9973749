/*
 * Shows a score on four text labels placed just outside each edge of the square arena, reading
 * world size, score mode and orb count from the settings singleton once in Start. In score mode 0,
 * Update counts elapsed seconds once the player has first come down to a height of 1.5 or lower.
 * In mode 1 it keeps the orb holder topped up with randomly placed orbs. Both modes then write
 * rawScore to all four labels.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ScoreController : MonoBehaviour
{
    public GameObject topText;
    public GameObject bottomText;
    public GameObject leftText;
    public GameObject rightText;
    public GameObject scoreOrb;
    public GameObject orbHolder;
    public GameObject player;
    public float rawScore;
    public float scoreMode;
    public float numOrbs;
    public float worldSize;
    // Start is called before the first frame update
    void Start()
    {
        worldSize = SettingsScript.Instance.worldSize;
        scoreMode = SettingsScript.Instance.scoreMode;
        numOrbs = SettingsScript.Instance.numOrbs;
        // Each label sits gap units beyond its edge at height yHeight, so with worldSize 20 and
        // gap 2 the bottom label is at z = -12 and the right label at x = 12.
        bottomText.transform.position = new Vector3(0, yHeight, -worldSize / 2 - gap);
        topText.transform.position = new Vector3(0, yHeight, worldSize / 2 + gap);
        leftText.transform.position = new Vector3(-worldSize / 2 - gap, yHeight, 0);
        rightText.transform.position = new Vector3(worldSize / 2 + gap, yHeight, 0);
    }

    public float gap = 2;
    public float yHeight = -1.5f;

    // Update is called once per frame
    void Update()
    {
        if (scoreMode == 0)
        {
            // Once rawScore is above zero the height check no longer matters, so the timer keeps
            // running after the player rises above 1.5.
            if (rawScore > 0 || player.transform.position.y <= 1.5)
            {
                rawScore += Time.deltaTime;
            }
            topText.GetComponent<TextMeshPro>().text = rawScore.ToString("F2");
            bottomText.GetComponent<TextMeshPro>().text = rawScore.ToString("F2");
            leftText.GetComponent<TextMeshPro>().text = rawScore.ToString("F2");
            rightText.GetComponent<TextMeshPro>().text = rawScore.ToString("F2");
        }
        else if (scoreMode == 1)
        {
            // The int child count is compared with the float orb count. Each new orb is parented
            // before the next check, so the loop adds exactly as many orbs as are missing.
            while (orbHolder.transform.childCount < numOrbs)
            {
                GameObject orb = GameObject.Instantiate(scoreOrb);
                // Orbs spawn inside the central 80% of the arena, so with worldSize 20 both x and
                // z fall between -8 and 8.
                float newWorldSize = worldSize * 0.8f;
                orb.transform.position = new Vector3(Random.Range(-newWorldSize / 2, newWorldSize / 2), 0.5f, Random.Range(-newWorldSize / 2, newWorldSize / 2));
                orb.transform.parent = orbHolder.transform;
            }
            // Mode 1 prints rawScore with default formatting, while mode 0 always shows two
            // decimals.
            topText.GetComponent<TextMeshPro>().text = rawScore.ToString();
            bottomText.GetComponent<TextMeshPro>().text = rawScore.ToString();
            leftText.GetComponent<TextMeshPro>().text = rawScore.ToString();
            rightText.GetComponent<TextMeshPro>().text = rawScore.ToString();
        }
    }
}
