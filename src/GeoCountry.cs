/*
 * Fetches the device's country once at startup. Start launches a coroutine that sends a GET to
 * url, parses the JSON reply, and stores its country code and EU flag in public fields. Network,
 * HTTP and parse failures are only logged.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using System;

public class GeoCountry : MonoBehaviour
{

    public string CountryCode = string.Empty;
    public bool inEU;
    public string url = "https://ipapi.co/json/?key=YOUR_IPAPI_KEY";

    void Start()
    {
        StartCoroutine(GetText());
    }

    IEnumerator GetText()
    {
        UnityWebRequest www = UnityWebRequest.Get(url);

        // The coroutine resumes here after the request finishes.
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
            Debug.Log("MTSGEOGOUNTRY: ERROR ON TRY GET COUNTRY: no connection? ");
        }
        else
        {

            string json = www.downloadHandler.text;

            Debug.Log("MTSCOUNTRY: json = " + json);

            try
            {

                SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse(json);

                CountryCode = N["country"];
                inEU = N["in_eu"].AsBool;

                Debug.Log("MTSGEOGOUNTRY: COUNTRY CODE IS = " + CountryCode);
            }
            catch (Exception)
            {
                Debug.Log("MTSGEOGOUNTRY: ERROR COUNTRY CODE PARSE ");
            }

        }

        // Runs on every path, releasing the request.
        www.Dispose();
    }
}
