using UnityEngine;

public class spash : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject Menu;
    void Start()
    {
        Screen.fullScreen = false;
        // The menu shows at once, and the splash object is removed after 3 seconds.
        Destroy(gameObject, 3);
        Menu.SetActive(true);
    }

}
