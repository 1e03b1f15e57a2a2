/*
 * Holds an inspector event name. setName and Call have empty bodies.
 */
using UnityEngine;

public class TenjinExampleScript : MonoBehaviour {

	public string EventName;
    public void setName()
    {
    }

    public void Call() {
    }
}
