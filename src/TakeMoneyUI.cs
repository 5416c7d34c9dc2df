/*
 * Awake stores the shared instance; TakeNewMoney writes the amount with a plus sign, so 100 shows
 * as "+100".
 */
using UnityEngine;
using UnityEngine.UI;

public class TakeMoneyUI : MonoBehaviour
{
    public static TakeMoneyUI Instance;
    public Text moneyText;

    void Awake()
    {
        Instance = this;
    }

    public void TakeNewMoney(int money)
    {
        moneyText.text = "+" + money;
    }
}
