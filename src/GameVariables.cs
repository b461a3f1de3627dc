using UnityEngine;

public class GameVariables : MonoBehaviour {

	public string Position, TimeTaken, EarnedCoins;

	/// <summary>
	/// Kept across scene loads so the GameOver scene can read the race results.
	/// </summary>
	void Awake () {
		DontDestroyOnLoad(this.gameObject);
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	internal void SetResults(string position, string timeTaken, string earnedCoins) {
		Position = position;
		TimeTaken = timeTaken;
		EarnedCoins = earnedCoins;
	}
}
