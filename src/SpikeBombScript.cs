using UnityEngine;

public class SpikeBombScript : MonoBehaviour
{
    public float startDelay;
    public float activeDelay;
    public float currentDelay;
    public float jumpHeight;
    public int mode;
    // Start is called before the first frame update
    void Start()
    {
        startDelay = SettingsScript.Instance.spikeBombStartDelay;
        activeDelay = SettingsScript.Instance.spikeBombActiveDelay;
        currentDelay = startDelay;
        jumpHeight = 1.5f;
        mode = 0;
    }

    // Update is called once per frame
    void Update()
    {
        currentDelay -= Time.deltaTime;
        if (currentDelay <= 0)
        {
            if (mode == 0) // just spawned so rise up
            {
                transform.position = new Vector3(transform.position.x, transform.position.y + jumpHeight, transform.position.z);
                currentDelay = activeDelay;
                mode = 1;
            } else if (mode == 1)
            {
                Destroy(gameObject);
            }
        }
    }
}
