/*
 * Makes a cloud drift around its start by adding small sine and cosine steps to its local position
 * every frame.
 */
using UnityEngine;
public class CloudLevitateScr : MonoBehaviour {
	

	public float time;
	public Vector2 factor1,factor2;
	public int divForse;


	void Start () {
		factor1 = new Vector2(Random.Range(0f,0.8f),Random.Range(0.1f,0.5f));
		factor2 = new Vector2(Random.Range(0.1f,0.5f),Random.Range(0f,0.9f));
		divForse = 500;
	}
	

	void Update () {
		time = time+Time.deltaTime;
		// Both terms use sin(time), so the x step is sin(time)·(factor1.x+factor1.y)/500; for a
		// sum of 0.5 that is at most 0.001 units per frame.
		float lerpFactorx = Mathf.Sin(time)*factor1.x+Mathf.Sin(time)*factor1.y;
		float lerpFactory = Mathf.Cos(time)*factor2.x+Mathf.Cos(time)*factor2.y;

		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x+lerpFactorx/divForse,gameObject.transform.localPosition.y+lerpFactory/divForse,gameObject.transform.localPosition.z);
	}
}
