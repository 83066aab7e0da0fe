/*
 * Moves the camera between table and wheel views by playing CPC_CameraPath paths, and runs a timed
 * sequence for online rounds. A one-second countdown (StatCorutineForDownpos and
 * DecreasetimeForTableGotoBack) sends the camera back down a few seconds after it reaches the top
 * view. BottomtoWheel plays the wheel path and starts ChageCameraAngleForOnline. That coroutine
 * waits, steps the camera through CameraParent's child poses, holds, then reports the wheel result
 * and shows history. StartCameraLoopFromMiddle sets camIndex and the two waiting-time fields so a
 * reconnecting player joins the sequence at the point that matches the round's remaining time.
 */
using System.Collections;
using UnityEngine;

public class CameraContoller : MonoBehaviour
{

	/// <summary>
	/// Set in Awake to the instance that last woke.
	/// </summary>
	public static CameraContoller Instance;
	public Transform camDownPos;

	/// <summary>
	/// Used by index: 0 is played by BottomtoWheel, 1 by WheeltoBottom, 2 by BottomtoTop and 3 by
	/// ToptoBottom.
	/// </summary>
	public GameObject[] pathCamera;

	public float MoveCameraSpeed;
	public GameObject CameraParent;

	public GameObject mainCam;

	/// <summary>
	/// Pose captured in Awake; StopMainCamAnimation(true) restores it onto mainCam.
	/// </summary>
	Vector3 initialPos;
	Quaternion initialRot;

	// Invoke counter var //

	public int TimerForTableGotoBack;
	/// <summary>
	/// TimerForTableGotoBack holds the seconds left in the return-to-bottom countdown, and this
	/// flag stays true while that countdown runs.
	/// </summary>
	public bool TimerForTableGotoBack_flag;
	public bool IsCameraTopPOs;
    public bool IsCameraOnWheel;

	/// <summary>
	/// Lets BottomtoWheel and StopCameraCoroutines know whether the sequence coroutine is still
	/// active.
	/// </summary>
	private bool isCameraCoroutineRunning;
	/// <summary>
	/// Seconds already elapsed of the 5 s opening wait and of the 11 s final hold, set when joining
	/// a round partway through.
	/// </summary>
	private float firstWaitingTime;
	private float secondWaitingTime; 
	/// <summary>
	/// First CameraParent child the sequence moves to; a value equal to childCount skips the
	/// stepping loop.
	/// </summary>
	private int camIndex;  

	void Awake()
	{
		Instance = this;
		initialPos = transform.position;
	    initialRot = transform.rotation;
	}

	//------- Invoking Methods------//

	public void StatCorutineForDownpos()
	{
        // Cancelling first leaves only one repeating tick. Starting from 7, the sixth tick sees
        // the count at 2 and calls ToptoBottom (about 6 s in), and the tick after the count
        // reaches 0 stops the repeat.
        CancelInvoke("DecreasetimeForTableGotoBack");
        TimerForTableGotoBack_flag = true;
        TimerForTableGotoBack = 7;
        InvokeRepeating("DecreasetimeForTableGotoBack", 1f, 1f);
		IsCameraTopPOs = true;
	}

	public void DecreasetimeForTableGotoBack()
	{
		if (TimerForTableGotoBack >= 1 && TimerForTableGotoBack_flag)
		{
			if (TimerForTableGotoBack == 2)
			{
				ToptoBottom();
			}
			TimerForTableGotoBack--;
			
		}
		else
		{
			TimerForTableGotoBack_flag = false;
            CancelInvoke("DecreasetimeForTableGotoBack");
		}
	}

	public void CallInvoke_DecreasetimeForTableGotoBack()
	{
            // Resumes ticking without resetting the count or the flag, so if the flag is false the
            // next tick just cancels the repeat.
            InvokeRepeating("DecreasetimeForTableGotoBack", 1f, 1f);
	}

	// ----------------------------------------------Camera working -------------------------------
	public void ToptoBottom()
	{
        // Does nothing while this path is still playing.
        if (pathCamera[3].GetComponent<CPC_CameraPath>().IsPlaying()) { }
        else
        {
		IsCameraTopPOs = false;
		pathCamera[3].GetComponent<CPC_CameraPath>().PlayPath(0.7f);
        }
	}

	public void BottomtoTop(float speed = -1)
	{
		if (pathCamera[2].GetComponent<CPC_CameraPath>().IsPlaying()) { }
		else
		{
			// Acts only from the bottom view; the countdown it starts brings the camera back down.
			if (!IsCameraTopPOs)
			{
				IsCameraTopPOs = true;
				pathCamera[2].GetComponent<CPC_CameraPath>().PlayPath(0.7f);
				StatCorutineForDownpos();
			}
		}
	}

	public void WheeltoBottom()
	{
		if (pathCamera[1].GetComponent<CPC_CameraPath>().IsPlaying()) return;
		pathCamera[1].GetComponent<CPC_CameraPath>().PlayPath(3);
	} 

	public void BottomtoWheel(float speed = -1)
	{

        if (pathCamera[0].GetComponent<CPC_CameraPath>().IsPlaying())
        {
			Debug.LogError("camera is playing rerturning .... ");
            return;
        }
		else
		{
			Debug.LogError("camera is not playing continuing.... ");
		}

		// A negative value, which is the default, means speed 3.
		if (speed < 0)
        {
            speed = 3;
        }     
        
		// Clearing the offsets makes the coroutine run the whole sequence, starting with its full
		// opening wait.
		camIndex = 0; 
		firstWaitingTime = secondWaitingTime = 0;
        // Cancels any pending return-to-bottom so it can't fire during the wheel sequence.
        CancelInvoke("DecreasetimeForTableGotoBack");
        TimerForTableGotoBack = 0;
        TimerForTableGotoBack_flag = false;

		// A sequence still running is stopped first, so one coroutine drives the camera.
		if (isCameraCoroutineRunning)
		{
			Debug.LogError("Cam Corotine is already runing ... ");
			StopCameraCoroutines();
		}
		StartCoroutine("ChageCameraAngleForOnline");

		IsCameraTopPOs = false;
        InGameUiManager.instance.is_InSide_AniPlayid = false;
        InGameUiManager.instance.is_OutSide_AniPlayid = false;

		pathCamera[0].GetComponent<CPC_CameraPath>().PlayPath(speed);
	}

	private void DeactiveAllCamera()
	{
		for (int i = 0; i < CameraParent.transform.childCount; i++)
		{
			CameraParent.transform.GetChild(i).gameObject.SetActive(false);
		}
	}
	IEnumerator ChageCameraAngleForOnline()
	{
		Debug.Log("1 Enter in  ChageCameraAngleForOnline firstWaitingTime = " + firstWaitingTime + "  secondWaitingTime = " + secondWaitingTime + "  camIndex = " + camIndex);

		isCameraCoroutineRunning = true;

		if(camIndex < 0){
			Debug.LogError("Something went wrong in cam loop coroutine index  = " + camIndex);
			camIndex = 0;
		}


		if (camIndex == 0)
		{
			// Opening wait shortened by the time already elapsed; for example, firstWaitingTime 2
			// gives a 3 s wait.
			float waitingTime = 5 - firstWaitingTime;
			if (waitingTime < 0)
			{
				waitingTime = 0;
			}

			yield return new WaitForSeconds(waitingTime);
		}

		for (int i = camIndex; i < CameraParent.transform.childCount; i++)
		{
			transform.position = CameraParent.transform.GetChild(i).transform.position;
			transform.rotation = CameraParent.transform.GetChild(i).transform.rotation;
			// Each child pose is shown for 1.2 s.
			yield return new WaitForSeconds(1.2f);
		}
            Debug.Log("Enter in  ChageCameraAngleForOnline  ");
		// Snapping to the last child matters when camIndex equals childCount and the loop above
		// never ran.
		transform.rotation = CameraParent.transform.GetChild(CameraParent.transform.childCount - 1).transform.rotation;
		transform.position = CameraParent.transform.GetChild(CameraParent.transform.childCount - 1).transform.position;

		// Final hold, for example secondWaitingTime 7 leaves 4 s; it never drops below 0.1 s.
		float holdTime = 11f - secondWaitingTime;
		if (holdTime < 0)
		{
			holdTime = 0.1f;
		}
		yield return new WaitForSeconds(holdTime);
        // After the hold, the wheel's current number is passed on as the stopped result.
        OnlineGameManager.instance.onStopWheelRotation(WheelController.Instance.currentNumber);

        InGameUiManager.instance.ShowLocalHistory();  



		isCameraCoroutineRunning = false;
	}

	public void StopCameraCoroutines()
	{
		if (isCameraCoroutineRunning)
		{
			StopCoroutine("ChageCameraAngleForOnline");
			isCameraCoroutineRunning = false;
		}
	}

	public void StopMainCamAnimation(bool isSetAtMainPos = false)
	{
		Debug.LogError("StopMainCamAnimation 111 ");

		StopCameraCoroutines();

		if (pathCamera[0].GetComponent<CPC_CameraPath>().IsPlaying())
		{
            pathCamera[0].GetComponent<CPC_CameraPath>().StopPath();
		}

		// true restores the Awake pose (the table down) and clears the countdown; false parks the
		// camera at camDownPos.
		if (isSetAtMainPos)
		{
			mainCam.transform.position = initialPos;
			mainCam.transform.rotation = initialRot;

			Debug.LogError("StopMainCamAnimation 222 ");

			CancelInvoke("DecreasetimeForTableGotoBack");
			TimerForTableGotoBack_flag = false;
			TimerForTableGotoBack = 0;
			IsCameraTopPOs = false;
		}
		else
		{
			mainCam.transform.position = camDownPos.position;
			mainCam.transform.rotation = camDownPos.rotation;
		}
	}

	public void StartCameraLoopFromMiddle(float remainingTime)
	{
		Debug.Log("Adjusting cam after reconnecting = " + remainingTime);

		// Also parks mainCam at camDownPos, since the argument defaults to false.
		StopMainCamAnimation();
		
		// reset 
		firstWaitingTime = 0f;
		secondWaitingTime = 0f;
		camIndex = 0;

		// With 22 s or more left, the sequence starts from its beginning.
		if (remainingTime >= 22)
		{
			Debug.LogError("Player Enter Before cam loop start starting loop from initial .. ");

			if (!pathCamera[0].GetComponent<CPC_CameraPath>().IsPlaying())
			{
				pathCamera[0].GetComponent<CPC_CameraPath>().PlayPath(0.2f);
			}
			StartCoroutine("ChageCameraAngleForOnline");
		}
		else if (remainingTime >= 17)
		{
            Debug.Log("Enter in  17 ");
           
			// For example, 20 s left gives firstWaitingTime 2, so the opening wait is 3 s.
			firstWaitingTime = 22f - remainingTime;
			if (!pathCamera[0].GetComponent<CPC_CameraPath>().IsPlaying())
			{
				pathCamera[0].GetComponent<CPC_CameraPath>().PlayPath(0.2f);
			}
			StartCoroutine("ChageCameraAngleForOnline");
		}
		else if (remainingTime >= 11)
		{
            Debug.Log("Enter in  11 ");
            firstWaitingTime = 5f;
			if (!pathCamera[0].GetComponent<CPC_CameraPath>().IsPlaying())
			{
				pathCamera[0].GetComponent<CPC_CameraPath>().PlayPath(0.2f);
			}
            // For example, 14.5 s left gives camIndex 2, clamped to a valid child index; if
            // camIndex is 0, the opening wait becomes 0 s.
            camIndex = (int)(17f - remainingTime);
			if (camIndex >= CameraParent.transform.childCount)
			{
				camIndex = CameraParent.transform.childCount - 1;
			}
			else if (camIndex < 0)
			{
				camIndex = 0;
			}
			StartCoroutine("ChageCameraAngleForOnline");
		}
		else if (remainingTime >= 0)
		{
            Debug.Log("Enter in  0 ");
            firstWaitingTime = 5f;
			// Skips the stepping, and the hold equals the remaining time (4 s left gives 4 s);
			// path 0 isn't played here, and below 0 nothing restarts.
			camIndex = CameraParent.transform.childCount;
			secondWaitingTime = 11f - remainingTime;
			StartCoroutine("ChageCameraAngleForOnline");
		}
	}
}
