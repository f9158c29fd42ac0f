/*
 * On any trigger entry, turns on the linked object and starts a coroutine that sinks this object
 * by 0.02 every 0.05 seconds until it is more than 0.06 below its start.
 */
using System.Collections;
using UnityEngine;

public class SS_FinalCheck : MonoBehaviour
{
    public GameObject objectToActive;
    private void OnTriggerEnter(Collider other)
    {
        StartCoroutine("PressEffect");
        objectToActive.SetActive(true);
    }

    private IEnumerator PressEffect() {
        bool sinking = true;
        float originalPosition = this.transform.position.y;
        while (sinking) {
            this.transform.position -= new Vector3(0.0f, 0.02f, 0.0f);
            // The test is strict, so with exact subtraction the drop at 0.06 continues and the
            // press stops after four steps, at 0.08 down.
            if (this.transform.position.y < originalPosition - 0.06f) {
                sinking = false;
            }
            yield return new WaitForSeconds(0.05f);
        }
    }
}
