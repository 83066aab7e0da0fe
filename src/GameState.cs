using UnityEngine;

/// <summary>
/// The mode being played (single player, live, online, with friends, tournament). It lives
/// across scenes so the table scenes read the mode the menu chose.
/// </summary>
public class GameState : MonoBehaviour
{
    public static GameState Instance;
    public GStates CURRENT_STATE = GStates.NONE;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
