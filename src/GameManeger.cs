using UnityEngine;

/// <summary>
/// The signed-in user and the player's settings, kept for the whole session across scenes. The values that
/// outlive a restart are read back from PlayerPrefs when it wakes.
/// </summary>
public class GameManeger : MonoBehaviour
{
    public static GameManeger SharedInstance;

    public int USER_ID;
    public string Token = string.Empty;
    public string Email = string.Empty;
    public string Password = string.Empty;
    public string UserName = string.Empty;
    public string GamePoints = "0";
    public string GamePoints_Gold = "0";
    // "2" is an account not yet linked (the profile shows the Facebook and Google buttons in place of sign-out).
    public string AccountType = string.Empty;
    public string Otp = string.Empty;
    public int allReadyLogin;
    public int IsTutorialComplite;
    public int CallFirsttimeShare;
    public float soundVolume = 1f;
    public float musicVolume = 1f;
    // 0 is the double zero (American) table, 1 the single zero (European) table.
    public int SelectNumber_SigleZeroDubbleZerotable;
    public int currentTableIndex;
    public int chipsAllow_Minimum;
    public int chipsAllow_Maximum;
    public Sprite ProflePic_InProfile;
    public bool isClickNetPopUp;

    void Awake()
    {
        SharedInstance = this;
        DontDestroyOnLoad(gameObject);
        allReadyLogin = PlayerPrefs.GetInt("allReadyLogin", 0);
        Email = PlayerPrefs.GetString("loginName", string.Empty);
        Password = PlayerPrefs.GetString("loginPassword", string.Empty);
        Otp = PlayerPrefs.GetString("Otp", string.Empty);
        IsTutorialComplite = PlayerPrefs.GetInt("IsTutorialComplite", 0);
        CallFirsttimeShare = PlayerPrefs.GetInt("CallFirsttimeShare", 0);
        soundVolume = PlayerPrefs.GetFloat("SoundVolume", 1f);
        musicVolume = PlayerPrefs.GetFloat("musicVolume", 1f);
    }

    /// <summary>
    /// Ends the session on this device: the stored login is forgotten, so the next start shows the login panel,
    /// and the menu goes back to it now.
    /// </summary>
    public void LogOutOnQuit()
    {
        USER_ID = 0;
        Token = string.Empty;
        Email = string.Empty;
        Password = string.Empty;
        UserName = string.Empty;
        GamePoints = "0";
        GamePoints_Gold = "0";
        Otp = string.Empty;
        PlayerPrefs.DeleteKey("loginName");
        PlayerPrefs.DeleteKey("loginPassword");
        PlayerPrefs.DeleteKey("Otp");
        // clearProfileDetails clears and saves allReadyLogin, closes the profile and shows the login panel.
        MainMenuController.Instance.clearProfileDetails();
        PlayerPrefs.Save();
    }
}
