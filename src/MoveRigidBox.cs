/*
 * Holds a Transform in pos; its Start and Update do nothing.
 */
using UnityEngine;

public class MoveRigidBox : MonoBehaviour {


	public Transform pos;
	
	void Start () 
	{
	
	}
	
	void Update ()
	{
	}
}
