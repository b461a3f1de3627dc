// Stand-ins for the car controller (RCC_CarControllerV3) and the bike kit (BikeControl,
// BikeCamera): their fields only, which the game's scripts read and write; they drive nothing.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float maxspeed, engineRPM, engineTorque, speed;
    public Rigidbody rigid;
}

public class BikeControl : MonoBehaviour
{
    public class BikeSetting
    {
        public Transform[] cameraSwitchView;
        public Transform bikerMan;
    }

    public BikeSetting bikeSetting = new BikeSetting();
}

public class BikeCamera : MonoBehaviour
{
    public Transform target;
    public int Switch;
    public Transform[] cameraSwitchView;
    public Transform BikerMan;
}
