using UnityEngine;

/// <summary>
/// On "Gameplay Handler": hides the on-screen game buttons and shows the game-over panel when the
/// race is lost.
/// </summary>
public class GameplayScript : MonoBehaviour {

    public GameObject gameButtons;
    public GameObject gameOverPanel;

    public void HideGameButtons()
    {
        gameButtons.SetActive(false);
    }

    public void ShowGameOver()
    {
        gameOverPanel.SetActive(true);
    }
}
