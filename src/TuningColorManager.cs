/*
 * Holds only one static flag, shared by every instance and kept across scene loads.
 */
using UnityEngine;

public class TuningColorManager : MonoBehaviour
{
    public static bool isOnActiveCallCarColor;
}
