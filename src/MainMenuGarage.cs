using UnityEngine;

public class MainMenuGarage : MonoBehaviour
{
    public GameObject[] CarArr;
    /// <summary>
    /// The tyres of the car on display, filled by SelectionMenu.NextClickVTC.
    /// </summary>
    public GameObject[] OldTyres = new GameObject[4];
}
