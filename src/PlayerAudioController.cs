/*
 * Plays footstep and crystal sounds through a static instance, and a duplicate destroys its own
 * game object on Start. One countdown, lowered each frame in Update, paces the steps. Walking and
 * running play only when the steps source is silent and the countdown is below zero. They then
 * reset it to the walk or run interval and pick a random pitch, volume and clip. Crystal sounds
 * move their source to the given point and play with no pacing.
 */
using UnityEngine;

public class PlayerAudioController : MonoBehaviour
{
    public static PlayerAudioController instance;

    public AudioClip[] steps;
    public AudioClip[] crystals;
    public AudioSource stepsSource;
    public AudioSource cristalSource;

    public float stepTimer = 0.15f;
    public float runningTimer = 0.25f;
    float m_StepTimer;
  
   private void Start() {
    if (instance != null && instance != this)
    {
        Destroy(this.gameObject);
    }
    else
    {
        instance = this;
    }
       // The countdown starts full, so no step can play until one step interval has passed.
       m_StepTimer = stepTimer;
    }

    private void Update()
    {
        if (m_StepTimer > 0) {
            m_StepTimer -= Time.deltaTime;
        }
    }

    public void PlayWalking()
    {
        if (!stepsSource.isPlaying && m_StepTimer < 0) {
            m_StepTimer = stepTimer;
            stepsSource.pitch = Random.Range(0.7f, 0.9f);
            stepsSource.volume = Random.Range(0.1f, 0.2f);
            // Random.Range with ints excludes its upper bound, so the index is always a valid
            // position in steps.
            stepsSource.PlayOneShot(steps[Random.Range(0, steps.Length)]);
        }
    }

    public void PlayRunning()
    {
        if (!stepsSource.isPlaying && m_StepTimer < 0) {
            m_StepTimer = runningTimer;
            stepsSource.pitch = Random.Range(0.6f, 0.7f);
            stepsSource.volume = Random.Range(0.2f, 0.325f);
            stepsSource.PlayOneShot(steps[Random.Range(0, steps.Length)]);
        }
    }

    public void PlayCrystal(Vector3 sourcePosition)
    {
        cristalSource.transform.position = sourcePosition;
        cristalSource.pitch = Random.Range(0.9f, 1.1f);
        cristalSource.volume = Random.Range(0.15f, 0.3f);
        cristalSource.PlayOneShot(crystals[Random.Range(0, crystals.Length)]);
    }
    
}
