/*
 * Recolours two sets of UI images with one colour: the first set takes it exactly, and the second
 * keeps its RGB with a fixed partial alpha. The colour is also kept in a static field.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorManager : MonoBehaviour
{
    public Image[] BGs;
    public Image[] BGsTrans;
    public Color cOne, cTwo, cThree, cFour, cFive, cSix;

    public static Color selectedColor = Color.black;

    public void colorCangeNow(Color newColor)
    {
        Debug.Log("colorCangeNow");

        for (int i = 0; i < BGs.Length; i++)
        {
            BGs[i].color = newColor;
        }
        for (int i = 0; i < BGsTrans.Length; i++)
        {
            BGsTrans[i].color = new Color(newColor.r, newColor.g, newColor.b, 0.6862745f);
        }
        selectedColor = newColor;

    }
}
