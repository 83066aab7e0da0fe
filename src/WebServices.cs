/*
 * Wraps the game's web API in one scene object: each public call builds a request object, runs it
 * through the shared Post coroutine and, on a status-1 reply, updates GameManeger.SharedInstance
 * and whichever menu or table UI is loaded. Post serializes the body, sends the stored token as a
 * header and passes every failure to ShowError, which shows it on the first UI controller that
 * exists. SetUserDetails is the common last step that copies a reply's user object into
 * GameManeger, so login, detail, redeem and reward calls all leave the same fields refreshed. Chip
 * and bet limits are fetched at Start and again after login, then held in chipsCriterias;
 * SetChipsCriteriasForTournament can overwrite the tournament entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// The game's web API calls. Each one posts its request class as JSON to BaseUrl + the call's name
/// and hands the reply ({"status", "message", "resultObject"}) to the menu or the table scene.
/// </summary>
public class WebServices : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if several WebServices wake, the last one is the instance, and nothing here
    /// removes the others.
    /// </summary>
    public static WebServices instance;
    public string BaseUrl = "https://www.game-server.example/roulette_virtual//MobileApi/Mobileapi/";
    // The received top-up rows listed by GetUserDetails, answered by RecievTopUp/RejectTopUp.
    public List<GameObject> ElementRecevierItemList = new List<GameObject>();
    /// <summary>
    /// Stays null until a getAllChipsCriterias reply arrives, so GetChipsCriterias returns null
    /// before then and SetChipsCriteriasForTournament needs it to be set first.
    /// </summary>
    ChipsCriterias chipsCriterias;

    void Awake()
    {
        // Set in Awake rather than Start so that other objects' Start methods can already reach
        // the instance.
        instance = this;
    }

    void Start()
    {
        // Runs with whatever token GameManeger holds at startup; loginUser fetches again once it
        // has stored the new token.
        GetAllChipsCriterias();
    }

    /// <summary>
    /// Posts body as JSON. A reply with status 1 goes to onSuccess; any other reply shows the
    /// server's message (no reply, the connection message) on the scene's message screen and then runs onRefused.
    /// </summary>
    public IEnumerator Post(string api, object body, Action<JObject> onSuccess, Action onRefused = null)
    {
        Dictionary<string, string> postHeader = new Dictionary<string, string>();
        postHeader.Add("Content-Type", "application/json");
        // The token is read at send time, so a request started after loginUser stores it carries
        // the new one.
        postHeader.Add("token", GameManeger.SharedInstance.Token);
        string jsonStr = JsonConvert.SerializeObject(body);
        LogHandller.Log(api + " request = " + jsonStr);
        // Passing a body makes WWW send a POST; ServerSetting.Apply gets the full address and its
        // result is what is requested.
        WWW www = new WWW(ServerSetting.Apply(BaseUrl + api), Encoding.UTF8.GetBytes(jsonStr), postHeader);
        // Yielding the WWW suspends the coroutine until the request ends, so onSuccess and
        // onRefused run on a later frame, on the main thread.
        yield return www;
        LogHandller.Log(api + " response = " + www.text);
        // An empty body becomes null and takes the maintenance message below; text that is not
        // JSON makes JObject.Parse throw, which ends the coroutine without either callback.
        JObject reply = string.IsNullOrEmpty(www.text) ? null : JObject.Parse(www.text);
        // Only status 1 counts as success; for example, status 0 with message "Wrong password"
        // shows that message and then runs onRefused.
        if (reply != null && (int)reply["status"] == 1)
        {
            onSuccess(reply);
            // Stops here so the error display below never follows a successful reply.
            yield break;
        }
        ShowError(reply == null ? "Server is under maintenance or internet connection not available." : (string)reply["message"]);
        if (onRefused != null)
        {
            onRefused();
        }
    }

    /// <summary>
    /// Checks the main menu first, then the table scene, then UiManager, so at most one of them
    /// shows the message; if none exists, the message is only logged.
    /// </summary>
    void ShowError(string message)
    {
        LogHandller.LogError(message);
        if (MainMenuController.Instance != null)
        {
            MainMenuController.Instance.ShowLoading(false);
            MainMenuController.Instance.ONShowMesasageSceen("Message", message);
        }
        else if (InGameUiManager.instance != null)
        {
            InGameUiManager.instance.togglePopUP(Screens.LOADING, false);
            InGameUiManager.instance.showMessage(message);
        }
        else if (UiManager.SharedInstance != null)
        {
            UiManager.SharedInstance.ONShowMesasageSceen("Message", message);
        }
    }

    /// <summary>Keeps the signed-in user's details from a reply's user object.</summary>
    void SetUserDetails(JToken user)
    {
        // The id is cast to int, while chips and gold stay as the strings the server sent.
        GameManeger.SharedInstance.USER_ID = (int)user["id"];
        GameManeger.SharedInstance.UserName = (string)user["username"];
        GameManeger.SharedInstance.GamePoints = (string)user["chips"];
        GameManeger.SharedInstance.GamePoints_Gold = (string)user["gold"];
        GameManeger.SharedInstance.AccountType = (string)user["account_type"];
        if (MainMenuController.Instance != null)
        {
            // On the table scene, only GameManeger is updated; the points on screen are refreshed
            // only while the main menu exists.
            MainMenuController.Instance.ShowUserPoints();
        }
    }

    public void loginUser(string email, string password)
    {
        Login login = new Login();
        login.email = email;
        login.password = password;
        // If the server refuses, the login panel is opened again so the user can retry.
        StartCoroutine(Post("login", login, reply =>
        {
            JToken user = reply["resultObject"];
            // The token is stored before GetAllChipsCriterias below, so that request already
            // carries it.
            GameManeger.SharedInstance.Token = (string)user["token"];
            GameManeger.SharedInstance.Email = email;
            GameManeger.SharedInstance.Password = password;
            GameManeger.SharedInstance.allReadyLogin = 1;
            // Keeps the credentials and the allReadyLogin flag in PlayerPrefs, and Save writes
            // them out at once.
            PlayerPrefs.SetString("loginName", email);
            PlayerPrefs.SetString("loginPassword", password);
            PlayerPrefs.SetInt("allReadyLogin", 1);
            PlayerPrefs.Save();
            SetUserDetails(user);
            // Fetches the limits again now that the request is sent with the new token.
            GetAllChipsCriterias();
            MainMenuController controller = MainMenuController.Instance;
            controller.DetactiveAllPannal();
            controller.MainMenuPannal.SetActive(true);
            if (GameManeger.SharedInstance.IsTutorialComplite == 0)
            {
                controller.Tutorial_Panal.SetActive(true);
            }
            controller.ShowLoading(false);
            JToken reward = user["dailyReward"];
            // A missing dailyReward and a JSON null both skip the reward panel.
            if (reward != null && reward.Type != JTokenType.Null)
            {
                controller.OnDailyReward_Pannal((string)reward["day"], (string)reward["chips"]);
            }
        }, () => MainMenuController.Instance.LoginPannal.SetActive(true)));
    }

    public void Register(bool isSocial, string email, string password, bool isGuest)
    {
        Registration registration = new Registration();
        registration.email = email;
        registration.password = password;
        // A social account sends its email as the social id too.
        registration.socialId = isSocial ? email : string.Empty;
        registration.mobileNo = string.Empty;
        registration.username = isGuest ? "Guest" : email;
        // 1 is a Facebook account, 2 a guest account not yet linked.
        registration.accountType = isSocial ? "1" : (isGuest ? "2" : "0");
        MainMenuController.Instance.ShowLoading(true);
        // After registration succeeds, the same credentials log in; a refusal has no callback, and
        // ShowError hides the loading screen.
        StartCoroutine(Post("registration", registration, reply => loginUser(email, password)));
    }

    public void logoutUser(string loginName)
    {
        Login logout = new Login();
        logout.email = loginName;
        // Success clears only the token; the credentials saved in PlayerPrefs by loginUser stay.
        StartCoroutine(Post("logout", logout, reply =>
        {
            GameManeger.SharedInstance.Token = string.Empty;
            MainMenuController.Instance.clearProfileDetails();
        }));
    }

    /// <summary>
    /// Refreshes the user's points and lists the top-up requests other users sent to them, one
    /// ElementRecievedItem row each.
    /// </summary>
    public void GetUserDetails()
    {
        UserId userId = new UserId();
        userId.userId = GameManeger.SharedInstance.USER_ID.ToString();
        StartCoroutine(Post("getUserDetails", userId, reply =>
        {
            JToken user = reply["resultObject"];
            SetUserDetails(user);
            MainMenuController controller = MainMenuController.Instance;
            // Destroys the rows of the previous call first, so calling this again (as
            // UpdateTopUpRequest does) never duplicates rows.
            for (int i = 0; i < ElementRecevierItemList.Count; i++)
            {
                Destroy(ElementRecevierItemList[i]);
            }
            ElementRecevierItemList.Clear();
            // Each request needs fromUsername, amount and requestId; requestId is stored on the
            // row's ElementRecievedItem so the row knows which request it shows.
            foreach (JToken request in user["topUpRequests"])
            {
                GameObject row = Instantiate(controller.pref_TransferableHistory, controller.parnt_TransferableredeemHistory.transform);
                row.SetActive(true);
                // Find searches only the row's direct children, so the prefab needs children named
                // exactly Name and Amount.
                row.transform.Find("Name").GetComponent<Text>().text = (string)request["fromUsername"];
                row.transform.Find("Amount").GetComponent<Text>().text = (string)request["amount"];
                row.GetComponent<ElementRecievedItem>().requestId_ofRecievedItem = (string)request["requestId"];
                ElementRecevierItemList.Add(row);
            }
        }));
    }

    /// <summary>
    /// Saves the user's name and points. A spin credit (isSpin) shows the amount won on the wheel.
    /// </summary>
    public void UpdateUserDetails(string gamePoints, string userName, bool isSpin, string spinAmount)
    {
        UpdateUserDetais details = new UpdateUserDetais();
        details.username = userName;
        details.gamePoints = gamePoints;
        // The server takes the flag as the string "1" or "0".
        details.isSpin = isSpin ? "1" : "0";
        StartCoroutine(Post("updateUserDetails", details, reply =>
        {
            SetUserDetails(reply["resultObject"]);
            if (MainMenuController.Instance != null)
            {
                MainMenuController.Instance.ProfileDetails();
            }
            if (isSpin)
            {
                // SpinWheel.Instance must already exist whenever isSpin is true.
                SpinWheel.Instance.ShowWin(spinAmount);
            }
        }));
    }

    /// <summary>Lists one page of the user's transactions under HistoryPrefabParent.</summary>
    public void GetAllTransatction(int page)
    {
        GetAllTransaction transaction = new GetAllTransaction();
        // Rows are appended under HistoryPrefabParent without clearing, so loading page 2 adds its
        // rows below those of page 1.
        transaction.currentpage = page;
        StartCoroutine(Post("getAllTransaction", transaction, reply =>
        {
            MainMenuController controller = MainMenuController.Instance;
            JToken result = reply["resultObject"];
            controller.Earned_Amount.text = (string)result["earned"];
            controller.Spend_Amount.text = (string)result["spent"];
            foreach (JToken row in result["transactions"])
            {
                GameObject history = Instantiate(controller.HistoryPrefab, controller.HistoryPrefabParent.transform);
                history.SetActive(true);
                history.transform.Find("Date").GetComponent<Text>().text = (string)row["date"];
                history.transform.Find("Description").GetComponent<Text>().text = (string)row["description"];
                history.transform.Find("Amount").GetComponent<Text>().text = (string)row["amount"];
            }
        }));
    }

    /// <summary>Sends points to another account; the server's answer and the new points are shown.</summary>
    public void RequestRedeemMoney(string accountNumber, string amount)
    {
        RedeemMoney redeem = new RedeemMoney();
        // The account number is sent in the tranferMethod field.
        redeem.tranferMethod = accountNumber;
        redeem.amount = amount;
        StartCoroutine(Post("redeemMoney", redeem, reply =>
        {
            SetUserDetails(reply["resultObject"]);
            MainMenuController.Instance.ONShowMesasageSceen("Message", (string)reply["message"]);
        }));
    }

    /// <summary>Answers a received top-up request: status 2 accepts it, 3 rejects it.</summary>
    public void UpdateTopUpRequest(string status, string requestId)
    {
        UpdateTopUpRequest request = new UpdateTopUpRequest();
        request.requestId = requestId;
        request.status = status;
        StartCoroutine(Post("updateTopUpRequest", request, reply =>
        {
            MainMenuController.Instance.ONShowMesasageSceen("Message", (string)reply["message"]);
            // Reloads points and the received-request list so the screen matches the server after
            // the answer.
            GetUserDetails();
        }));
    }

    public void ClaimeRewards(string rewardChips)
    {
        ClaimReward reward = new ClaimReward();
        reward.rewardChips = rewardChips;
        StartCoroutine(Post("claimReward", reward, reply =>
        {
            SetUserDetails(reply["resultObject"]);
            MainMenuController.Instance.CallDailyrewardAmimation();
        }));
    }

    /// <summary>Loads the wheel's values into SpinWheel and opens the spin panel of the scene in use.</summary>
    public void GetAllSpinWheelValue()
    {
        // An empty Transaction is serialized as the body, since the call needs no parameters.
        StartCoroutine(Post("getAllSpinWheelValue", new Transaction(), reply =>
        {
            List<string> values = new List<string>();
            foreach (JToken value in reply["resultObject"])
            {
                values.Add((string)value["value"]);
            }
            // The panel opens first: its SpinWheel wakes (and sets Instance) when first shown.
            if (MainMenuController.Instance != null)
            {
                MainMenuController.Instance.ShowLoading(false);
                MainMenuController.Instance.MainMenuPannal.SetActive(false);
                MainMenuController.Instance.SpinPanel.SetActive(true);
            }
            else
            {
                InGameUiManager.instance.togglePopUP(Screens.LOADING, false);
                InGameUiManager.instance.togglePopUP(Screens.SPINWHEEL, true);
            }
            SpinWheel.Instance.SetValues(values);
        }));
    }

    /// <summary>One Tournament_Prefab row per tournament under Tournament_Parents, each opening its details.</summary>
    public void GetAllTournament()
    {
        StartCoroutine(Post("getAllTournament", new Transaction(), reply =>
        {
            MainMenuController controller = MainMenuController.Instance;
            // Destroy takes effect at the end of the frame, so the loop can walk the children
            // while the new rows are added after it.
            foreach (Transform child in controller.Tournament_Parents.transform)
            {
                Destroy(child.gameObject);
            }
            int i = 0;
            foreach (JToken tournament in reply["resultObject"])
            {
                // Copied into locals inside the loop so that each button's lambda captures its own
                // tournament's values.
                string id = (string)tournament["id"];
                string entryFee = (string)tournament["participatingChip"];
                string minimumBet = (string)tournament["minimumBet"];
                string maximumBet = (string)tournament["maximumBet"];
                string chipsAllow = (string)tournament["chipsAllow"];
                string noOfRounds = (string)tournament["noOfRounds"];
                // Cycles through the prefabs by index; with three prefabs, tournaments 0 to 4 use
                // prefabs 0, 1, 2, 0, 1.
                GameObject row = Instantiate(controller.Tournament_Prefab[i % controller.Tournament_Prefab.Length], controller.Tournament_Parents.transform);
                row.SetActive(true);
                row.transform.Find("Name").GetComponent<Text>().text = (string)tournament["name"];
                row.transform.Find("EntryFee").GetComponent<Text>().text = entryFee;
                row.GetComponent<Button>().onClick.AddListener(() => controller.OnTournamnetDetail_Pannal(id, entryFee, minimumBet, maximumBet, chipsAllow, noOfRounds));
                i++;
            }
            controller.ShowLoading(false);
            controller.Tournamentpanel.SetActive(true);
            controller.OnSelectTournamnets_Pannal();
        }));
    }

    /// <summary>
    /// On success, Json.NET maps resultObject onto ChipsCriterias; a refused reply leaves the
    /// previous value in place.
    /// </summary>
    void GetAllChipsCriterias()
    {
        StartCoroutine(Post("getAllChipsCriterias", new Transaction(), reply =>
        {
            chipsCriterias = reply["resultObject"].ToObject<ChipsCriterias>();
        }));
    }

    /// <summary>The chips and bet limits of each mode, as the server gave them.</summary>
    public ChipsCriterias GetChipsCriterias()
    {
        return chipsCriterias;
    }

    /// <summary>
    /// The chosen tournament's limits: its bets from minimumBet to maximumBet, with the chips
    /// chipsAllow lists ("10,50,100") on the scroller.
    /// </summary>
    public void SetChipsCriteriasForTournament(string chipsAllow, long minimumBet, long maximumBet)
    {
        ModeChipsCriterias tournament = new ModeChipsCriterias();
        tournament.MIN_BET = minimumBet;
        tournament.MAX_BET = maximumBet;
        // Starting at long.MaxValue lets the first listed value replace it; "10,50,100" ends with
        // MIN 10 and MAX 100.
        tournament.MIN_CHIPS_TO_SHOW = long.MaxValue;
        foreach (string chips in chipsAllow.Split(','))
        {
            // long.Parse allows spaces around a value such as " 50", but an empty entry (as in
            // "10,,50") throws FormatException.
            tournament.MIN_CHIPS_TO_SHOW = Math.Min(tournament.MIN_CHIPS_TO_SHOW, long.Parse(chips));
            tournament.MAX_CHIPS_TO_SHOW = Math.Max(tournament.MAX_CHIPS_TO_SHOW, long.Parse(chips));
        }
        // Replaces only the Tournament entry of the shared object, so later GetChipsCriterias
        // callers see these limits until the next getAllChipsCriterias reply.
        chipsCriterias.Tournament = tournament;
    }
}
