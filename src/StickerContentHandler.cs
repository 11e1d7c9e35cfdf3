/*
 * Handles the sticker picker for the tuning screen as a ContentHandler that SelectionMenu drives.
 * InitContent selects and scrolls to the toggle saved under CarStickers plus the selected vehicle
 * number. StickerSelect ignores the current sticker. For a locked sticker it opens the purchase or
 * insufficient-coins dialogue, and for an owned one it applies and saves it. changeSticker puts
 * the chosen sprite on both sticker points of the selected garage car.
 */
using UnityEngine;
using UnityEngine.UI;

public class StickerContentHandler : ContentHandler
{
    public Sprite[] stickerArray;
    public RectTransform T;
    public SelectionMenu sMenu;

    /// <summary>
    /// Activates both sticker points before assigning the sprite, so points that start hidden
    /// appear after the first pick; index must lie within stickerArray.
    /// </summary>
    public void changeSticker(int index)
    {
        int selectedCar = PlayerPrefs.GetInt("SelectedVehicleNum");
        VehicleController selectedCarController = sMenu.mmGarage.CarArr[selectedCar].GetComponent<VehicleController>();
        GameObject stickerOne = selectedCarController.stickerPointOne;
        GameObject stickerTwo = selectedCarController.stickerPointTwo;
        stickerOne.SetActive(true);
        stickerTwo.SetActive(true);
        stickerOne.GetComponent<SpriteRenderer>().sprite = stickerArray[index];
        stickerTwo.GetComponent<SpriteRenderer>().sprite = stickerArray[index];
    }
    // Start is called before the first frame update
    void Start()
    {
        InitContent();
    }

    public override void InitContent()
    {
        T = GetComponent<RectTransform>();
        int selectedCar = PlayerPrefs.GetInt("SelectedVehicleNum");
        int carSticker = PlayerPrefs.GetInt("CarStickers" + selectedCar);
        if (!transform.GetChild(carSticker).GetComponent<Toggle>().isOn)
        {
            transform.GetChild(carSticker).GetComponent<Toggle>().isOn = true;
        }
        // Uses the same scroll rule as the neon strip: 200 units per index, offset 1.5. For
        // example, sticker 2 gives x -100.
        T.anchoredPosition = new Vector2((carSticker - 1.5f) * -200, T.anchoredPosition.y);
    }

    public void StickerSelect(int tnum)
    {
        // Tapping the current sticker again is ignored.
        int carSticker = PlayerPrefs.GetInt("CarStickers" + PlayerPrefs.GetInt("SelectedVehicleNum"));
        if (tnum != carSticker)
        {
            StickerLockController(transform.GetChild(tnum).gameObject, tnum);
        }
    }
    private void StickerLockController(GameObject obj, int tNum)
    {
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
            int selectedCar = PlayerPrefs.GetInt("SelectedVehicleNum");
            changeSticker(tNum);
            PlayerPrefs.SetInt("CarStickers" + selectedCar,tNum);
        }
    }

    public override void RefreshIgnorePurchase()
    {
        InitContent();
    }

    /// <summary>
    /// Unlike the neon handler, it does not call InitContent here; SelectionMenu.YES calls
    /// RefreshIgnorePurchase right after, and that does.
    /// </summary>
    public override void RefreshAfterPurchase(GameObject o)
    {
        int selectedCar = PlayerPrefs.GetInt("SelectedVehicleNum");
        PlayerPrefs.SetInt("CarStickers" + selectedCar, o.GetComponent<LockController>().id);
        changeSticker(o.GetComponent<LockController>().id);
        // Re-read only for the log line below.
        int carSticker = PlayerPrefs.GetInt("CarStickers" + selectedCar); 
        Debug.Log("carNum " + selectedCar + " StickerNum " + carSticker);
    }
}
