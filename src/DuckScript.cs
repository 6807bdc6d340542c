/*
 * Walks a duck sprite horizontally across the screen at DuckSpeed, turning at the GetScreen edges.
 * Touching it plays the feather particles and the duck sound. Movement stops while GameLogic
 * reports pause.
 */
using UnityEngine;

public class DuckScript : InputBase {
	public ParticleSystem Feather;
	public float DuckSpeed;
	public AudioClip duck;
	public int StepScale=1;
	private bool ChangeAv=false;
	public override bool OnTouchDown (Vector2 point)
	{
		Feather.Play();
		AudioController.PlaySound (duck,Vector3.zero);
		return true;
	}

	private void MoveDuck ()
	{
		Vector3 pos = gameObject.transform.position; 
		pos.x+=DuckSpeed * Time.deltaTime * StepScale;
		gameObject.transform.position=pos;
	}
	private void ChangeDir (bool left)
	{	if (left == true)
		StepScale = -1;
		else
		StepScale = 1;
		
		Vector3 scale = transform.localScale;
		// StepScale −1 gives a positive x scale and +1 a negative one, so the sprite's facing
		// follows the walking direction.
		scale.x = Mathf.Abs (scale.x) * -StepScale;
		transform.localScale = scale;
	}
	private void Update ()
	{	if(GameLogic.Instance.PausePressed== false){
		MoveDuck ();
		// Past the right edge the duck is forced left, and past the left edge forced right, so a
		// duck that overshoots keeps being turned back.
		if (transform.position.x >= GetScreen.right) {
			ChangeDir (true);
		} 
		if (transform.position.x <= GetScreen.left) {
			ChangeDir(false);
		} 
		}

	}
}
