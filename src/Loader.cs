using UnityEngine;
using UnityEngine.SceneManagement;

public class Loader : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // A missing key reads as 0, so only the very first launch goes to the tutorial; the flag
        // is set before the load.
        if (PlayerPrefs.GetInt("FirstTime") == 0)
        {
            PlayerPrefs.SetInt("FirstTime", 1);
            SceneLoader.Instance.LoadScene2("Tutorial");
        }
        else
            SceneLoader.Instance.LoadScene2("Classic");
    }
}
