/*
 * Drives the table screen's menus, friends, settings and store panels from one click handler.
 * Start looks up every panel by its scene name and hides the top-level ones. HandleButtons then
 * reads the name of the currently selected UI object to decide which panels to show or hide and
 * which tab or package sprites to swap. Store cases chain with goto, so opening the store also
 * selects the chips tab and its free package, and the gold tab selects its first package. Buttons
 * are fetched by name on each click, so nothing carries over between clicks except the panels'
 * active flags and the sprites already painted.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TableButtonHandles : MonoBehaviour
{
    /// <summary>
    /// Scratch slots reused by every case and helper; each lookup overwrites them, so a value only
    /// means something inside the call that set it.
    /// </summary>
    private Button Btn1, Btn2, Btn3, Btn4, Btn5, Btn6;
    /// <summary>
    /// Panel references resolved by name in Start; every later use dereferences them directly, so
    /// each lookup there has to succeed.
    /// </summary>
    private GameObject _menuPanel, _leave_table_panel, _chat_panel, _invite_friends_panel, _MainSettings_panel, _GeneralSettingsPanel, _NotificationSettingsPanel;
    private GameObject _Friends_Panel, _Friend_sub_panel, _searchFri_panel;
    private GameObject _dropPanel;
    /// <summary>
    /// The store panel plus the six chip package panels, the free one included; the chip cases keep
    /// exactly one of those six active.
    /// </summary>
    private GameObject _Store_Panel, _TwoM_Panel, _Free_Panel, _TenM_panel, _ThirtM_Panel, _OneTwo_panel, _ThriFiv_Pane;
    /// <summary>
    /// Sprites assigned in the Inspector: Store_sprite marks the chosen chip or gold package,
    /// Disabled_Srpite the unchosen chip packages, Free_sprite the chosen free-chips button and
    /// GoldSprite the unchosen gold packages.
    /// </summary>
    [SerializeField] Sprite Store_sprite;
    [SerializeField] Sprite Disabled_Srpite;
    [SerializeField] Sprite Free_sprite;
    [SerializeField] Sprite GoldSprite;
    /// <summary>
    /// Tab-header pair shared by the friends, settings and store tab rows: TopEnabled for the open
    /// tab, TopDisabled for the rest.
    /// </summary>
    [SerializeField] Sprite TopEnabled;
    [SerializeField] Sprite TopDisabled;
    /// <summary>
    /// Gold package panels, one per gold package button; _Chips_Panel and _Gold_Panel are the two
    /// containers switched by the store tabs.
    /// </summary>
    private GameObject _Twen_panel, _TwoH_panel, _OneK_panel, _TwoK_panel, _FivK_panel, _TwelvK_Panel, _Term_Panel;
    private GameObject _Chips_Panel, _Gold_Panel;
    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find only returns active objects, so every panel must be active in the scene
        // when Start runs; each is looked up first and hidden afterwards, because a panel hidden
        // before its lookup would come back null.
        _MainSettings_panel = GameObject.Find("Settings_panel");
        _invite_friends_panel = GameObject.Find("Invite_frineds_panel");
        _menuPanel = GameObject.Find("Menu_panel");
        _chat_panel = GameObject.Find("Chat_window_panel");
  
        _dropPanel = GameObject.Find("Drop_down");
        _leave_table_panel = GameObject.Find("LeaveTable_confirm");

        _Store_Panel = GameObject.Find("Store_Panel");

        _TwoM_Panel = GameObject.Find("TwoM_Panel");
        _Free_Panel = GameObject.Find("Free_panel");
        _TenM_panel = GameObject.Find("TenM_Panel");
        _ThirtM_Panel = GameObject.Find("ThirtM_Panel");
        _OneTwo_panel = GameObject.Find("OneTwoM_Panel");
        _ThriFiv_Pane = GameObject.Find("ThreFivM_Panel");
        _Chips_Panel = GameObject.Find("Chips_Panel");

        _Friends_Panel = GameObject.Find("Friends_Panel");
        _Friend_sub_panel = GameObject.Find("Main_Panel_Friends");
        _searchFri_panel = GameObject.Find("Search_Fr_Panel");
        // This hide sits between lookups, so any object looked up after it that lives under the
        // invite panel would no longer be found.
        _invite_friends_panel.gameObject.SetActive(false);

        _Gold_Panel = GameObject.Find("Gold_Panel");
        _Twen_panel = GameObject.Find("TwenCoin_Panel");
        _TwoH_panel = GameObject.Find("TwoH_panel");
        _OneK_panel = GameObject.Find("OneK_Panel");
        _TwoK_panel = GameObject.Find("TwoK_Panel");
        _FivK_panel = GameObject.Find("FiveK_panel");
        _TwelvK_Panel = GameObject.Find("TwelK_Panel");

        _GeneralSettingsPanel = GameObject.Find("Main_Panel_Settings");
        _NotificationSettingsPanel = GameObject.Find("Notification_setting_panel");
        // set off gameobjects 
        _MainSettings_panel.gameObject.SetActive(false);
        // The settings panel opens on its general tab.
        _NotificationSettingsPanel.gameObject.SetActive(false);
        // The chip, gold and package sub-panels are not hidden here, so their first visible state
        // is whatever the scene sets until a store tab is pressed.
        _Friends_Panel.gameObject.SetActive(false);
        _leave_table_panel.gameObject.SetActive(false);
        _menuPanel.gameObject.SetActive(false);
        _dropPanel.gameObject.SetActive(false);
        _chat_panel.gameObject.SetActive(false);
        _Store_Panel.gameObject.SetActive(false);

    }
    /// <summary>
    /// Dispatches on Object.ToString() of the selected object, which Unity renders as the object's
    /// name followed by " (UnityEngine.GameObject)", so each case label is a scene name plus that
    /// suffix. A name with no case does nothing, and renaming an object in the scene silently
    /// unhooks its case. It must run while the EventSystem has a selected object, as during a
    /// button click, because that object is dereferenced without a check.
    /// </summary>
    public void HandleButtons()
    {
        switch (EventSystem.current.currentSelectedGameObject.ToString())
        {
            // Chat_btn and Btn4 both open the chat window; it closes when the window panel itself
            // is the selected object.
            case "Chat_btn (UnityEngine.GameObject)":
                _chat_panel.gameObject.SetActive(true);
                break;

            case "Chat_window_panel (UnityEngine.GameObject)":
                _chat_panel.gameObject.SetActive(false);
                break;
            case "Btn4 (UnityEngine.GameObject)":
                _chat_panel.gameObject.SetActive(true);
                break;
            case "Drop_btn (UnityEngine.GameObject)":
                // Each press flips the drop panel from its own shown or hidden state, so the first
                // press shows it and the menu button has no say in it.
                if (_dropPanel.activeSelf)
                {
                    _dropPanel.gameObject.SetActive(false);
                }
                else
                {
                    _dropPanel.gameObject.SetActive(true);
                }
                break;
            case "Menu_btn (UnityEngine.GameObject)":
                // Flips the menu from its own state, so a press always opens a hidden menu, also
                // one that another button hid.
                if (_menuPanel.activeSelf)
                {
                    _menuPanel.gameObject.SetActive(false);
                }
                else
                {
                    _menuPanel.gameObject.SetActive(true);
                }
                break;
            // Only shows the confirmation; the menu stays open behind it until the No or close
            // button hides both.
            case "Leave_table_btn (UnityEngine.GameObject)":
                _leave_table_panel.gameObject.SetActive(true);
                break;
            // Closing or declining the leave prompt also hides the menu it was opened from.
            case "Leave_close_btn (UnityEngine.GameObject)":
                _leave_table_panel.gameObject.SetActive(false);
                _menuPanel.gameObject.SetActive(false);
                break;
            case "leave_No_btn (UnityEngine.GameObject)":
                _leave_table_panel.gameObject.SetActive(false);
                _menuPanel.gameObject.SetActive(false);
                break;
            case "leave_yes_btn (UnityEngine.GameObject)":
                // Loads the main menu asynchronously in the default single mode, which replaces
                // this scene, so no panel here needs resetting; the returned operation is not
                // kept.
                SceneManager.LoadSceneAsync("MainMenu");
                break;
            case "Invite_close_btn (UnityEngine.GameObject)":
                _invite_friends_panel.gameObject.SetActive(false);
                break;
            case "Invite_friends_btn (UnityEngine.GameObject)":
                // The menu is hidden before the invite panel opens, so only one of the two is
                // visible.
                _menuPanel.gameObject.SetActive(false);
                _invite_friends_panel.gameObject.SetActive(true);
                break;
            case "StandUp_btn (UnityEngine.GameObject)":
                // Greys the label and turns off the Button component, so the stand-up button stops
                // responding; nothing in this class turns it back on.
                Btn1 = GameObject.Find("StandUp_btn").GetComponent<Button>();
                Text txt = GameObject.Find("Standup_text").GetComponent<Text>();
                txt.color = Color.gray;
                Btn1.enabled = false;
                break;
            //split for friends panel 
            case "Friends_Fr_btn (UnityEngine.GameObject)":
                // The friends and search tabs are exclusive: the pressed tab gets TopEnabled and
                // its panel shown, the other gets TopDisabled and its panel hidden; Search_Fr_btn
                // mirrors this case.
                Btn1 = GameObject.Find("Friends_Fr_btn").GetComponent<Button>();
                Btn1.image.sprite = TopEnabled;
                Btn2 = GameObject.Find("Search_Fr_btn").GetComponent<Button>();
                Btn2.image.sprite = TopDisabled;
                _Friend_sub_panel.gameObject.SetActive(true);
                _searchFri_panel.gameObject.SetActive(false);
                break;
            case "Friends_Close_btn (UnityEngine.GameObject)":
                _Friends_Panel.gameObject.SetActive(false);
                break;
            case "Search_Fr_btn (UnityEngine.GameObject)":
                Btn1 = GameObject.Find("Friends_Fr_btn").GetComponent<Button>();
                Btn1.image.sprite = TopDisabled;
                Btn2 = GameObject.Find("Search_Fr_btn").GetComponent<Button>();
                Btn2.image.sprite = TopEnabled;
                _searchFri_panel.gameObject.SetActive(true);
                _Friend_sub_panel.gameObject.SetActive(false);
                break;
            //split for settings panel
            case "Settings_btn (UnityEngine.GameObject)":
                // Opening settings closes the menu; the tab last chosen inside settings stays as
                // it was, since no case resets it on opening.
                _MainSettings_panel.gameObject.SetActive(true);
                _menuPanel.gameObject.SetActive(false);
                break;
            case "Setting_close_btn (UnityEngine.GameObject)":
                _MainSettings_panel.gameObject.SetActive(false);
                break;

            // Shows one settings tab and hides the other, then repaints both headers with the
            // pressed tab passed first.
            case "General_pan_btn (UnityEngine.GameObject)":
                _GeneralSettingsPanel.gameObject.SetActive(true);
                _NotificationSettingsPanel.gameObject.SetActive(false);
                ChangeSettingsSpriteTop("General_pan_btn", "Notification_set_btn");
                break;

            case "Notification_set_btn (UnityEngine.GameObject)":
                _GeneralSettingsPanel.gameObject.SetActive(false);
                _NotificationSettingsPanel.gameObject.SetActive(true);
                ChangeSettingsSpriteTop("Notification_set_btn", "General_pan_btn");
                break;

            // C# has no fall-through, so goto case chains the store cases: Store_btn shows the
            // store, then runs the chips-tab case, which in turn runs Free_Chips_btn, leaving the
            // store on the chips tab with the free package selected.
            case "Store_btn (UnityEngine.GameObject)":
                _Store_Panel.gameObject.SetActive(true);
                goto case "Store_chips_Btn (UnityEngine.GameObject)";
            // The chosen free button gets Free_sprite instead of Store_sprite, so it is painted
            // here directly rather than through ChangeSpriteforChips; all six chip buttons must be
            // active, or a lookup returns null and GetComponent throws.
            case "Free_Chips_btn (UnityEngine.GameObject)":
                Btn1 = GameObject.Find("TwoM_Chip_Btn").GetComponent<Button>();
                Btn2 = GameObject.Find("TenM_Chip_Btn").GetComponent<Button>();
                Btn3 = GameObject.Find("ThirtM_Chip_Btn").GetComponent<Button>();
                Btn4 = GameObject.Find("oneTwoM_Chip_Btn").GetComponent<Button>();
                Btn5 = GameObject.Find("ThreFivM_Chip_Btn").GetComponent<Button>();
                Btn6 = GameObject.Find("Free_Chips_btn").GetComponent<Button>();
                Btn1.image.sprite = Disabled_Srpite;
                Btn2.image.sprite = Disabled_Srpite;
                Btn3.image.sprite = Disabled_Srpite;
                Btn4.image.sprite = Disabled_Srpite;
                Btn5.image.sprite = Disabled_Srpite;
                Btn6.image.sprite = Free_sprite;
                //set off gameobjects
                _TwoM_Panel.gameObject.SetActive(false);
                _Free_Panel.gameObject.SetActive(true);
                _OneTwo_panel.gameObject.SetActive(false);
                _ThirtM_Panel.gameObject.SetActive(false);
                _TenM_panel.gameObject.SetActive(false);
                _ThriFiv_Pane.gameObject.SetActive(false);
                break;
            // Each paid chip case passes its own button first, so ChangeSpriteforChips marks it
            // chosen and dims the other five, then keeps only its own panel of the six active. For
            // example, TenM_Chip_Btn passes TenM first and ends with only _TenM_panel active.
            case "TwoM_Chip_Btn (UnityEngine.GameObject)":
                ChangeSpriteforChips("TwoM_Chip_Btn", "Free_Chips_btn", "TenM_Chip_Btn", "ThirtM_Chip_Btn", "oneTwoM_Chip_Btn", "ThreFivM_Chip_Btn");
                _TwoM_Panel.gameObject.SetActive(true);
                _Free_Panel.gameObject.SetActive(false);
                _OneTwo_panel.gameObject.SetActive(false);
                _ThirtM_Panel.gameObject.SetActive(false);
                _TenM_panel.gameObject.SetActive(false);
                _ThriFiv_Pane.gameObject.SetActive(false);
                break;
            case "TenM_Chip_Btn (UnityEngine.GameObject)":
                ChangeSpriteforChips("TenM_Chip_Btn", "Free_Chips_btn", "TwoM_Chip_Btn", "ThirtM_Chip_Btn", "oneTwoM_Chip_Btn", "ThreFivM_Chip_Btn");
                _TwoM_Panel.gameObject.SetActive(false);
                _Free_Panel.gameObject.SetActive(false);
                _OneTwo_panel.gameObject.SetActive(false);
                _ThirtM_Panel.gameObject.SetActive(false);
                _TenM_panel.gameObject.SetActive(true);
                _ThriFiv_Pane.gameObject.SetActive(false);
                break;
            case "ThirtM_Chip_Btn (UnityEngine.GameObject)":
                ChangeSpriteforChips("ThirtM_Chip_Btn", "Free_Chips_btn", "TwoM_Chip_Btn", "TenM_Chip_Btn", "oneTwoM_Chip_Btn", "ThreFivM_Chip_Btn");
                _TwoM_Panel.gameObject.SetActive(false);
                _Free_Panel.gameObject.SetActive(false);
                _OneTwo_panel.gameObject.SetActive(false);
                _ThirtM_Panel.gameObject.SetActive(true);
                _TenM_panel.gameObject.SetActive(false);
                _ThriFiv_Pane.gameObject.SetActive(false);
                break;
            case "oneTwoM_Chip_Btn (UnityEngine.GameObject)":
                ChangeSpriteforChips("oneTwoM_Chip_Btn", "Free_Chips_btn", "TwoM_Chip_Btn", "TenM_Chip_Btn", "ThirtM_Chip_Btn", "ThreFivM_Chip_Btn");
                _TwoM_Panel.gameObject.SetActive(false);
                _Free_Panel.gameObject.SetActive(false);
                _OneTwo_panel.gameObject.SetActive(true);
                _ThirtM_Panel.gameObject.SetActive(false);
                _TenM_panel.gameObject.SetActive(false);
                _ThriFiv_Pane.gameObject.SetActive(false);
                break;
            case "ThreFivM_Chip_Btn (UnityEngine.GameObject)":
                ChangeSpriteforChips("ThreFivM_Chip_Btn", "Free_Chips_btn", "TwoM_Chip_Btn", "TenM_Chip_Btn", "ThirtM_Chip_Btn", "oneTwoM_Chip_Btn");
                _TwoM_Panel.gameObject.SetActive(false);
                _Free_Panel.gameObject.SetActive(false);
                _OneTwo_panel.gameObject.SetActive(false);
                _ThirtM_Panel.gameObject.SetActive(false);
                _TenM_panel.gameObject.SetActive(false);
                _ThriFiv_Pane.gameObject.SetActive(true);
                break;
            //store 
            case "Store_Gold_Btn (UnityEngine.GameObject)":
                ChangeStateActiveTop("Store_Gold_Btn", "Store_chips_Btn", "Store_Term_btn");
                _Chips_Panel.gameObject.SetActive(false);
                _Gold_Panel.gameObject.SetActive(true);
                goto case "twen_Coin_btn (UnityEngine.GameObject)";
            case "Store_chips_Btn (UnityEngine.GameObject)":
                // The chips tab continues into Free_Chips_btn, so switching back to chips always
                // resets the choice to the free package.
                ChangeStateActiveTop("Store_chips_Btn", "Store_Gold_Btn", "Store_Term_btn");
                _Chips_Panel.gameObject.SetActive(true);
                _Gold_Panel.gameObject.SetActive(false);
                goto case "Free_Chips_btn (UnityEngine.GameObject)";
            // The third store tab hides both the chips and gold panels and shows nothing in their
            // place here.
            case "Store_Term_btn (UnityEngine.GameObject)":
                ChangeStateActiveTop("Store_Term_btn", "Store_Gold_Btn", "Store_chips_Btn");
                _Chips_Panel.gameObject.SetActive(false);
                _Gold_Panel.gameObject.SetActive(false);
                break;

            // Gold package cases mirror the chip ones: the pressed button goes first to
            // ChangeSpriteforGold, and only its panel of the six stays active.
            case "twen_Coin_btn (UnityEngine.GameObject)":
                ChangeSpriteforGold("twen_Coin_btn", "TwoHM_Coin_Btn", "OneK_Coin_Btn", "TwoK_Coin_Btn", "FiveK_Coin_Btn", "TwelveK_Coin_Btn");
                _Twen_panel.gameObject.SetActive(true);
                _TwoH_panel.gameObject.SetActive(false);
                _OneK_panel.gameObject.SetActive(false);
                _TwoK_panel.gameObject.SetActive(false);
                _FivK_panel.gameObject.SetActive(false);
                _TwelvK_Panel.gameObject.SetActive(false);
                break;
            case "TwoHM_Coin_Btn (UnityEngine.GameObject)":
                ChangeSpriteforGold("TwoHM_Coin_Btn", "twen_Coin_btn", "OneK_Coin_Btn", "TwoK_Coin_Btn", "FiveK_Coin_Btn", "TwelveK_Coin_Btn");
                _Twen_panel.gameObject.SetActive(false);
                _TwoH_panel.gameObject.SetActive(true);
                _OneK_panel.gameObject.SetActive(false);
                _TwoK_panel.gameObject.SetActive(false);
                _FivK_panel.gameObject.SetActive(false);
                _TwelvK_Panel.gameObject.SetActive(false);
                break;
            case "OneK_Coin_Btn (UnityEngine.GameObject)":
                ChangeSpriteforGold("OneK_Coin_Btn", "twen_Coin_btn", "TwoHM_Coin_Btn", "TwoK_Coin_Btn", "FiveK_Coin_Btn", "TwelveK_Coin_Btn");
                _Twen_panel.gameObject.SetActive(false);
                _TwoH_panel.gameObject.SetActive(false);
                _OneK_panel.gameObject.SetActive(true);
                _TwoK_panel.gameObject.SetActive(false);
                _FivK_panel.gameObject.SetActive(false);
                _TwelvK_Panel.gameObject.SetActive(false);
                break;
            case "TwoK_Coin_Btn (UnityEngine.GameObject)":
                ChangeSpriteforGold("TwoK_Coin_Btn", "twen_Coin_btn", "TwoHM_Coin_Btn", "OneK_Coin_Btn", "FiveK_Coin_Btn", "TwelveK_Coin_Btn");
                _Twen_panel.gameObject.SetActive(false);
                _TwoH_panel.gameObject.SetActive(false);
                _OneK_panel.gameObject.SetActive(false);
                _TwoK_panel.gameObject.SetActive(true);
                _FivK_panel.gameObject.SetActive(false);
                _TwelvK_Panel.gameObject.SetActive(false);
                break;
            case "FiveK_Coin_Btn (UnityEngine.GameObject)":
                ChangeSpriteforGold("FiveK_Coin_Btn", "twen_Coin_btn", "TwoHM_Coin_Btn", "OneK_Coin_Btn", "TwoK_Coin_Btn", "TwelveK_Coin_Btn");
                _Twen_panel.gameObject.SetActive(false);
                _TwoH_panel.gameObject.SetActive(false);
                _OneK_panel.gameObject.SetActive(false);
                _TwoK_panel.gameObject.SetActive(false);
                _FivK_panel.gameObject.SetActive(true);
                _TwelvK_Panel.gameObject.SetActive(false);
                break;
            case "TwelveK_Coin_Btn (UnityEngine.GameObject)":
                ChangeSpriteforGold("TwelveK_Coin_Btn", "twen_Coin_btn", "TwoHM_Coin_Btn", "OneK_Coin_Btn", "TwoK_Coin_Btn", "FiveK_Coin_Btn");
                _Twen_panel.gameObject.SetActive(false);
                _TwoH_panel.gameObject.SetActive(false);
                _OneK_panel.gameObject.SetActive(false);
                _TwoK_panel.gameObject.SetActive(false);
                _FivK_panel.gameObject.SetActive(false);
                _TwelvK_Panel.gameObject.SetActive(true);
                break;

            // Closing by button or by the store's dark backdrop only hides the store; the tab and
            // package choice stay as they were until Store_btn runs the chain again.
            case "Store_Close_btn (UnityEngine.GameObject)":
                _Store_Panel.gameObject.SetActive(false);
                break;
            case "Black_panel_Store (UnityEngine.GameObject)":
                _Store_Panel.gameObject.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// Finds six buttons by name, paints the first with Store_sprite and the other five with
    /// Disabled_Srpite; argument order is what picks the highlighted one, so the pressed button
    /// must come first. Each name must belong to an active object with a Button, or the lookup
    /// throws.
    /// </summary>
    void ChangeSpriteforChips(string bt1, string bt2, string bt3, string bt4, string bt5, string bt6){
        Btn1 = GameObject.Find(bt1).GetComponent<Button>();
        Btn2 = GameObject.Find(bt2).GetComponent<Button>();
        Btn3 = GameObject.Find(bt3).GetComponent<Button>();
        Btn4 = GameObject.Find(bt4).GetComponent<Button>();
        Btn5 = GameObject.Find(bt5).GetComponent<Button>();
        Btn6 = GameObject.Find(bt6).GetComponent<Button>();
        Btn1.image.sprite = Store_sprite;
        Btn2.image.sprite = Disabled_Srpite;
        Btn3.image.sprite = Disabled_Srpite;
        Btn4.image.sprite = Disabled_Srpite;
        Btn5.image.sprite = Disabled_Srpite;
        Btn6.image.sprite = Disabled_Srpite;
    }

    /// <summary>
    /// Same pattern as ChangeSpriteforChips, but the unchosen gold packages go back to GoldSprite
    /// rather than a dimmed sprite.
    /// </summary>
    void ChangeSpriteforGold(string bt1, string bt2, string bt3, string bt4, string bt5, string bt6){
        Btn1 = GameObject.Find(bt1).GetComponent<Button>();
        Btn2 = GameObject.Find(bt2).GetComponent<Button>();
        Btn3 = GameObject.Find(bt3).GetComponent<Button>();
        Btn4 = GameObject.Find(bt4).GetComponent<Button>();
        Btn5 = GameObject.Find(bt5).GetComponent<Button>();
        Btn6 = GameObject.Find(bt6).GetComponent<Button>();
        Btn1.image.sprite = Store_sprite;
        Btn2.image.sprite = GoldSprite;
        Btn3.image.sprite = GoldSprite;
        Btn4.image.sprite = GoldSprite;
        Btn5.image.sprite = GoldSprite;
        Btn6.image.sprite = GoldSprite;
    }

    /// <summary>
    /// Paints the first of the three store tab headers with TopEnabled and the other two with
    /// TopDisabled.
    /// </summary>
    void ChangeStateActiveTop(string bt1, string bt2, string bt3){
        Btn1 = GameObject.Find(bt1).GetComponent<Button>();
        Btn2 = GameObject.Find(bt2).GetComponent<Button>();
        Btn3 = GameObject.Find(bt3).GetComponent<Button>();
        Btn1.image.sprite = TopEnabled;
        Btn2.image.sprite = TopDisabled;
        Btn3.image.sprite = TopDisabled;
    }

    /// <summary>
    /// Two-tab version for the settings headers: the first name is painted enabled, the second
    /// disabled.
    /// </summary>
    void ChangeSettingsSpriteTop(string bt1, string bt2){
        Btn1 = GameObject.Find(bt1).GetComponent<Button>();
        Btn2 = GameObject.Find(bt2).GetComponent<Button>();
        Btn1.image.sprite = TopEnabled;
        Btn2.image.sprite = TopDisabled;
    }

    /// <summary>
    /// Empty; every change in this class happens in response to clicks through HandleButtons.
    /// </summary>
    void Update()
    {

    }
}
