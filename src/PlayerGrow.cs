using UnityEngine;

/// <summary>
/// The player's stats, their growth per level, the level, and the kills of this round.
/// </summary>
public class PlayerGrow : MonoBehaviour
{
    public float HP_max, ACK, Fang;
    public float HP_base, ACK_base, Fang_base;
    public int PlayerLevel;
    public int HuntCount;
    public void Init_Player()
    {
        HuntCount = 0;
    }
}
