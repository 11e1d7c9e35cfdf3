/*
 * Tests drive the garage and gameplay scenes through Example.Run, just as console input would, and
 * judge the result from the "show" listing, component fields and PlayerPrefs. Every test first
 * clears PlayerPrefs and rebuilds the garage with one frame run. Static state carries over from
 * earlier tests in the same process, such as Language's strings, Time.time and
 * ColorManager.selectedColor. Run gives each call a fresh console writer so it returns only its
 * own output, and Shown, Find and Item build on it. Waits are counted in 0.1-second frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the example's garage from cleared PlayerPrefs and drives it with the example's commands.
/// </summary>
public class JobTests
{
    /// <summary>
    /// PlayerPrefs are cleared before Start so that the garage's first frame sees no saved values,
    /// which makes every test a first launch.
    /// </summary>
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        Example.Start();
    }

    static string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        // A fresh writer per call keeps earlier output out of the returned text. The console stays
        // redirected afterwards.
        Console.SetOut(output);
        foreach (string line in lines)
        {
            Example.Run(line);
        }
        return output.ToString();
    }

    /// <summary>
    /// The show line of the first active object of that name, or null when none is shown.
    /// </summary>
    static string Shown(string name)
    {
        // Lines are trimmed of their indentation and matched by exact name or by name plus a
        // space, so "Neon" never matches "Neon4 on". Show skips inactive subtrees, so null means
        // the object or one of its parents is hidden.
        return Run("show").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l == name || l.StartsWith(name + " "));
    }

    static void PickCar(int car)
    {
        // Opens vehicle selection, walks the worker to the car, presses select, then runs one more
        // frame.
        Run("SelectionMenu.NextClickMTV", "enter " + car, "SelectionMenu.selectCarButtonClick", "wait 0.1");
    }

    static T Find<T>() => Engine.All<T>().First();

    /// <summary>
    /// Items are picked by prefix and id because their child names, such as priceText, repeat in
    /// every item.
    /// </summary>
    static LockController Item(string prefix, int id) => Engine.All<LockController>().First(l => l.prefix == prefix && l.id == id);

    [Fact]
    public void GarageOpensOnTheMainMenuAndCoinLabelsFollowTheBalance()
    {
        Assert.NotNull(Shown("MainMenu"));
        Assert.NotNull(Shown("MMCamera"));
        foreach (string hidden in new[] { "Worker", "mobileJoystick", "VehicleSelCamera", "objectiveScreen", "ColorSelection", "PurchaseDialogue" })
        {
            Assert.Null(Shown(hidden));
        }
        // The coin labels are expected to change only after a frame has run.
        PlayerPrefs.SetInt("TotalCoins", 70);
        Run("wait 0.1");
        SelectionMenu menu = Find<SelectionMenu>();
        Assert.All(new[] { menu.totalCoinsMainMenu, menu.totalCoinsVehicleSelection, menu.totalCoinsEnvoimentSelection }, t => Assert.Equal("70", t.text));
    }

    [Fact]
    public void HelpChainsToTheEnvironmentHelpOnTheFirstLaunchOnly()
    {
        Assert.NotNull(Shown("trainSelectionHelp"));
        Run("MainMenuHelp.hideTrainSelectionHelp");
        Assert.Null(Shown("trainSelectionHelp"));
        Assert.NotNull(Shown("EnvirmentHelp"));
        Run("MainMenuHelp.hideEnirmentHelp");
        Assert.Null(Shown("EnvirmentHelp"));
        // The restart keeps PlayerPrefs, so the help that was dismissed must stay hidden.
        Example.Start();
        Assert.Null(Shown("trainSelectionHelp"));
    }

    [Fact]
    public void WalkingUpToACarAndSelectingItShowsOnlyThatCarOnDisplay()
    {
        Run("SelectionMenu.NextClickMTV");
        Assert.NotNull(Shown("objectiveScreen"));
        // The worker is expected at workerVehicleSelectionPosition.
        Assert.Equal("Worker at (0, 0, -6)", Shown("Worker"));
        Assert.NotNull(Shown("mobileJoystick"));
        Run("SelectionMenu.objectiveOkButton", "enter 2");
        Assert.Null(Shown("objectiveScreen"));
        Assert.NotNull(Shown("selectVehicleButton"));
        Run("exit 2");
        Assert.Null(Shown("selectVehicleButton"));
        Run("enter 2", "SelectionMenu.selectCarButtonClick");
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedVehicleNum"));
        Assert.NotNull(Shown("ColorSelection"));
        // The chosen car is expected at the display spot, while the other cars are expected
        // hidden.
        Assert.Equal("Car2 at (0, 0, 10)", Shown("Car2"));
        Assert.Null(Shown("Car0"));
        GameObject car = Find<MainMenuGarage>().CarArr[2];
        Assert.Equal(1, car.GetComponent<VehicleController>().y);
        // OldTyres[3] must be car 2's Tyre4: its parent is Wheel4 and its grandparent is the car.
        Assert.Equal("Tyre4", Find<MainMenuGarage>().OldTyres[3].name);
        Assert.Same(car.transform, Find<MainMenuGarage>().OldTyres[3].transform.parent.parent);
    }

    [Fact]
    public void ScreenMovesAndBackToTheGaragePutsEveryCarInItsPlace()
    {
        PickCar(2);
        Run("SelectionMenu.NextClickCTA");
        Assert.NotNull(Shown("AssetSelection"));
        Run("SelectionMenu.NextClickESelect");
        Assert.NotNull(Shown("EnvSelection"));
        // The ad stub's log line is the only sign that the ad was asked for.
        Assert.Contains("selection ad", Run("SelectionMenu.BackClickETA"));
        Assert.Null(Shown("EnvSelection"));
        Run("SelectionMenu.BackClickFromATC");
        Assert.NotNull(Shown("ColorSelection"));
        Assert.Equal("Worker at (3, 0, 8)", Shown("Worker"));
        Run("SelectionMenu.BackClickFromCTV");
        // The cars are expected back at x = -5 and x = 5, their places from BuildGarage, with the
        // 90-degree turn restored.
        Assert.Equal("Car0 at (-5, 0, 0)", Shown("Car0"));
        Assert.Equal("Car2 at (5, 0, 0)", Shown("Car2"));
        Assert.Equal(0, Find<MainMenuGarage>().CarArr[2].GetComponent<VehicleController>().y);
        Assert.Equal(90, Find<MainMenuGarage>().CarArr[2].transform.eulerAngles.y);
        Assert.Equal("Worker at (0, 0, -6)", Shown("Worker"));
        Run("SelectionMenu.BackClickVTM");
        Assert.NotNull(Shown("MainMenu"));
        Assert.Null(Shown("VehicleSelection"));
    }

    [Fact]
    public void ItemLocksShowPriceAndLockAndAFreeItemIsOwned()
    {
        PickCar(0);
        // Neon1 costs 1 * 50, and item 0 is free and counted as owned from the start.
        Assert.Equal("50", Item("Neon", 1).priceText.text);
        Assert.True(Item("Neon", 1).lockImage.activeSelf);
        Assert.False(Item("Neon", 0).lockImage.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Neon0"));
        Assert.Equal(0, PlayerPrefs.GetInt("Neon1"));
    }

    [Fact]
    public void BuyingANeonColourDeductsOnceLightsItAndKeepsItChosen()
    {
        // Neon4 costs 4 * 50 = 200, so 250 coins leave 50 after buying it, while NO first must
        // leave all 250.
        PlayerPrefs.SetInt("TotalCoins", 250);
        PickCar(0);
        Run("NeonContentHandler.ColorSelect 4");
        Assert.NotNull(Shown("PurchaseDialogue"));
        Run("SelectionMenu.NO");
        Assert.Equal(250, PlayerPrefs.GetInt("TotalCoins"));
        Run("NeonContentHandler.ColorSelect 4", "SelectionMenu.YES");
        Assert.Null(Shown("PurchaseDialogue"));
        Assert.Equal(50, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("Neon4 on", Shown("Neon4"));
        Assert.Equal("neonLightPoint material RGBA(1, 0, 0, 1)", Shown("neonLightPoint"));
        // Picking the free item is expected to bring back the car's default colour (1, 0.5, 0).
        Run("NeonContentHandler.ColorSelect 0", "SelectionMenu.NO");
        Assert.Equal(0, PlayerPrefs.GetInt("CarColor0"));
        Assert.Equal("Neon0 on", Shown("Neon0"));
        Assert.Equal("neonLightPoint material RGBA(1, 0.5, 0, 1)", Shown("neonLightPoint"));
    }

    [Fact]
    public void TooFewCoinsOpensTheInsufficientDialogueAndTakesNothing()
    {
        // 40 coins are fewer than the 50 that Neon1 costs.
        PlayerPrefs.SetInt("TotalCoins", 40);
        PickCar(0);
        Run("NeonContentHandler.ColorSelect 1");
        Assert.NotNull(Shown("InsufficentDialogue"));
        Assert.Null(Shown("PurchaseDialogue"));
        Run("SelectionMenu.OK");
        Assert.Null(Shown("InsufficentDialogue"));
        Assert.Equal(40, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("Neon0 on", Shown("Neon0"));
    }

    [Fact]
    public void ABoughtStickerShowsOnBothPointsAndTappingTheSavedOneDoesNothing()
    {
        PlayerPrefs.SetInt("TotalCoins", 300);
        PickCar(1);
        // Sticker 0 is free, yet selecting it leaves the sticker points hidden.
        Run("SelectionMenu.NextClickCTA", "wait 0.1", "StickerContentHandler.StickerSelect 0");
        Assert.Null(Shown("stickerPointOne"));
        // Sticker 2 costs 200, so 300 coins leave 100.
        Run("StickerContentHandler.StickerSelect 2", "SelectionMenu.YES");
        Assert.Equal("stickerPointOne sprite Sticker2", Shown("stickerPointOne"));
        Assert.Equal("stickerPointTwo sprite Sticker2", Shown("stickerPointTwo"));
        Assert.Equal(2, PlayerPrefs.GetInt("CarStickers1"));
        // Tapping the sticker that is already saved must open no dialogue and take no coins.
        Run("StickerContentHandler.StickerSelect 2");
        Assert.Null(Shown("PurchaseDialogue"));
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));
    }

    [Fact]
    public void PlayShowsLoadingLoadsTheGameplaySceneAndAsksForTheStartAd()
    {
        // The loading screen is expected at once, while the scene itself swaps only on the next
        // frame.
        Assert.Contains("start ad", Run("SelectionMenu.Play"));
        Assert.NotNull(Shown("LoadingScreen"));
        Run("wait 0.1");
        Assert.Null(Shown("Canvas"));
        Assert.NotNull(Shown("Vehicle"));
    }

    [Fact]
    public void RewardedVideoGivesNoReward()
    {
        Assert.Contains("no reward", Run("SelectionMenu.WatchVideoAd", "wait 0.1"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));
    }

    [Fact]
    public void SoundIsRestoredAtStartAndFlippedByTheButton()
    {
        // With SoundOn saved as 1, Music is expected at volume 0 and the SOff button shown.
        PlayerPrefs.SetInt("SoundOn", 1);
        Example.Start();
        Assert.Equal("Music volume 0", Shown("Music"));
        Assert.NotNull(Shown("SOff"));
        Run("SettingController.SoundController");
        Assert.Equal("Music volume 1", Shown("Music"));
        Assert.NotNull(Shown("SOn"));
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
    }

    [Fact]
    public void LanguageBarOpensOnceAndTheChosenLanguagesComeBackOnRestart()
    {
        Assert.Null(Shown("TranslationBar"));
        // Five frames pass, and on a first launch the bar must be up by then.
        Run("wait 0.5");
        Assert.NotNull(Shown("TranslationBar"));
        Run("TranslationController.TranslationClick ES", "TranslationController.TranslationSound 5");
        Assert.Equal("PlayText text \"Jugar\"", Shown("PlayText"));
        // A new process starts in English.
        Language.SwitchLanguage("EN");
        Example.Start();
        Run("wait 1");
        Assert.Null(Shown("TranslationBar"));
        Assert.Equal("PlayText text \"Jugar\"", Shown("PlayText"));
        Run("SelectionMenu.NextClickMTV", "enter 0");
        Assert.Equal("SelectText text \"Elegir este coche\"", Shown("SelectText"));
        Transform languages = Find<TranslationController>().LanguageContentTrans;
        Assert.True(languages.GetChild(5).GetComponent<UnityEngine.UI.Toggle>().isOn);
        // After the restart the language list is expected at x = -800.
        Assert.Equal(-800, languages.position.x);
        // An unknown code must keep Spanish and print no error.
        Assert.DoesNotContain("error", Run("TranslationController.TranslationClick XX"));
        Assert.Equal("SelectText text \"Elegir este coche\"", Shown("SelectText"));
    }

    [Fact]
    public void MenuColourPaintsBackgroundsAndOutlivesASceneLoad()
    {
        Run("ColorManager.colorCangeNow 0,0,1");
        Assert.Equal("BGs colour RGBA(0, 0, 1, 1)", Shown("BGs"));
        // The translucent background takes the chosen colour but keeps its own alpha.
        Assert.Equal("BGsTrans colour RGBA(0, 0, 1, 0.686)", Shown("BGsTrans"));
        Run("SelectionMenu.Play", "wait 0.1");
        // The colour is a static field, and Engine.Load does not reset statics.
        Assert.Equal(Color.blue, ColorManager.selectedColor);
    }

    [Fact]
    public void TruckHelpComesSevenSecondsInOnTheFirstRunOnly()
    {
        Run("SelectionMenu.Play", "wait 0.1");
        Assert.Null(Shown("Help"));
        // Seventy frames pass, and the help is expected after seven seconds.
        Run("wait 7");
        Assert.NotNull(Shown("Help"));
        Run("HelpController.Hide");
        Assert.Null(Shown("Help"));
        Example.Start();
        Run("SelectionMenu.Play", "wait 8");
        Assert.Null(Shown("Help"));
    }

    [Fact]
    public void GameplayTextsTakeTheSavedFont()
    {
        PlayerPrefs.SetInt("IsEnglishLanguage", 1);
        Run("SelectionMenu.Play", "wait 0.1");
        // With IsEnglishLanguage set to 1, the second font is expected.
        Assert.Equal("ScoreText text \"\" font Font1", Shown("ScoreText"));
    }

    [Fact]
    public void ScorePopUpHidesOnItsAnimationEvent()
    {
        Run("SelectionMenu.Play", "wait 0.1", "IncrementScoreHandler.HideIncScore");
        Assert.Null(Shown("IncScore"));
    }

    [Fact]
    public void ALineThatCannotBeCarriedOutIsAnsweredAndTheNextRuns()
    {
        // "fly away" names no type, "SelectionMenu.Nope" names no method, and "blue" cannot be
        // parsed as an int. Each line gets one "cannot run" answer, and "show" still runs after
        // them.
        string output = Run("fly away", "SelectionMenu.Nope", "NeonContentHandler.ColorSelect blue", "show");
        Assert.Equal(3, output.Split('\n').Count(l => l.StartsWith("cannot run")));
        Assert.Contains("Canvas", output);
    }
}
