/*
 * Ends the run when any collider enters this trigger: the static crash flag, cleared in Awake each
 * scene, is set; survival has EnduranceSpawner record the score, campaign sets gGameOver, then
 * GameOver loads.
 */
using UnityEngine;

public class CrashSensor : MonoBehaviour
{
    public static bool crash;
    // Use this for initialization
    void Awake()
    {
        crash = false;
    }

    void OnTriggerEnter(Collider collider)
    {
        Debug.Log("Player Crashed");
        crash = true;

        if (MenuManager.gameMode == MenuManager.GameMode.survival)
        {
            GameObject gameState = GameObject.FindWithTag("GameState");
            gameState.GetComponent<EnduranceSpawner>().ShowScore();
            Application.LoadLevel("GameOver");
        }
        else
        {
            CoCGameState.gameState = CoCGameState.GameState.gGameOver;
            Application.LoadLevel("GameOver");
        }
    }
}
