using UnityEngine;

/// <summary>
/// Keeps the boss's HP from Start, and gives it back when the round starts again.
/// </summary>
public class BossBehavior : MonoBehaviour
{
    private float startHP;
    void Start()
    {
        startHP = GetComponent<Enemy>().HP;
    }
    public void Init_Boss()
    {
        GetComponent<Enemy>().HP = startHP;
    }
}
