/*
 * Shows the win screen when anything enters its trigger, and keeps a static instance holding three
 * medal conditions assigned in the inspector. A later copy removes its own component in Awake, so
 * the first instance stays.
 */
using UnityEngine;

public class WinCrystal : MonoBehaviour
{
    public static WinCrystal instance;
    [SerializeField] private GameObject winScreen;
    [Header("Medals")]
    public MedalAction firstCondiction;
    public MedalAction secondCondiction;
    public MedalAction thirdCondiction;

    private void Awake()
    {
        //Singleton Instance
        
        if (instance == null){
            instance = this;
        }else{
            Destroy(this);
        }

    }

    void Start()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        winScreen.SetActive(true);
    }

}
