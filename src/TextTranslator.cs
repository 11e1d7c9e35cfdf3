using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits beside a Text; key names its string in the language files.
/// </summary>
public class TextTranslator : MonoBehaviour
{
    public string key;

    void OnEnable()
    {
        UpdateText();
    }

    public void UpdateText()
    {
        GetComponent<Text>().text = Language.Get(key);
    }
}
