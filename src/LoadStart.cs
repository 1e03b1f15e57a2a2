using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Load scene's start: once GeoCountry has answered, or after timeOut seconds without an
/// answer, it initializes the ads with the GDPR flag from the answer and loads the menu.
/// </summary>
public class LoadStart : MonoBehaviour
{
    public GeoCountry geoCountry;
    public float timeOut = 5f;
    float time;
    bool done;

    void Update()
    {
        if (done)
        {
            return;
        }

        time += Time.deltaTime;
        if (geoCountry.CountryCode != string.Empty || time >= timeOut)
        {
            done = true;
            OBMENOAdsManager.instance.InitializeTapdaq(geoCountry.inEU);
            SceneManager.LoadScene("Main");
        }
    }
}
