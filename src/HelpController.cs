/*
 * Hides the help panel, then after seven seconds shows it only while the FirstTimeTruck flag is 0,
 * setting the flag; Show is invoked by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HelpController : MonoBehaviour
{
    public GameObject Help;
    void Start()
    {
        Help.SetActive(false);
        Invoke("Show", 7f);
    }

    void Show()
    {
        if (PlayerPrefs.GetInt("FirstTimeTruck") == 0)
        {
            PlayerPrefs.SetInt("FirstTimeTruck", 1);
            Help.SetActive(true);
        }
        else
        {
            Help.SetActive(false);
        }

    }

    public void Hide() {
        Help.SetActive(false);
    }
}
