/*
 * Adds the music manager's next instrument on any trigger entry, then removes this component so it
 * fires once.
 */
using UnityEngine;

public class AddTrack : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        SS_MusicManager.instance.AddNextInstrument();
        Destroy(this);
    }
}
