using UnityEngine;
using UnityEngine.UI;

public class RomanceBar : MonoBehaviour
{
    private Image romanceBar;

    public static float romancePercent;
    // Start is called before the first frame update
    void Start()
    {
        romanceBar = GetComponent<Image>();
        romancePercent = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        romanceBar.fillAmount = romancePercent;
    }


}
