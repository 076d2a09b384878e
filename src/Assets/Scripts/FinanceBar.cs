using UnityEngine;
using UnityEngine.UI;

public class FinanceBar : MonoBehaviour
{
    private Image financeBar;

    /// <summary>
    /// Fill fraction from 0 to 1 set by PlayerController. It is reset in Start because statics
    /// outlive scene reloads.
    /// </summary>
    public static float financePercent;
    // Start is called before the first frame update
    void Start()
    {
        financeBar = GetComponent<Image>();
        financePercent = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        financeBar.fillAmount = financePercent;
    }


}
