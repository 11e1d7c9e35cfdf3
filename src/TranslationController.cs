/*
 * Controls the language menu. A text language is applied by switching Language and asking every
 * TextTranslator on an active Text to update. The chosen text language and sound index are stored
 * in PlayerPrefs. On the first run, the translation bar appears after half a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class TranslationController : MonoBehaviour
{
    public Text MTextLabel;
    public Image MCountryImage;
    public Sprite[] CountryImage;
    public Font[] Fonts;
    public Text[] Texts;
    public GameObject blackout;
    public Transform LanguageContentTrans;
    public BusSoundController SoundHandler;
    public GameObject TranslationBar;

    
    /// <summary>
    /// Each enable switches to EN and then to the saved text language, and re-selects the saved
    /// sound toggle.
    /// </summary>
    void OnEnable() {
        ChangeLanguageTo("EN");
        ResetLanguages();

    }

    private void Start()
    {
        if (PlayerPrefs.GetInt("forfirsttime") == 0)
        {
            // Any non-zero value marks the bar as already shown.
            PlayerPrefs.SetInt("forfirsttime", 100);
            Invoke("ShowTranslationBar", 0.5f);
        }
       

    }

    void ShowTranslationBar() { 
        TranslationBar.SetActive(true);
    }
 
    void ChangeLanguageTo(string newLanguage)
    {
        Language.SwitchLanguage(newLanguage);
        Text[] objs = FindObjectsOfType<Text>();
        for (var i = 0; i < objs.Length; i++)
        {
            if (objs[i].gameObject.GetComponent<TextTranslator>() != null)
            {
                objs[i].gameObject.GetComponent<TextTranslator>().UpdateText();
            }
        }
    }

    public void TranslationClick(string lan)
    {
        PlayerPrefs.SetString("LanguageText", lan);
        ChangeLanguageTo(lan);
        if (blackout)
            blackout.SetActive(true);

    }
    public void TranslationSound(int Num)
    {
        PlayerPrefs.SetInt("LanguageSound", Num);
    }

    void PlayNationalSounds()
    {


    }

    void ResetLanguages(){
        int soundNum = PlayerPrefs.GetInt("LanguageSound");
        string textLanguage = PlayerPrefs.GetString("LanguageText");
        ChangeLanguageTo(textLanguage);

        // The saved sound index picks a child toggle under LanguageContentTrans. For index 4 and
        // above, the list is moved to world x -800.
        LanguageContentTrans.GetChild(soundNum).gameObject.GetComponent<Toggle>().isOn = true;
        if (soundNum >= 4) {
            LanguageContentTrans.position = new Vector3(-800,LanguageContentTrans.position.y,LanguageContentTrans.position.z);
        }
       
    }
    

}
