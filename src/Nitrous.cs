using UnityEngine;

/// <summary>
/// Nitrous pickup on the track: a car driving through it is boosted and the pickup is hidden for a
/// while, both by the active RacingTrack.
/// </summary>
public class Nitrous : MonoBehaviour {

    void OnTriggerEnter(Collider other) {
        if (!other.gameObject.tag.Contains("Car"))
            return;

        RacingTrack track = FindObjectOfType<RacingTrack>();
        track.StartCoroutine(track.SpeedUpCar(other.gameObject));
        track.StartCoroutine(track.TurnOffNitrous(gameObject));
    }
}
