using UnityEngine;

/// <summary>
/// The level's HUD: score, lives bar, bomb count, the points just won and the game-over and win panels.
/// </summary>
public class GameHUD : MonoBehaviour
{
    static GameHUD instance = null;

    [SerializeField]
    private UILabel scoreLabel;
    [SerializeField]
    private UILabel bombLabel;
    [SerializeField]
    private UILabel pointsLabel;
    [SerializeField]
    private UISprite lifeBar;
    [SerializeField]
    private GameObject gameOverPanel;
    [SerializeField]
    private GameObject winPanel;

    private bool won = false;

    public static GameHUD Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<GameHUD> ();
            }
            return instance;
        }
    }

    /// <summary>
    /// True once the level's last fight zone has ended.
    /// </summary>
    public bool Won {
        get {
            return won;
        }
    }

    public void UpdateScore () {
        scoreLabel.text = GameManager.Instance.Score.ToString ();
    }

    public void UpdateBombCount () {
        bombLabel.text = GameManager.Instance.Bomb.ToString ();
    }

    public void UpdateHealthBar () {
        lifeBar.fillAmount = (float)GameManager.Instance.Life / GameManager.Instance.MaxLife;
    }

    public void AddScore (int amount) {
        pointsLabel.text = "+" + amount;
    }

    public void GameOver () {
        ShowEndPanel (gameOverPanel);
    }

    public void Win () {
        won = true;
        ShowEndPanel (winPanel);
    }

    void ShowEndPanel (GameObject panel) {
        int score = GameManager.Instance.Score;
        if (score > Common.BestScore) {
            Common.BestScore = score;
        }
        panel.SetActive (true);
        panel.GetComponentInChildren<UILabel> ().text = "Score " + score + "\nBest " + Common.BestScore;
    }
}
