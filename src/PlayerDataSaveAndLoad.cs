using UnityEngine;

/// <summary>
/// Saves the kill count, and at Start loads into PlayerGrow what UIManager.Save and PlayerDataSave
/// stored.
/// </summary>
public class PlayerDataSaveAndLoad : MonoBehaviour
{
    void Start()
    {
        if (PlayerPrefs.HasKey("Level"))
        {
            PlayerGrow playerGrow = GetComponent<PlayerGrow>();
            playerGrow.PlayerLevel = PlayerPrefs.GetInt("Level");
            playerGrow.HP_max = PlayerPrefs.GetFloat("HP_max");
            playerGrow.ACK = PlayerPrefs.GetFloat("ACK");
            playerGrow.Fang = PlayerPrefs.GetFloat("Fang");
            playerGrow.HuntCount = PlayerPrefs.GetInt("HuntCount");
        }
    }
    public void PlayerDataSave()
    {
        PlayerPrefs.SetInt("HuntCount", GetComponent<PlayerGrow>().HuntCount);
    }
}
