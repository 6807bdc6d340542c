/*
 * Lifecycle wrapper for the game scene. Init resets the score button, then starts levels, game
 * logic, the hit counter, the train and the archer in that order. Release tears down the logic,
 * the levels and the train. Process forwards each call to the same singletons.
 */
using UnityEngine;

public class PlaygroundController : MonoBehaviour
{
	public GameObject self;
	public static PlaygroundController Instance;
	public Animator Game;

	void Awake()
	{
		Instance = this;
	}

	public void Init()
	{
		GameLogic.Instance.ButtonScore.transform.localPosition = Vector3.zero;
		GameLevels.Instance.Init();
		GameLogic.Instance.Init();
		GameLogic.Instance.PopavRaz = 0;
		Train.Instance.Init();
		Archer.Instance.Init();
		GameLogic.Instance.SmoothMove();
	}

	public void Release()
	{
		GameLogic.Instance.Release();
		GameLevels.Instance.Release();
		Train.Instance.Removetrain();
	}

	public void Process()
	{
		GameLogic.Instance.Process();
		Train.Instance.Process();
		Archer.Instance.Process();
		GameLevels.Instance.Process();
	}
}
