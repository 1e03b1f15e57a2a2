/*
 * Pairs each piece sprite with the gradient at the same list index; getGradient looks it up.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class PiecesTheme 
{
	
	public string name;
	public List<Sprite> pieces;
	public List<Gradient> gradients;


	public Gradient getGradient(Sprite sr)
    {
        return gradients[pieces.IndexOf(sr)];
    }
}
