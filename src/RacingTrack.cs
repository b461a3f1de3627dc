/*
 * Tracks a race: per-car laps, checkpoint visits, progress scores and finishing order, indexed by
 * each car's slot in RacingCars. Initialize must run before any EnterCheckPoint or EnterFinishLine
 * call, because it sizes every per-car array and resets the checkpoints. Each entry adds
 * PartialScore to the car and re-sorts the running positions, and the UI is updated through
 * GamePlay. When the player completes the last lap, the pass or fail status is saved and the
 * results are computed. Boost and pickup coroutines are also provided.
 */
using System.Collections;
using UnityEngine;

public class RacingTrack : MonoBehaviour
{
	/// <summary>
	/// Split evenly over every checkpoint and finish-line entry of the race, and shown as the
	/// player's progress percentage.
	/// </summary>
	public float TotalScore = 100;
	public float PartialScore;
	public int Laps = 2;

	public GameObject[] RacingCars;
	public GameObject[] CheckPoints;

	public int[] CarLaps;
	public int[] CarVisitedCP;
	public float[] CarScores;
	public string[] CarRanks;

	int Rank;
	internal int TotalCars;

	/// <summary>
	/// CarPositions and SortedCPs are sorted together, so SortedCPs[i] counts the entries of
	/// CarPositions[i], not of RacingCars[i].
	/// </summary>
	public GameObject[] CarPositions;
	public int[] SortedLaps;
	public int[] SortedCPs;

	
	 // Use this for initialization
	void Start ()
	{
		Initialize ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	internal void Initialize ()
	{
		TotalCars = RacingCars.Length;
		CarScores = new float[TotalCars];
		CarLaps = new int[TotalCars];
		CarRanks = new string[TotalCars];
		CarVisitedCP = new int[TotalCars];
		CarPositions = new GameObject[TotalCars];
		SortedLaps = new int[TotalCars];
		SortedCPs = new int[TotalCars];

		
		// Slot 3 holds the player's car, and CarScores[3] drives the player's progress display.
		RacingCars[3]=GameObject.FindGameObjectWithTag("PlayerCar");
		for (int i = 0; i < TotalCars; i++) {
			CarPositions [i] = RacingCars [i];
			SortedCPs [i] = 0;
		}

		for (int i = 0; i < CarLaps.Length; i++) {
			CarLaps [i] = 0;
		}
		// For example, TotalScore 100 with 4 checkpoints and 2 laps gives 12.5 per entry, so 8
		// entries reach 100.
		PartialScore = TotalScore / (CheckPoints.Length * Laps);
		
		for (int i = 0; i < CheckPoints.Length; i++) {
			if (CheckPoints [i].GetComponent<CarEntersCheckPoint> ()) {
				CheckPoints [i].GetComponent<CarEntersCheckPoint> ().Initialize ();
			}
		}

		FindObjectOfType<GamePlay> ().SetLaps ("0/" + Laps.ToString ());
		// The checkpoint display uses CheckPoints.Length - 1 as its denominator.
		FindObjectOfType<GamePlay> ().SetCheckPoint ("0/" + (CheckPoints.Length - 1).ToString ());
		
	}

	internal void SetPlayerCar (GameObject car)
	{
		RacingCars[3]=car;
	}

	internal void EnterFinishLine (GameObject car, int iCar)
	{
		CarVisitedCP [iCar]++; CarLaps [iCar]++;

		// Entries after the final lap return here, so the score, rank and positions stay
		// unchanged.
		if (CarLaps [iCar] > Laps)
			return;

		// Before the final lap, this car's CarEntered flag is cleared on each checkpoint so those
		// checkpoints count again.
		if (CarLaps [iCar] < Laps) {
			CarScores [iCar] += PartialScore;

			for (int i = 0; i < CheckPoints.Length; i++) {
				if (CheckPoints [i].GetComponent<CarEntersCheckPoint> ())
					CheckPoints [i].GetComponent<CarEntersCheckPoint> ().CarEntered [iCar] = false;
			}
		} else if (CarLaps [iCar] == Laps) {
			CarScores [iCar] += PartialScore;
			// Rank counts the cars that have finished, so the n-th finisher's name goes in
			// CarRanks[n-1].
			Rank++;
			if (Rank <= TotalCars)
				CarRanks [Rank - 1] = car.name;
		}

		if (car.tag.Contains ("Player")) {
			FindObjectOfType<GamePlay> ().SetCheckPoint ("0/" + (CheckPoints.Length - 1).ToString ());
			FindObjectOfType<GamePlay> ().SetProgress (CarScores [3].ToString () + "%");
			if (CarLaps [iCar] == Laps) {
				// At this point Rank is the player's finishing place, and any place except first
				// saves FAILED.
				if (Rank > 1) {
					PlayerPrefs.SetString (Constants.GAMESTATUS, Constants.FAILED);
				} else {
					PlayerPrefs.SetString (Constants.GAMESTATUS, Constants.PASSED);
				}

				CalculateResults ();
				FindObjectOfType<GamePlay> ().GameIsOver ();
			} else {
				FindObjectOfType<GamePlay> ().SetLaps (CarLaps [iCar].ToString () + "/" + Laps.ToString ());
			}
		}	
		CalculatePositions (car);
	}
	
	internal void EnterCheckPoint (GameObject car, int iCar)
	{
		CarVisitedCP [iCar]++; 
		CarScores [iCar] += PartialScore;

		if (car.tag.Contains ("Player")) {
			// For example, 5 checkpoints and a 7th visit give 7 % 5 = 2, shown as "2/4".
			FindObjectOfType<GamePlay> ().SetCheckPoint ((CarVisitedCP [iCar]%CheckPoints.Length).ToString () + "/" + (CheckPoints.Length - 1).ToString ());
			FindObjectOfType<GamePlay> ().SetProgress (CarScores [3].ToString () + "%");
		}

		CalculatePositions (car);
	}

	/// <summary>
	/// Matches by name and returns 0 when no car matches.
	/// </summary>
	internal int GetCarIndex (GameObject car)
	{
		for (int i = 0; i < TotalCars; i++) {
			if (RacingCars [i].name == car.name)
				return i;
		}
		return 0;
	}

	void CalculateResults ()
	{
		string result;
		if (Rank == 1) {
			result = "1st";
		} else if (Rank == 2) {
			result = "2nd";
		} else if (Rank == 3) {
			result = "3rd";
		} else {
			result = Rank + "th";
		}

		string time = FindObjectOfType<GamePlay> ().TimeString;
		
		// Minutes are read from characters 3-4 and seconds from 6-7. For example, "00:01:25" gives
		// 1 and 25, so ftime is 85.
		int min = int.Parse(time.Substring(3, 2));
		int sec = int.Parse(time.Substring(6, 2));
		int ftime = min * 60 + sec;

		int Level = PlayerPrefs.GetInt (Constants.LEVELID, 1);

		string earnedCoins;
		// Integer arithmetic. For example, 4 cars, Rank 1, Level 2 and 85 s give 300 + 20 +
		// 1000/85 = 331.
		earnedCoins = (((RacingCars.Length - Rank) * 100) + (Level*10) + (1000 / ftime)).ToString ();


		print ("TimeString"+ time);

		FindObjectOfType<GameVariables> ().SetResults (result, time, earnedCoins);
	}

	/// <summary>
	/// Adds one entry to the given car, sorts the cars by entry count in descending order, and
	/// reports the first Player-tagged car's index + 1 as its position.
	/// </summary>
	void CalculatePositions (GameObject car)
	{
		int CarNumber = 0;
		for (int i = 0; i < TotalCars; i++) {
			if (CarPositions [i].name == car.name) {
				CarNumber = i;
				break;
			}
		}

		SortedCPs [CarNumber]++;
		
		//sort
		for (int i = 0; i < TotalCars; i++) {
			for (int j = i + 1; j < TotalCars; j++) {
				if (SortedCPs [i] < SortedCPs [j]) {
					//swap gameobject
					GameObject temp = CarPositions [j];
					int temp2 = SortedCPs [j];
					CarPositions [j] = CarPositions [i];
					SortedCPs [j] = SortedCPs [i];
					CarPositions [i] = temp;
					SortedCPs [i] = temp2;
				}
			}
		}

		int Position = 1;
		for (int i = 0; i < TotalCars; i++) {
			if (CarPositions [i].tag.Contains ("Player")) {
				Position = i + 1;
				break;
			}
		}
		FindObjectOfType<GamePlay> ().SetPosition (Position + "/" + TotalCars);
	}
	
	/// <summary>
	/// Rebuilds the order from RacingCars, ranking by laps first and by checkpoint visits on ties.
	/// </summary>
	void CalculatePositionsByLaps ()
	{
		//copy car data to sorting array
		for (int i = 0; i < TotalCars; i++) {
			CarPositions [i] = RacingCars [i];
			SortedLaps [i] = CarLaps [i];
			SortedCPs [i] = CarVisitedCP [i];
		}
		
		//sort
		for (int i = 0; i < TotalCars; i++) {
			for (int j = i + 1; j < TotalCars; j++) {
				if ((SortedLaps [i] < SortedLaps [j]) || ((SortedLaps [i] == SortedLaps [j]) && (SortedCPs [i] < SortedCPs [j]))) {
					//swap gameobject
					GameObject temp = CarPositions [j];
					int temp2 = SortedLaps [j];
					int temp3 = SortedCPs [j];
					CarPositions [j] = CarPositions [i];
					SortedLaps [j] = SortedLaps [i];
					SortedCPs [j] = SortedCPs [i];
					CarPositions [i] = temp;
					SortedLaps [i] = temp2;
					SortedCPs [i] = temp3;
				}
			}
		}


		int Position = 1;
		for (int i = 0; i < TotalCars; i++) {
			if (CarPositions [i].tag.Contains ("Player")) {
				Position = i + 1;
				break;
			}
		}
		FindObjectOfType<GamePlay> ().SetPosition (Position + "/" + TotalCars);
    }

    /// <summary>
    /// Multiplies maxspeed, engineRPM and engineTorque by 4 for 5 real seconds, then divides them
    /// back. Speed is set from the rigidbody velocity times 3.6 (m/s to km/h), with an extra factor
    /// of 2.1 during the boost. A car without the controller only logs and ends.
    /// </summary>
    internal IEnumerator SpeedUpCar(GameObject Car)
    {
        var carController = Car.GetComponent<RCC_CarControllerV3>();
        if (carController == null){
            print("carController is NULL");
            yield return new WaitForSecondsRealtime(0f);
            yield break;
        }



        carController.maxspeed *= 4f;
        carController.engineRPM *= 4f;
        carController.engineTorque *= 4f;
        carController.speed = carController.rigid.velocity.magnitude * 3.6f*2.1f;
        yield return new WaitForSecondsRealtime(5f);
        carController.maxspeed /= 4f;
        carController.engineRPM /= 4f;
        carController.engineTorque /= 4f;
        carController.speed = carController.rigid.velocity.magnitude * 3.6f;
    }

    /// <summary>
    /// Hides the pickup and disables its collider for 5 scaled seconds, then restores both.
    /// </summary>
    internal IEnumerator TurnOffNitrous(GameObject Nitrous)
    {
        Nitrous.GetComponent<Renderer>().enabled=false;
        Nitrous.GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(5);
        Nitrous.GetComponent<Renderer>().enabled = true;
        Nitrous.GetComponent<BoxCollider>().enabled = true;
    }
}
