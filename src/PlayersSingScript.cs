/*
 * A character that sings once per touch. The first touch plays the song, pauses the main camera
 * music and sets the Animator's Song flag. A coroutine waits for the clip's length, then clears
 * the flag and resumes both audio sources. Touches while Playing is set are ignored, and the
 * handler always returns false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PlayersSingScript : InputBase {
	private bool Playing = false;

	#region Доработка анимации
		IEnumerator StopAnim()
		{
			yield return new WaitForSeconds(GameLogic.Instance.PlayersSong.length);
			if(gameObject != null)
			{
				Playing = false;
				gameObject.GetComponent<Animator>().SetBool("Song", false);
				GameLogic.Instance.GameSceneSource.Play();
				GameLogic.Instance.MainCameraSource.Play();
				print("TouchedPlayers - Courotine!!!!!!!!!!!!!!!!! "+ GameLogic.Instance.PlayersSong.length);
			}
		}
	#endregion

	public override bool OnTouchDown (Vector2 point)
	{
		if(!Playing)
		{
			Playing = true;
			AudioController.PlayMusic(GameLogic.Instance.PlayersSongSource,GameLogic.Instance.PlayersSong,false);
			GameLogic.Instance.MainCameraSource.Pause();
			gameObject.GetComponent<Animator>().SetBool("Song", true);
			print("TouchedPlayers!!!!!!!!!!!!!!!!!");
			StartCoroutine(StopAnim());
		}

		return false;
	}

}
