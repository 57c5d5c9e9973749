/*
 * When an object named Player enters this trigger, adds one to rawScore on the orb grandparent's
 * ScoreController and destroys the orb.
 */
using UnityEngine;

public class OrbScript : MonoBehaviour
{
    public GameObject scoreController;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider col)
    {
        if(col.name == "Player"){
            transform.parent.parent.GetComponent<ScoreController>().rawScore += 1;
            Destroy(gameObject);
        }
    }
}
