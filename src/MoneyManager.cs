using UnityEngine;

/// <summary>
/// The money and power that level-ups cost, saved to and loaded from PlayerPrefs.
/// </summary>
public class MoneyManager : MonoBehaviour
{
    public int money, power;
    void Start()
    {
        if (PlayerPrefs.HasKey("Money"))
        {
            money = PlayerPrefs.GetInt("Money");
            power = PlayerPrefs.GetInt("Power");
        }
    }
    public void SaveMoney()
    {
        PlayerPrefs.SetInt("Money", money);
        PlayerPrefs.SetInt("Power", power);
    }
}
