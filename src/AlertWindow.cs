/*
 * Awake stores this popup as the one instance and hides it; Show fills in localized text for a key
 * and reveals it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlertWindow : MonoBehaviour
{
    private static AlertWindow Instance;
    public Text messageText;

    void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    public static void Show(string key)
    {
        Instance.messageText.text = XLocalization.Get(key);
        Instance.gameObject.SetActive(true);
    }
}
