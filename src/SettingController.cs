/*
 * Toggles sound on and off. At start it finds every AudioSource, sets all their volumes to 1 or 0
 * from the SoundOn preference, and shows the matching icon. SoundController flips the flag, icons,
 * volumes and saved value together.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingController : MonoBehaviour
{
	public GameObject SOn, SOff;
	AudioSource[] audioSourceArr;
	bool isSoundOn;
	public GameObject AudioListenerGO;
	// Use this for initialization
	void Start ()
	{
		// Sources created after Start are not in this array, so later toggles leave them
		// untouched.
		audioSourceArr = FindObjectsOfType<AudioSource>();
		SOn.SetActive (false);
		SOff.SetActive (false);

		// SoundOn is inverted: 0, which is also the default for a missing key, means sound on, and
		// 1 means off.
		if (PlayerPrefs.GetInt ("SoundOn") == 0) {
			SOn.SetActive (true);
			isSoundOn = true;
            for (int i = 0; i < audioSourceArr.Length; i++)
            {
                audioSourceArr[i].volume = 1;
            }
		} else {
			SOff.SetActive (true);
			isSoundOn = false;
            for (int i = 0; i < audioSourceArr.Length; i++)
            {
                audioSourceArr[i].volume = 0;
            }
		}
	}
    
    public void SoundController(){
		SOn.SetActive (false);
		SOff.SetActive (false);
		if (isSoundOn == false) {
            for (int i = 0; i < audioSourceArr.Length; i++)
            {
                audioSourceArr[i].volume = 1;
            }
            isSoundOn = true;
			SOn.SetActive (true);
			PlayerPrefs.SetInt ("SoundOn",0);
		} else {
			isSoundOn = false;
			SOff.SetActive (true);
			PlayerPrefs.SetInt ("SoundOn", 1);
            for (int i = 0; i < audioSourceArr.Length; i++)
            {
                audioSourceArr[i].volume = 0;
            }
        }
    }
}
