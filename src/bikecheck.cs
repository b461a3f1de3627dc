using UnityEngine;

public class bikecheck : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Reacts to collisions, not triggers.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag.Contains("Car"))
        {
            print("Entered CheckPoint" + other.gameObject.tag);
        }
    }

}
