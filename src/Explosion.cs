using UnityEngine;

/// <summary>
/// Pooled clear effect of one slice: it fades through its gradient, then gives itself back to the
/// pool by deactivating, as Plus does with its timeOut.
/// </summary>
public class Explosion : MonoBehaviour
{
    public Gradient gradient;
    public SpriteRenderer sr;
    public float timeOut;
    float time;

    void OnEnable()
    {
        time = 0;
        sr.color = gradient.Evaluate(0f);
    }

    void Update()
    {
        time += Time.deltaTime;
        if (time >= timeOut)
        {
            gameObject.SetActive(false);
            return;
        }
        sr.color = gradient.Evaluate(time / timeOut);
    }
}
