/*
 * Shows the loading screen, then asks for the gameplay scene, which swaps in on the next frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingSpin : MonoBehaviour
{
    public GameObject LoadingScreen;

    public void GamePlayLoading()
    {
        LoadingScreen.SetActive(true);
        SceneManager.LoadScene("GamePlay");
    }
}
