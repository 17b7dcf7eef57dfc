using UnityEngine;
using UnityEngine.SceneManagement;

public class scriptCredit : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Any key returns to the main menu.
        if (Input.anyKeyDown)
        {
            SceneManager.LoadScene("menuPrincipal");
        }
    }
}
