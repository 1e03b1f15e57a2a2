using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Questa componente aggancia il testo col prezzo giusto preso dallo StoreHandler
/// </summary>
public class PriceSetter : MonoBehaviour {

    /// <summary>
    /// Label showing the store price for the entry selected by value.
    /// </summary>
    public Text _t;

    // il valore da prendere presente nell'Enumerator dove trovo i prezzi
    public int value;

    private void OnEnable()
    {
            // Sets the price as soon as the label is shown, without waiting for the first physics
            // step.
            _t.text = StoreHandler.instance.GetPrice(value);
    }

    private void FixedUpdate()
    {
        // Prices can arrive after the label is enabled, so it keeps polling and only writes when
        // the text differs.
        if (!_t.text.Equals(StoreHandler.instance.GetPrice(value)))
        {
            _t.text = StoreHandler.instance.GetPrice(value);
        }
    }
}
