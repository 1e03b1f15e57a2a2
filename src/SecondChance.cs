using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The second-chance screen: a countdown that ends in game over, stopped while a rewarded video
/// runs. OBMENOAdsManager sets isToCount again when no video is ready or it was not finished.
/// </summary>
public class SecondChance : MonoBehaviour
{
    public Text countTXT;
    public float seconds = 5;
    public bool isToCount;
    float time;

    void OnEnable()
    {
        time = seconds;
        isToCount = true;
        countTXT.text = Mathf.CeilToInt(time).ToString();
    }

    void Update()
    {
        if (!isToCount)
        {
            return;
        }

        time -= Time.deltaTime;
        countTXT.text = Mathf.CeilToInt(Mathf.Max(time, 0)).ToString();
        if (time <= 0)
        {
            isToCount = false;
            gameObject.SetActive(false);
            GameController.instance.GameOver();
        }
    }

    public void ClickVideo()
    {
        isToCount = false;
        OBMENOAdsManager.instance.Show_RW("second_chance");
    }
}
