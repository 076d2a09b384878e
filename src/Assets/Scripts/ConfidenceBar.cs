using UnityEngine;
using UnityEngine.UI;

public class ConfidenceBar : MonoBehaviour
{
    private Image confidenceBar;

    /// <summary>
    /// Fill fraction from 0 to 1 set by PlayerController. It is reset in Start because statics
    /// outlive scene reloads.
    /// </summary>
    public static float confidencePercent;
    // Start is called before the first frame update
    void Start()
    {
        confidenceBar = GetComponent<Image>();
        confidencePercent = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        confidenceBar.fillAmount = confidencePercent;
    }


}
