/*
 * Scrolls this object rightward every frame and, once its left edge clears the screen's right side
 * by more than one unit, shifts it back left to repeat the wave.
 */
using UnityEngine;

public class WaveScript : MonoBehaviour {

    private float dx = 13.7f;

	public WaveScript()
	{
	}

	// Use this for initialization
	private void Start () {
	}

	private void MoveWave()
	{
		Vector3 pos = transform.position;
		// Movement is three times faster in the Playground scene.
		pos.x += Time.deltaTime * MenuController.Instance.WaveSpeed * (GameManager.Instance.gSceneName == GameManager.Scenes.Playground ? 3 : 1);
		transform.position = pos;
	}

	// Update is called once per frame
	void Update () {
		MoveWave();
        if (transform.position.x - GameLogic.Instance.Wave.bounds.size.x * 0.5f > GetScreen.right + 1f)
        {
            print("PositionBefore=" + transform.position);
            // Shifts left by 3 × 13.7 = 41.1 units, keeping y and z.
            transform.position = new Vector3(transform.position.x - dx * 3f, transform.position.y, transform.position.z);
            print( gameObject.transform.FindChild("wavedarck").GetComponent<SpriteRenderer>().bounds.size.x + "-GO size || Wave size " + GameLogic.Instance.Wave.bounds.size.x);
            print("PositionAfter=" + transform.position);
        }
	}
}
