/*
 * Shows an item close-up by freezing the game, fading to black, placing the main camera at a
 * marker transform, holding for three seconds, then fading back and restoring the camera. Each
 * public cameraMove method starts the same chain for one marker (table, key, door, map). The steps
 * are linked by iTween oncomplete callbacks with ignoretimescale set, so they keep running while
 * Time.timeScale is 0. CameraFollow is disabled during the close-up so it does not pull the camera
 * away, and it is re-enabled at the end together with normal time.
 */
using UnityEngine;

public class CameraItens : MonoBehaviour 
{
	public Transform cameraTable;
	public Transform cameraCanon;
	public Transform cameraKey;
	public Transform cameraMap;
	public Transform cameraDoor;
	/// <summary>
	/// Saved by every cameraMove entry and restored in moveBackCamera; a second entry before the
	/// first chain ends would overwrite it.
	/// </summary>
	private Vector3 myPos;
	/// <summary>
	/// Taken once in Start from this object's rotation, not the camera's, and used as the camera's
	/// rotation when the close-up ends.
	/// </summary>
	private Quaternion myRot;
	// Use this for initialization
	void Start () 
	{
		myRot = transform.rotation;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void cameraMoveTable()
	{
		myPos = Camera.mainCamera.transform.position;
		iTween.CameraFadeAdd();
		// An amount of 1 fades to fully opaque over one second; ignoretimescale lets the fade
		// progress after the next line sets timeScale to 0.
		iTween.CameraFadeTo(iTween.Hash("amount",1,"time",1,"oncompletetarget",gameObject,"oncomplete","moveCameraTable","ignoretimescale",true));
		Time.timeScale=0;
	}
	
	void moveCameraTable()
	{
		Camera.mainCamera.GetComponent<CameraFollow>().enabled=false;
		Camera.mainCamera.transform.position = cameraTable.transform.position;
		Camera.mainCamera.transform.rotation = cameraTable.transform.rotation;
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount",0,"time",1,"oncompletetarget",gameObject,"oncomplete","moveCameraTableWait","ignoretimescale",true));
	}
	
	void moveCameraTableWait()
	{
		// Tweening this object to its own position moves nothing; it works as a three-second
		// unscaled timer before fadeOffCamera.
		iTween.MoveTo(gameObject,iTween.Hash("position",gameObject.transform.position,"time",3f,"oncompletetarget",gameObject,"oncomplete","fadeOffCamera","ignoretimescale",true,"easetype",iTween.EaseType.linear));
	}
	
	void fadeOffCamera()
	{
		iTween.CameraFadeAdd();
		// fadeOffCamera and moveBackCamera are shared by all four close-ups, so a change here
		// affects every item.
		iTween.CameraFadeTo(iTween.Hash("amount",1,"time",1,"oncompletetarget",gameObject,"oncomplete","moveBackCamera","ignoretimescale",true));
	}
	
	void moveBackCamera()
	{
		Camera.mainCamera.transform.position = myPos;
		Camera.mainCamera.transform.rotation = myRot;
		Camera.mainCamera.GetComponent<CameraFollow>().enabled=true;
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount",0,"time",1,"ignoretimescale",true));
		// Time resumes once the fade back in has started; that fade has no callback, so the chain
		// ends here.
		Time.timeScale=1;
	}
	
	
	//Key
	
	public void cameraMoveKey()
	{
		myPos = Camera.mainCamera.transform.position;
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount",1,"time",1,"oncompletetarget",gameObject,"oncomplete","moveCameraKey","ignoretimescale",true));
		Time.timeScale=0;
	}
	
	void moveCameraKey()
	{
		Camera.mainCamera.GetComponent<CameraFollow>().enabled=false;
		Camera.mainCamera.transform.position = cameraKey.transform.position;
		Camera.mainCamera.transform.rotation = cameraKey.transform.rotation;
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount",0,"time",1,"oncompletetarget",gameObject,"oncomplete","moveCameraKeyWait","ignoretimescale",true));
	}
	
	void moveCameraKeyWait()
	{
		iTween.MoveTo(gameObject,iTween.Hash("position",gameObject.transform.position,"time",3f,"oncompletetarget",gameObject,"oncomplete","fadeOffCamera","ignoretimescale",true,"easetype",iTween.EaseType.linear));
	}
	
	//Door
	
	public void cameraMoveDoor()
	{
		myPos = Camera.mainCamera.transform.position;
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount",1,"time",1,"oncompletetarget",gameObject,"oncomplete","moveCameraDoor","ignoretimescale",true));
		Time.timeScale=0;
	}
	
	void moveCameraDoor()
	{
		Camera.mainCamera.GetComponent<CameraFollow>().enabled=false;
		Camera.mainCamera.transform.position = cameraDoor.transform.position;
		Camera.mainCamera.transform.rotation = cameraDoor.transform.rotation;
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount",0,"time",1,"oncompletetarget",gameObject,"oncomplete","moveCameraDoorWait","ignoretimescale",true));
	}
	
	void moveCameraDoorWait()
	{
		iTween.MoveTo(gameObject,iTween.Hash("position",gameObject.transform.position,"time",3f,"oncompletetarget",gameObject,"oncomplete","fadeOffCamera","ignoretimescale",true,"easetype",iTween.EaseType.linear));
	}
	
	//MAp
	
	public void cameraMoveMap()
	{
		myPos = Camera.mainCamera.transform.position;
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount",1,"time",1,"oncompletetarget",gameObject,"oncomplete","moveCameraMap","ignoretimescale",true));
		Time.timeScale=0;
	}
	
	void moveCameraMap()
	{
		Camera.mainCamera.GetComponent<CameraFollow>().enabled=false;
		Camera.mainCamera.transform.position = cameraMap.transform.position;
		Camera.mainCamera.transform.rotation = cameraMap.transform.rotation;
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount",0,"time",1,"oncompletetarget",gameObject,"oncomplete","moveCameraMapWait","ignoretimescale",true));
	}
	
	void moveCameraMapWait()
	{
		iTween.MoveTo(gameObject,iTween.Hash("position",gameObject.transform.position,"time",3f,"oncompletetarget",gameObject,"oncomplete","fadeOffCamera","ignoretimescale",true,"easetype",iTween.EaseType.linear));
	}
}
