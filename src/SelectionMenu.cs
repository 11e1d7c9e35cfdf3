/*
 * Controls the garage menus. It switches which panels, cameras, worker avatar and joystick are
 * active as the player moves between the main menu and the vehicle, colour, asset and environment
 * selection screens, and then starts gameplay loading. Every frame it keeps three coin labels in
 * sync with TotalCoins. It also hosts the shared purchase flow: a content handler stores the
 * tapped item and its parent in SelectedObj and SelectedObjContent and opens a dialogue, and YES,
 * NO or OK then buys the item or only refreshes that content.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectionMenu : MonoBehaviour
{
    public Text totalCoinsMainMenu, totalCoinsEnvoimentSelection, totalCoinsVehicleSelection;
    /// <summary>
    /// Set by content handlers when an item is tapped; YES, NO and OK each check them before use.
    /// </summary>
    [HideInInspector]
    public GameObject SelectedObj, SelectedObjContent;
    public GameObject selectVehicleButton;
    public GameObject PurchaseDialogue, InsufficentDialogue;
    public GameObject Worker,WorkerCamera;
    public GameObject mobileJoystick;
    public LoadingSpin LoadingScript;
    public Transform workerVehicleSelectionPosition;
    public Transform workerColorSelectionPosition;
    public GameObject objectiveScreen;
    public ColorManager gamePlayColor;
    public GameObject BlackOut,MainMenu;
    public GameObject VehicleSelection;
    public GameObject AssetSelection;
    public GameObject EnvSelection;
    public GameObject ColorSelection;
    public MainMenuGarage mmGarage;
    public Transform vehicleSelTransforn;
    public GameObject VehicleSelCamera;
    public GameObject ColorObjects;
    public GameObject MMCamera;
    [HideInInspector]
    public int tCoins;
    /// <summary>
    /// Set true by NextClickVTC, NextClickCTA and BackClickETA, and false by OnEnable and the other
    /// navigation methods.
    /// </summary>
    public bool isVehicleSelection;
    /// <summary>
    /// Each time this object is enabled, it restores normal time scale and returns to the main-menu
    /// layout. All selection panels, the worker, joystick and their cameras are hidden, and any
    /// open dialogue is closed.
    /// </summary>
    void OnEnable(){
        
        Time.timeScale = 1f;

        isVehicleSelection = false;
        BlackOut.SetActive(true);
        MainMenu.SetActive(true);
        objectiveScreen.SetActive(false);
        Worker.SetActive(false);
        mobileJoystick.SetActive(false);
        WorkerCamera.SetActive(false);
        VehicleSelection.SetActive(false);
        AssetSelection.SetActive(false);
        ColorSelection.SetActive(false);
        EnvSelection.SetActive(false);
        ColorObjects.SetActive(false);
        VehicleSelCamera.SetActive(false);
        MMCamera.SetActive(true);
        ResetDialogues();
        ResetCoins();
    }

    /// <summary>
    /// Re-reads TotalCoins every frame, so changes such as LockController.Purchased show without an
    /// explicit refresh.
    /// </summary>
    void Update(){
        ResetCoins();
    }
    
    public void WatchVideoAd()
    {
        AdInitializer.ShowUnityAdIncentivized();
    }

    private void ResetCoins()
    {
        tCoins = PlayerPrefs.GetInt("TotalCoins");
        totalCoinsMainMenu.text = tCoins.ToString();
        totalCoinsVehicleSelection.text = tCoins.ToString();
        totalCoinsEnvoimentSelection.text = tCoins.ToString();
    }

    /// <summary>
    /// Purchased runs first, so the item is paid for and unlocked before its handler saves it as
    /// the car's choice. The handler then refreshes its view, and finally the dialogues close and
    /// the coin labels update.
    /// </summary>
    public void YES(){
        if(SelectedObj){
            SelectedObj.GetComponent<LockController>().Purchased();
        }
        if (SelectedObjContent) {
            SelectedObjContent.GetComponent<ContentHandler>().RefreshAfterPurchase(SelectedObj);
            SelectedObjContent.GetComponent<ContentHandler>().RefreshIgnorePurchase();
        }
        ResetValues();
    }

    public void ResetValues() {
        ResetCoins();
        ResetDialogues();
    }
    
    /// <summary>
    /// NO and OK behave the same: the content handler re-selects the saved item, then the dialogues
    /// close without any purchase.
    /// </summary>
    public void NO(){
        if (SelectedObjContent != null) {
            SelectedObjContent.GetComponent<ContentHandler>().RefreshIgnorePurchase();
        }
        ResetDialogues();
    }

    public void OK(){
        if (SelectedObjContent != null) {
            SelectedObjContent.GetComponent<ContentHandler>().RefreshIgnorePurchase();
        }
        ResetDialogues();
    }
    

    /// <summary>
    /// Checks activeSelf first, so with no dialogue open nothing changes.
    /// </summary>
    private void ResetDialogues(){
        if(PurchaseDialogue.activeSelf){
            PurchaseDialogue.SetActive(false);
        }
        if(InsufficentDialogue.activeSelf){
            InsufficentDialogue.SetActive(false);
        }
    }

    /// <summary>
    /// Moves from the main menu to vehicle selection and shows the objective screen and worker. The
    /// select button stays hidden until a CarSelectionManager trigger shows it.
    /// </summary>
    public void NextClickMTV(){
        BlackOut.SetActive(true);
        MainMenu.SetActive(false);
        MMCamera.SetActive(false);
        objectiveScreen.SetActive(true);
        AssetSelection.SetActive(false);
        selectVehicleButton.SetActive(false);
        setWorkerForVehicleSelection();
        VehicleSelection.SetActive(true);
    }

    /// <summary>
    /// Enters colour selection for the car saved in SelectedVehicleNum. Only that car stays active,
    /// moved to vehicleSelTransforn, and the last-used content handler re-inits.
    /// </summary>
    public void NextClickVTC(){
        BlackOut.SetActive(true);
        EnvSelection.SetActive(false);
        VehicleSelection.SetActive(false);
        AssetSelection.SetActive(false);
        ColorSelection.SetActive(true);
        setWorkerForColorSelection();
        MainMenu.SetActive(false);
        MMCamera.SetActive(false);
        ColorObjects.SetActive(true);
        isVehicleSelection = true;
        if (SelectedObjContent)
        {
            SelectedObjContent.GetComponent<ContentHandler>().InitContent();
        }
        VehicleSelCamera.SetActive(true);
        int CI = PlayerPrefs.GetInt("SelectedVehicleNum");
        for (int i = 0; i < mmGarage.CarArr.Length; i++)
        {
            if (i == CI)
            {
                mmGarage.CarArr[i].SetActive(true);
                mmGarage.CarArr[i].GetComponent<VehicleController>().y =1;
                mmGarage.CarArr[i].transform.position = vehicleSelTransforn.position;
            }
            else
            {
                mmGarage.CarArr[i].SetActive(false);
            }
        }
        // Fills OldTyres slots 0 to 3 from the first child of the selected car's children 1 to 4.
        // Each of those four children needs a child of its own.
        for (int i = 1; i <= 4; i++)
        {
            mmGarage.OldTyres[i - 1] = mmGarage.CarArr[CI].transform.GetChild(i).GetChild(0).gameObject;
        }
    }

    /// <summary>
    /// Moves from colour to asset selection, hiding the worker and joystick while keeping the
    /// vehicle camera on and setting the TuningColorManager flag.
    /// </summary>
    public void NextClickCTA(){
        BlackOut.SetActive(true);        
        EnvSelection.SetActive(false);
        VehicleSelection.SetActive(false);
        AssetSelection.SetActive(true);
        VehicleSelCamera.SetActive(true);
        ColorSelection.SetActive(false);
        Worker.SetActive(false);
        mobileJoystick.SetActive(false);
        WorkerCamera.SetActive(false);
        MainMenu.SetActive(false);
        MMCamera.SetActive(false);
        ColorObjects.SetActive(false);
        TuningColorManager.isOnActiveCallCarColor = true;
        isVehicleSelection = true;
        
        

	}
    /// <summary>
    /// Opens environment selection and turns the vehicle camera off.
    /// </summary>
    public void NextClickESelect(){
        BlackOut.SetActive(true);
        EnvSelection.SetActive(true);
        AssetSelection.SetActive(false);
        MainMenu.SetActive(false);
        VehicleSelCamera.SetActive(false);
        isVehicleSelection = false;
    }



    /// <summary>
    /// Starts gameplay loading through LoadingSpin and then requests an ad; the chosen vehicle is
    /// already stored in PlayerPrefs.
    /// </summary>
    public void Play(){        
        Debug.Log("Env selected Vehicle " + PlayerPrefs.GetInt("SelectedVehicleNum"));
        BlackOut.SetActive(true);
        LoadingScript.GamePlayLoading();
        AdInitializer.ShowStartButtonPressAdd();
    }
    
    /// <summary>
    /// Returns from environment to asset selection and requests an ad.
    /// </summary>
    public void BackClickETA(){
        BlackOut.SetActive(true);
        EnvSelection.SetActive(false);
        AssetSelection.SetActive(true);
        MainMenu.SetActive(false);
        VehicleSelCamera.SetActive(true);
        isVehicleSelection = true;

       AdInitializer.ShowSelectionScreenEntredAd();
    }

	/// <summary>
	/// Returns from asset to colour selection; the cars stay where NextClickVTC placed them.
	/// </summary>
	public void BackClickFromATC(){
        TuningColorManager.isOnActiveCallCarColor = true;
        BlackOut.SetActive(true);
        EnvSelection.SetActive(false);
        AssetSelection.SetActive(false);
        ColorSelection.SetActive(true);         
        MainMenu.SetActive(false);
        VehicleSelCamera.SetActive(false);
        setWorkerForColorSelection();
        ColorObjects.SetActive(true);
        isVehicleSelection = false;
    }

    /// <summary>
    /// Returns from colour to vehicle selection. ResetCarForMM restores every car to its showroom
    /// pose before the worker is placed again.
    /// </summary>
    public void BackClickFromCTV(){

        TuningColorManager.isOnActiveCallCarColor = true;
        BlackOut.SetActive(true);
        selectVehicleButton.SetActive(false);
        EnvSelection.SetActive(false);
        ColorSelection.SetActive(false);
        VehicleSelection.SetActive(true);
        ResetCarForMM();
        MainMenu.SetActive(false);
        VehicleSelCamera.SetActive(false);
        ColorObjects.SetActive(false);
        isVehicleSelection = false;
        setWorkerForVehicleSelection();
    }

    /// <summary>
    /// Returns from vehicle selection to the main menu, turning off the worker, joystick and worker
    /// camera.
    /// </summary>
    public void BackClickVTM(){
        BlackOut.SetActive(true);
        EnvSelection.SetActive(false);
        AssetSelection.SetActive(false);
        VehicleSelection.SetActive(false);
        Worker.SetActive(false);
        WorkerCamera.SetActive(false);
        mobileJoystick.SetActive(false);
        MainMenu.SetActive(true);
        VehicleSelCamera.SetActive(false);
        MMCamera.SetActive(true);
        
        isVehicleSelection = false;
    }

    /// <summary>
    /// Reactivates all cars, including those NextClickVTC hid, and puts each back at the
    /// CarPosition and CarRotation held on its VehicleController.
    /// </summary>
    private void ResetCarForMM()
    {
        for (int i = 0; i < mmGarage.CarArr.Length; i++)
        {
            mmGarage.CarArr[i].SetActive(true);
            mmGarage.CarArr[i].transform.position = mmGarage.CarArr[i].GetComponent<VehicleController>().CarPosition;
            mmGarage.CarArr[i].transform.eulerAngles = mmGarage.CarArr[i].GetComponent<VehicleController>().CarRotation;
            mmGarage.CarArr[i].GetComponent<VehicleController>().y = 0;
        }
    }

    /// <summary>
    /// Saves the car id last recorded by a CarSelectionManager trigger as SelectedVehicleNum, then
    /// enters colour selection for it. The id is 0 if the player has already left the trigger.
    /// </summary>
    public void selectCarButtonClick()
    {
        Debug.Log("select this car having index : " + CarSelectionManager.selectedCar);
        PlayerPrefs.SetInt("SelectedVehicleNum", CarSelectionManager.selectedCar);
        NextClickVTC();
    }

    /// <summary>
    /// Shows the worker, its camera and the joystick at the colour-selection marker's local
    /// position and angles.
    /// </summary>
    private void setWorkerForColorSelection()
    {
        Debug.Log("in worker color selection" + workerColorSelectionPosition);
        WorkerCamera.SetActive(true);
        Worker.SetActive(true);
        mobileJoystick.SetActive(true);
        Worker.transform.localPosition = workerColorSelectionPosition.localPosition;
        Worker.transform.eulerAngles = workerColorSelectionPosition.localEulerAngles;
        Debug.Log("in worker color selection" + Worker.transform.eulerAngles);

    }
    private void setWorkerForVehicleSelection()
    {
        Debug.Log("in worker vehicle selection" + workerVehicleSelectionPosition);
        WorkerCamera.SetActive(true);
        Worker.SetActive(true);
        Worker.transform.localPosition = workerVehicleSelectionPosition.localPosition;
        mobileJoystick.SetActive(true);
        Worker.transform.eulerAngles = workerVehicleSelectionPosition.localEulerAngles;
        Debug.Log("in worker vehicle selection" + Worker.transform.eulerAngles);
    }

    public void objectiveOkButton()
    {
        objectiveScreen.SetActive(false);
    }
}
