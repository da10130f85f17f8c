/*
 * Copies m.aids into lol every frame, so the value shows in the Inspector.
 */
using UnityEngine;

public class TestRigidDirection : MonoBehaviour 
{
	public Movement m;
	public Vector3 lol;
	public Animator a;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		lol = m.aids;
	}
}
