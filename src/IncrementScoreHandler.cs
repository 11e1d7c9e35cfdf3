/*
 * HideIncScore deactivates the GameObject this component sits on.
 */
using UnityEngine;

public class IncrementScoreHandler : MonoBehaviour
{
    private void HideIncScore()
    {
        gameObject.SetActive(false);
    }
}
