/*
 * Drives a two-step first-launch tutorial. Awake hides both panels and reads FirstTimeLaunch, and
 * Start shows the train-selection help while that flag is 0. Hiding that panel sets the flag and
 * opens the environment help.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.SimpleAndroidNotifications;


public class MainMenuHelp : MonoBehaviour
{
    int FirstTimeLaunch;
    public GameObject trainSelectionHelp;
    public GameObject EnvirmentHelp;
    void Awake()
    {
        trainSelectionHelp.SetActive(false);
        EnvirmentHelp.SetActive(false);
        FirstTimeLaunch = PlayerPrefs.GetInt("FirstTimeLaunch");
    }

    void Start()
    {
        if (FirstTimeLaunch == 0)
        {
            showTrainSelectionHelp();
        }
    }

    void Update()
    {
        
    }

    public void showTrainSelectionHelp()
    {
        trainSelectionHelp.SetActive(true);
    }

    public void showEnirmentHelp()
    {
        EnvirmentHelp.SetActive(true);
    }

    public void hideTrainSelectionHelp()
    {
        // The guard stops a repeated call from reopening the environment help once the first panel
        // is already hidden.
        if (trainSelectionHelp.activeSelf)
        {
            trainSelectionHelp.SetActive(false);
            PlayerPrefs.SetInt("FirstTimeLaunch", 1);
            showEnirmentHelp();
        }
    }

    public void hideEnirmentHelp()
    {
        EnvirmentHelp.SetActive(false);
    }
}
