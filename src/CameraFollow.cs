/*
 * On each physics step, sets the bike's rear-wheel motor from speed and maxMotorF, eases the
 * camera toward the bike's x, and moves the two background pieces ahead once they fall behind.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {


	public Transform Bike;
	public Transform b1,b2;
	public WheelJoint2D BackWheel;
	private JointMotor2D motor ;
	public float speed,maxMotorF;

	private Vector3 pos ;

	private float AccDTime = 0f;
	void Start () {
		BackWheel.motor = motor;
	}

	private void MoveCamera ()
	{
		pos = transform.position;
		pos.x = Bike.position.x;

		transform.position = Vector3.Lerp(transform.position,pos,AccDTime*3f);
		AccDTime = 0f;

		// A piece more than 19 units left of the camera jumps 38.4 units (2 × 19.2) to the right,
		// past its partner.
		if(b1.position.x < transform.position.x-19f)
		{
			b1.position += Vector3.right*19.2f*2f;
		}	

		if(b2.position.x < transform.position.x-19f)
		{
			b2.position += Vector3.right*19.2f*2f;
		}
	}
	void FixedUpdate () {
		motor.motorSpeed = speed;
		motor.maxMotorTorque = maxMotorF;
		BackWheel.motor = motor;
		AccDTime+=Time.fixedDeltaTime;
		MoveCamera();
	}
}
