using UnityEngine;

/// <summary>
/// The online table's wheel: a spin turns the wheel and runs the ball (Pawn) round it for the spin time, then
/// drops the ball into the pocket of the server's number (pockets are children of pocketsParent named by number)
/// and shows that number.
/// </summary>
public class WheelController : MonoBehaviour
{
    public static WheelController Instance;
    public GameObject Pawn;
    public Vector3 pawnInitialPos;
    public MeshRenderer ballMesh;
    public string currentNumber;
    public Transform wheel;
    public Transform pocketsParent;
    public float wheelSpeed = 90f;
    public float ballSpeed = 300f;
    // The ball lands 4 seconds before the camera loop (22 s) ends.
    public float SPIN_TIME = 18f;

    bool isSpinning;
    float spinTimeLeft;

    void Awake()
    {
        Instance = this;
        pawnInitialPos = Pawn.transform.position;
        ballMesh.enabled = false;
    }

    void Update()
    {
        if (!isSpinning)
            return;
        wheel.Rotate(0, 0, wheelSpeed * Time.deltaTime);
        Pawn.transform.RotateAround(wheel.position, Vector3.forward, -ballSpeed * Time.deltaTime);
        spinTimeLeft -= Time.deltaTime;
        if (spinTimeLeft <= 0)
        {
            ShowBallAtNumber(currentNumber);
        }
    }

    public void startBallRotation(string number)
    {
        StartWheelAnimationFromMiddleForOnlineMode((int)SPIN_TIME, number);
    }

    /// <summary>
    /// Spins for the given seconds only (a spin joined part way after a reconnect).
    /// </summary>
    public void StartWheelAnimationFromMiddleForOnlineMode(int time, string number)
    {
        currentNumber = number;
        Pawn.transform.position = pawnInitialPos;
        ballMesh.enabled = true;
        spinTimeLeft = time;
        isSpinning = true;
        SoundController.Instance.AllSound[7].Play();
    }

    public void ShowBallAtNumber(string number)
    {
        isSpinning = false;
        currentNumber = number;
        SoundController.Instance.StopBallSound();
        Pawn.transform.position = pocketsParent.Find(number).position;
        ballMesh.enabled = true;
        InGameUiManager.instance.Show_WinNumber(number);
    }

    /// <summary>
    /// Stops the spin where the ball is; with isResetBall the ball also goes back to its start, hidden.
    /// </summary>
    public void stopBallRotation(bool isResetBall = false)
    {
        isSpinning = false;
        SoundController.Instance.StopBallSound();
        if (isResetBall)
            ResetPawnPos();
    }

    public void ResetPawnPos()
    {
        Pawn.transform.position = pawnInitialPos;
        ballMesh.enabled = false;
    }
}
