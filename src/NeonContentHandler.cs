/*
 * Handles the neon-colour picker for the tuning screen as a ContentHandler that SelectionMenu
 * drives. InitContent selects and scrolls to the toggle saved under CarColor plus the selected
 * vehicle number. ColorSelect does one of two things: for a locked colour, it has SelectionMenu
 * open the purchase or insufficient-coins dialogue; for an owned colour, it saves and applies it.
 * RefreshColors maps indices 0 to 9 to a colour on the car's neon light point, with index 0 being
 * the car's own default colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class NeonContentHandler : ContentHandler
{
    public RectTransform T;
    public SelectionMenu sMenu;
    // Start is called before the first frame update
    void Start() {
        StartColor();
    }

    public void StartColor()
    {
        InitContent();
    }

    public override void InitContent()
    {
        T = GetComponent<RectTransform>();
        int selectedCar = PlayerPrefs.GetInt("SelectedVehicleNum");
        int carColor = PlayerPrefs.GetInt("CarColor" + selectedCar);
        if (!transform.GetChild(carColor).GetComponent<Toggle>().isOn)
        {
            transform.GetChild(carColor).GetComponent<Toggle>().isOn = true;
        }
        // Shifts the strip 200 units left per index, offset by 1.5. For example, colour 0 gives x
        // 300 and colour 4 gives x -500.
        T.anchoredPosition = new Vector2((carColor - 1.5f) * -200, T.anchoredPosition.y);
    }

    public void ColorSelect(int cnum)
    {
        ColorLockController(transform.GetChild(cnum).gameObject, cnum);
    }
    private void ColorLockController(GameObject obj, int cNum)
    {
        // Stored on the menu so its YES, NO and OK handlers know which item and which content
        // handler to refresh.
        sMenu.SelectedObj = obj;
        sMenu.SelectedObjContent = obj.transform.parent.gameObject;
        int TCoins = PlayerPrefs.GetInt("TotalCoins");
        if (obj.GetComponent<LockController>().isLock)
        {
            if (TCoins >= obj.GetComponent<LockController>().price)
            {
                sMenu.PurchaseDialogue.SetActive(true);
            }
            else
            {
                sMenu.InsufficentDialogue.SetActive(true);
            }
        }
        else
        {
            // An owned colour is applied and saved as soon as it is picked.
            PlayerPrefs.SetInt("CarColor" + PlayerPrefs.GetInt("SelectedVehicleNum"), cNum);
            RefreshColors(cNum);
        }
    }

    public void RefreshColors(int cNum)
    {
        int selectedCar = PlayerPrefs.GetInt("SelectedVehicleNum");
        Color defaultColor =  sMenu.mmGarage.CarArr[selectedCar].GetComponent<VehicleController>().DefaultCarColor;
        AssignColor(cNum, defaultColor, 0);
        AssignColor(cNum, Color.green, 1);
        AssignColor(cNum, Color.blue, 2);
        AssignColor(cNum, Color.white, 3);
        AssignColor(cNum, Color.red, 4);
        AssignColor(cNum, Color.yellow, 5);
        AssignColor(cNum, Color.cyan, 6);
        AssignColor(cNum, Color.magenta, 7);
        AssignColor(cNum, Color.grey, 8);
        AssignColor(cNum, Color.black, 9);
    }

    private void AssignColor(int selectedColorNum, Color color, int colorIndex)
    {
        int selectedCar = PlayerPrefs.GetInt("SelectedVehicleNum");
        if(selectedColorNum == colorIndex)
        {
            // Writes sharedMaterial, so every renderer using that material changes colour as well.
            sMenu.mmGarage.CarArr[selectedCar].GetComponent<VehicleController>().neonLightPoint.GetComponent<MeshRenderer>().sharedMaterial.color = color;

        }
    }

    public override void RefreshIgnorePurchase()
    {
        InitContent();
    }

    public override void RefreshAfterPurchase(GameObject o)
    {
        int selectedCar = PlayerPrefs.GetInt("SelectedVehicleNum");
        // The item's LockController id is saved as the colour, and InitContent then uses it as a
        // child index, so each id must match the item's position under this object.
        PlayerPrefs.SetInt("CarColor" + selectedCar, o.GetComponent<LockController>().id);

        InitContent();
        RefreshColors(PlayerPrefs.GetInt("CarColor" + selectedCar));

    }
}
