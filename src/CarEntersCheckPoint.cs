using UnityEngine;
using UnityEngine.UI;

public class CarEntersCheckPoint : MonoBehaviour
{

    //Assign a reference to the current RacingTrack
    public RacingTrack RacingTrack;

    public bool IfGoal = false;

    //Total cars in the scene
    private int TotalCars;
    //Whether car has entered the check point entry
    public bool[] CarEntered;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Must run before any car enters, because OnTriggerEnter indexes CarEntered by car index.
    /// </summary>
    internal void Initialize()
    {

        TotalCars = RacingTrack.TotalCars;
        CarEntered = new bool[TotalCars];
        for (int i = 0; i < TotalCars; i++)
        {

            CarEntered[i] = false;

        }

    }

    private void OnTriggerEnter(Collider other)
    {
        //If racing car enter the check point gate
        if (!other.gameObject.tag.Contains("Car"))
            return;

        //Get index of the car
        int CarInd = RacingTrack.GetCarIndex(other.gameObject);

        if (IfGoal)
        {
            RacingTrack track = FindObjectOfType<RacingTrack>();
            int checkpointCount = track.CheckPoints.Length;

            // Finishes only when the visited count modulo the checkpoint count is one less than
            // it. With 4 checkpoints, that is counts 3, 7 or 11.
            if (track.CarVisitedCP[CarInd] % checkpointCount == checkpointCount - 1)
            {
                track.EnterFinishLine(other.gameObject, CarInd);
            }
        }
        else
        {
            // Each car is reported here at most once, and nothing in this class resets the flag.
            if (!CarEntered[CarInd])
            {
                FindObjectOfType<RacingTrack>().EnterCheckPoint(other.gameObject, CarInd);
                CarEntered[CarInd] = true;
            }
        }
    }
}
