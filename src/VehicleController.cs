using UnityEngine;

public class VehicleController : MonoBehaviour
{
    public Color DefaultCarColor;
    public GameObject neonLightPoint;
    public GameObject stickerPointOne, stickerPointTwo;
    /// <summary>
    /// 1 while the car stands at the display spot, 0 in its garage place.
    /// </summary>
    public int y;
    /// <summary>
    /// The car's own garage place, which ResetCarForMM puts it back to.
    /// </summary>
    [HideInInspector]
    public Vector3 CarPosition, CarRotation;

    void Awake()
    {
        CarPosition = transform.position;
        CarRotation = transform.eulerAngles;
    }
}
