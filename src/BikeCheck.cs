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
    /// Reacts to collisions, not triggers. Tags containing Car get printed a second time.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        print("Entered CheckPoint" + other.gameObject.tag);
        if (other.gameObject.tag.Contains("Car"))
        {
            print("Entered CheckPoint" + other.gameObject.tag);
        }
    }

}
