/*
 * Applies the inspector's sorting layer name and order to the attached particle system's renderer
 * at Start.
 */
using UnityEngine;

public class Particle : MonoBehaviour 
{
	public string sortingLayerName;
	public int sortingOrder;

	void Start()
	{
		particleSystem.renderer.sortingLayerName = sortingLayerName;
		particleSystem.renderer.sortingOrder = sortingOrder;
	}
}
