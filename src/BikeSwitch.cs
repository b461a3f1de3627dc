/*
 * Shows only the bike at the given index in Bikes, hiding every other bike and pointing the
 * BikeCamera on MyCamera at the shown bike with that bike's view settings.
 */
using UnityEngine;

public class BikeSwitch : MonoBehaviour
{
    public Transform[] Bikes;
    public Transform MyCamera;

    public void CurrentBikeActive(int current)
    {
        int i = 0;
        foreach (Transform bike in Bikes)
        {
            // An index outside Bikes matches nothing, so every bike is hidden and the camera keeps
            // its old target.
            if (current == i)
            {
                MyCamera.GetComponent<BikeCamera>().target = bike;
                MyCamera.GetComponent<BikeCamera>().Switch = 0;
                MyCamera.GetComponent<BikeCamera>().cameraSwitchView = bike.GetComponent<BikeControl>().bikeSetting.cameraSwitchView;
                MyCamera.GetComponent<BikeCamera>().BikerMan = bike.GetComponent<BikeControl>().bikeSetting.bikerMan;
                bike.gameObject.SetActive(true);
            }
            else
            {
                bike.gameObject.SetActive(false);
            }
            i = i + 1;
        }
    }

}
