/*
 * Holds the run's score, lives and bombs, and each setter tells GameHUD to redraw the matching
 * display, so GameHUD must be available whenever a setter is called. Instance finds the manager in
 * the scene on first use and caches it.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	[SerializeField]
	private int[] counter;
	static GameManager instance = null;
    [SerializeField]
    private int maxLife = 5;

    private int score = 0;
	private int life = 5;
	private int bomb = 10;
    [SerializeField]
    private int maxBomb = 10;
	public static GameManager Instance {
		get {
			if (instance  == null) {
				instance = FindObjectOfType<GameManager> ();
			}
			return instance;
		}
	}

    public int MaxLife {
        get {
            return maxLife;
        }
    }

	public int Score {
		get {
			return score;
		}
	}
	public void AddScore(int amount) {
		score += amount;
		GameHUD.Instance.UpdateScore ();
	}

	public int Life {
		get {
			return life;
		}
	}
	public void SetLife (int amount) {
		// The value is stored as given, with no check against zero or MaxLife.
		life = amount;
		GameHUD.Instance.UpdateHealthBar ();
	}

	public int Bomb {
		get {
			return bomb;
		}
	}
	public void SetBomb (int amount) {
		bomb = amount;
		GameHUD.Instance.UpdateBombCount ();
	}
    public int MaxBomb {
        get {
            return maxBomb;
        }
    }
	public int[] Counter {
		get {
			return counter;
		}
	}

    void Start()
	{
		SetLife (maxLife);
		SetBomb (maxBomb);
		// This runs after the setters and replaces any serialized counter with five zeros.
		counter = new int[5];
	}
}
