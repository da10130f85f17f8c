/*
 * Raises a model in proportion to status, which TurnWheel writes. Its height becomes pos1's y plus
 * distance times status, where distance is measured between pos1 and pos2 at Start. invertOffset
 * moves it downward instead. Example: distance 4 and status 0.25 give an offset of 1.
 */
using UnityEngine;

public class TurnWheelActivatedBy : MonoBehaviour {
	
	//Updatable
	public float status;
	//End Updatable
	public GameObject pos1;
	public GameObject pos2;
	public float distance;
	public float offset;
	public GameObject model;
	public bool invertOffset;
	
	// Use this for initialization
	void Start () {
		Vector3 temp = model.transform.position;
		temp.y = pos1.transform.position.y;
		model.transform.position = temp;
		distance = Vector3.Distance(pos1.transform.position, pos2.transform.position);
	}
	
	// Update is called once per frame
	void Update () {
		offset = distance*status;
		if(invertOffset){
			offset = offset * -1;
		}
		Vector3 temp = model.transform.position;
		temp.y = pos1.transform.position.y + offset;
		model.transform.position = temp;
	}
}
