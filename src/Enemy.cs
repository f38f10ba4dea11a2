using UnityEngine;

/// <summary>
/// An enemy's HP and reward. At 0 HP it is removed, the player gets the kill and MoneyManager the
/// reward.
/// </summary>
public class Enemy : MonoBehaviour
{
    public float HP;
    public int money, power;
    public void TakeDamage(float damage)
    {
        HP -= damage;
        if (HP <= 0)
        {
            Destroy(gameObject);
            GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().HuntCount++;
            MoneyManager moneyManager = GameObject.FindWithTag("MainCamera").GetComponent<MoneyManager>();
            moneyManager.money += money;
            moneyManager.power += power;
        }
    }
}
