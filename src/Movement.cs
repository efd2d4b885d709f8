/*
 * Applies network state received for this object: reads position, velocity, angular velocity and
 * rotation in that order, lowers each x component by 10, and applies them. Nothing is written when
 * sending.
 */
using UnityEngine;

public class Movement : MonoBehaviour 
{
	void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
	{
		if(stream.isWriting)
		{
		}
		if(stream.isReading)
		{
			Vector3 pos = Vector3.zero, vel = Vector3.zero, angvel = Vector3.zero;
			Quaternion rot = new Quaternion(0, 0, 0, 0);
			
			stream.Serialize(ref pos);
			stream.Serialize(ref vel);
			stream.Serialize(ref angvel);
			stream.Serialize(ref rot);
			
			pos.x -= 10;
			vel.x -= 10;
			angvel.x -= 10;
			
			transform.position = pos;
			rigidbody.velocity = vel;
			rigidbody.angularVelocity = angvel;
			transform.rotation = rot;
		}
	}
}
