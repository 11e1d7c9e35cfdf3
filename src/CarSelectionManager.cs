/*
 * Acts as a trigger volume around one showroom car. When an object tagged Player enters, it shows
 * the select button and records this car's id in a static field. Leaving the trigger hides the
 * button and resets the field.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSelectionManager : MonoBehaviour
{
    public int carId;
    /// <summary>
    /// Shared by every instance, so the trigger entered or exited last wins;
    /// SelectionMenu.selectCarButtonClick reads it.
    /// </summary>
    public static int selectedCar;
    public Button selectCarButton;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void OnTriggerEnter(Collider other)
    {
        Debug.Log("on trigger enter with car");
        if (other.CompareTag("Player"))
        {
            Debug.Log("Player collided with car " + carId);
            selectCarButton.gameObject.SetActive(true);
            selectedCar = carId;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        Debug.Log("on trigger exit with car");
        if (other.CompareTag("Player"))
        {
            Debug.Log("Player exited with car " + carId);
            selectCarButton.gameObject.SetActive(false);
            selectedCar = 0;
        }
    }
}
