/*
 * Wipes every saved PlayerPrefs entry on Awake when the delete flag is set.
 */
using UnityEngine;

public class ResetAtStart : MonoBehaviour {

    public bool delete;

    private void Awake()
    {
        if (delete)
            PlayerPrefs.DeleteAll();
    }
}
