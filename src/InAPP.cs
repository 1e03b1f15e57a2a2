/*
 * Adds an IAPManager component to this singleton's game object when Unity calls Start.
 */
using UnityEngine;

public class InAPP : Singleton<InAPP>
{
    private void Start()
    {
        gameObject.AddComponent<IAPManager>();
    }

    private void Update()
    {
    }

    public void InitializeSingleton()
    {
    }
}
