/*
 * Runs the weapon's six buttons: each button claims its own cooldown slot through Ready, and
 * Update counts all slots down by the scaled frame time.
 */
using UnityEngine;

/// <summary>
/// The weapon's skills. Each hits every enemy and boss within range of the player for ACK times its
/// multiplier, then waits out its cooldown; the dash moves the player along x.
/// </summary>
public class SkillManager : MonoBehaviour
{
    [Header("J U I O Super skillButton")]
    public float[] multiplier = { 1, 2, 0, 3, 6, 2.5f };
    public float[] coolTime = { 0.5f, 3, 2, 5, 15, 4 };
    public float range = 10, dashDistance = 20;
    /// <summary>
    /// A slot is ready at zero or below. Its value goes negative while idle and is reset only when
    /// it is used.
    /// </summary>
    private float[] waitTime = new float[6];
    void Update()
    {
        // Under timeScale 0 deltaTime is 0, so cooldowns stand still during a pause.
        for (int i = 0; i < waitTime.Length; i++)
        {
            waitTime[i] -= Time.deltaTime;
        }
    }
    public void Init_Attack()
    {
        waitTime = new float[6];
    }
    public void J_pugong()
    {
        Hit(0);
    }
    public void U_skill()
    {
        Hit(1);
    }
    public void I_Dash()
    {
        if (Ready(2))
        {
            Transform player = GameObject.FindWithTag("Player").transform;
            player.position = new Vector3(player.position.x + dashDistance, player.position.y, player.position.z);
        }
    }
    public void O_button()
    {
        Hit(3);
    }
    public void Super()
    {
        Hit(4);
    }
    public void skillButton()
    {
        Hit(5);
    }
    private bool Ready(int skill)
    {
        if (waitTime[skill] > 0)
        {
            return false;
        }
        waitTime[skill] = coolTime[skill];
        return true;
    }
    private void Hit(int skill)
    {
        if (!Ready(skill))
        {
            return;
        }
        GameObject player = GameObject.FindWithTag("Player");
        // With ACK 10, U deals 10 × 2 = 20 and skillButton deals 25.
        float damage = player.GetComponent<PlayerGrow>().ACK * multiplier[skill];
        foreach (string tag in new[] { "enemy", "Boss" })
        {
            foreach (GameObject target in GameObject.FindGameObjectsWithTag(tag))
            {
                // Inclusive: a target exactly 10 units away is hit.
                if (Vector3.Distance(target.transform.position, player.transform.position) <= range)
                {
                    target.GetComponent<Enemy>().TakeDamage(damage);
                }
            }
        }
    }
}
