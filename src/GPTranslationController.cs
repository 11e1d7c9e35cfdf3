/*
 * On start, sets each listed Text's font to the Fonts entry indexed by the saved IsEnglishLanguage
 * integer.
 */
using UnityEngine;
using UnityEngine.UI;

public class GPTranslationController : MonoBehaviour
{
    public Font[] Fonts;
    public Text[] Texts;
    void Start()
    {
        for (int i = 0; i < Texts.Length; i++)
        {
            Texts[i].font = Fonts[PlayerPrefs.GetInt("IsEnglishLanguage")];
        }
    }


}
