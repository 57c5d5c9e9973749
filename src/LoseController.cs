/*
 * Frees the mouse cursor, shows the stored final score to three decimals every frame, and offers
 * buttons that load the game or menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class LoseController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;        
    }
    public TextMeshProUGUI textScore;

    // Update is called once per frame
    void Update()
    {  
        textScore.SetText(SettingsScript.Instance.finalScore.ToString("F3"));
    }

    public void PlayGame()
    {
        SceneManager.LoadScene("sss");
    }

    public void OpenOptions()
    {
        SceneManager.LoadScene("menu");
    }
}
