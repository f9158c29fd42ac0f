/*
 * Keeps one static level time that medal checks read and that other code starts and stops through
 * the static Resume and Pause. While running, Update adds each frame's time and writes it to the
 * text field as minutes:seconds.milliseconds. Awake resets the time, leaves the timer paused, and
 * shows the text only when the stored UseTimer preference is 1.
 */
using TMPro;
using UnityEngine;

public class Chronometer : MonoBehaviour
{
    [SerializeField] private TMP_Text textTime;
    public static float time { get; private set; }
    private static bool continueTime = true;
    public static void Resume()
    {
        continueTime = true;
    }
    public static void Pause()
    {
        continueTime = false;
    }
    void Awake()
    {
        Chronometer.time = 0.0f;
        continueTime = true;
        // Awake ends paused, so the time stays at zero until something calls Resume.
        Pause();


        if (PlayerPrefs.HasKey("UseTimer"))
        {
            if (PlayerPrefs.GetInt("UseTimer") == 1)
            {
                textTime.gameObject.SetActive(true);
            }
            else
            {
                textTime.gameObject.SetActive(false);
            }
        }
        else
        {
            textTime.gameObject.SetActive(false);
        }



        textTime.text = "0:00.000";
    }
    void Update()
    {
        if (continueTime)
        {
            time += Time.deltaTime;
			// For time 75.0421, minutes is 1, seconds is 15 and fraction is 42, which is padded to
			// 042 and shown as 1:15.042.
			int minutes = (int)time / 60;
			int seconds = (int)time % 60 ;
			int fraction = (int)(time * 1000) % 1000 ;
			string decimalString = fraction < 10 ? string.Format("00{0}", fraction) : fraction < 100 ? string.Format("0{0}", fraction) :
fraction.ToString();
            textTime.text = string.Format ("{0}:{1}.{2}", minutes, Show2Digits(seconds), decimalString);
        }
    }

    private string Show2Digits(int number)
    {
        if (number >= 10)
        {
            return number.ToString();
        }
        return string.Format("0{0}", number);
    }
}
