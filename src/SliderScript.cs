/*
 * Shows a slider's title and value on two text labels and refreshes the value label whenever
 * ValueChange is called; the value field itself is not updated.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SliderScript : MonoBehaviour
{
    public string title;
    public float value;
    public TextMeshProUGUI TitleText;
    public TextMeshProUGUI ValueText;
    void Start()
    {
        TitleText.text = title;
        ValueText.text = value.ToString();
    }
    public void ValueChange(float val)
    {
        ValueText.text = val.ToString();
    }
}
