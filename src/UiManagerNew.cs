/*
 * Menu controller that shows one panel from AllPanels at a time and starts loading the GamePlay
 * scene. Each button handler sets panelIndex to a fixed slot, hides every panel through
 * CloseAllPanel, then activates that slot. Start opens slot 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UiManagerNew : MonoBehaviour {

    /// <summary>
    /// Handlers hard-code slots up to 11, so this array needs at least 12 entries or those buttons
    /// throw IndexOutOfRangeException.
    /// </summary>
    public GameObject[] AllPanels;
    int panelIndex;

    void Start () {
        LoginPanel();
	}

    public void LoginPanel()
    {
       

        panelIndex = 0;
        CloseAllPanel();
        AllPanels[panelIndex].SetActive(true);
    }

    public void PlayBtn()
    {
       
            // With the default single load mode, GamePlay replaces the current scene once loading
            // finishes.
            SceneManager.LoadSceneAsync("GamePlay");
    }

    public void CloseAllPanel()
    {
        for (int i = 0; i < AllPanels.Length; i++)
        {
            AllPanels[i].SetActive(false);
        }
    }
    public void FriendsPanelBtn()
    {
        panelIndex = 4;
        CloseAllPanel();
        AllPanels[panelIndex].SetActive(true);
    }
    public void StorePanelBtn()
    {
        panelIndex = 11;
        CloseAllPanel();
        AllPanels[panelIndex].SetActive(true);
    }
    public void SignInPanelBtn()
    {
        panelIndex = 7;
        CloseAllPanel();
        AllPanels[panelIndex].SetActive(true);
    }
    public void SettingPanelBtn()
    {
        panelIndex = 6;
        CloseAllPanel();
        AllPanels[panelIndex].SetActive(true);
    }
    public void SignInPanelOptionBtn()
    {
        panelIndex = 10;
        CloseAllPanel();
        AllPanels[panelIndex].SetActive(true);
    }

    public void DailyBonusPanelBtn()
    {
        panelIndex = 5;
        CloseAllPanel();
        AllPanels[panelIndex].SetActive(true);
    }

    public void invitePanelTwoBtn()
    {
        panelIndex = 2;
        CloseAllPanel();
        AllPanels[panelIndex].SetActive(true);
    }
    /// <summary>
    /// Shows slot 7, the same panel SignInPanelBtn opens.
    /// </summary>
    public void CloseOnSignInOptionBtn()
    {
        panelIndex = 7;
        CloseAllPanel();
        AllPanels[panelIndex].SetActive(true);
    }
    /// <summary>
    /// Same result as LoginPanel: back to slot 0.
    /// </summary>
    public void CloseBtn()
    {
        panelIndex = 0;
        CloseAllPanel();
        AllPanels[panelIndex].SetActive(true);
    }
}
