using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// UI buttons forward to the SkillManager on the object tagged "Wuqi", which is looked up once in
/// Start.
/// </summary>
public class UseSkill : MonoBehaviour
{
    private GameObject skill;
    // Start is called before the first frame update
    void Start()
    {
        skill = GameObject.FindWithTag("Wuqi");
    }
    public void J()
    {
        skill.GetComponent<SkillManager>().J_pugong();
    }
    public void U()
    {
        skill.GetComponent<SkillManager>().U_skill();

    }
    public void I()
    {
        if (PlayerPrefs.GetString("Player") == "ZXB")
        {
            skill.GetComponent<SkillManager>().skillButton();
        }
        else
        {
            skill.GetComponent<SkillManager>().I_Dash();
        }

    }
    public void O()
    {
        skill.GetComponent<SkillManager>().O_button();
    }
    public void Super()
    {
        skill.GetComponent<SkillManager>().Super();
    }
}
