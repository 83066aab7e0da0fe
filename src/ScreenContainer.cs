/*
 * Drives a profile and property UI by switching GameObjects on and off and writing item details
 * into text fields. A single component instance is exposed through the static Instance. For a
 * selected item, showDetails_SelectedGadget hides every detail panel and shows the one for the
 * category. It then copies the selected icon's sprite into it, records it as
 * CurrentSelectedIconScreen, and passes the strings stored on the icon's IconsDetailsScript to a
 * category-specific show*Details method, which writes them into that panel. Category and profile
 * pages work the same way: hide every sibling, then activate the one named by the caller.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenContainer : MonoBehaviour {
	/// <summary>
	/// Static handle so other scripts can reach this component without a scene search. It is set in
	/// Awake, so it is null until this object has awoken, and if several instances exist the last
	/// one to wake is the one kept.
	/// </summary>
	public static ScreenContainer Instance;

	public GameObject DailyBonusScreen;
	public GameObject BlackPropertyScreen;
	/// <summary>
	/// Category screens that ShowOnlinePropertyScreen turns on one at a time after
	/// DeactivateAllPropertyScreen has turned them all off.
	/// </summary>
	public GameObject GadgetScreen, ArtScreen, BikeScreen, MotorBikeScreen, CarsScreen, BoatsScreen, TreasureScreen, EstateScreen, TournamentScreen;
	/// <summary>
	/// Parent whose direct children are the per-category detail panels, found by name in
	/// showDetails_SelectedGadget. Each panel is expected to contain a darkBg child holding
	/// IconImage and the text containers used by the show*Details methods.
	/// </summary>
	public GameObject SelectedPropertyIconScreen;
	/// <summary>
	/// Panel the show*Details methods write into. showDetails_SelectedGadget assigns it before
	/// calling them. Calling a show*Details method directly writes into whatever panel was last
	/// selected, and throws a NullReferenceException if none has been selected yet.
	/// </summary>
	public GameObject CurrentSelectedIconScreen;
	/// <summary>
	/// Image of the icon the user picked. Its sprite is copied into the detail panel, and it must
	/// carry an IconsDetailsScript, because every category case reads that script's text fields
	/// from it.
	/// </summary>
	public Image selectedIcon;

	/// <summary>
	/// Parent of the profile pages. ShowPlayerPofile_SelectedScreen shows one of its direct
	/// children, and Deactivate_PlayerPofile_AllScreen hides all of them.
	/// </summary>
	public GameObject AllScreenContainer_InProfile;

	private void Awake()
	{
		// Assigned in Awake rather than Start so that other scripts calling Instance from their
		// own Start find it already set.
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Shows the daily bonus screen for true and hides it for false. No other state is touched.
	/// </summary>
	public void ShowDailyBonus(bool isShow)
	{
		DailyBonusScreen.SetActive(isShow);
	}

	/// <summary>
	/// Picks the detail panel for a category and fills it from selectedIcon. The switch lower-cases
	/// screenName, so "Gadget" and "gadget" both match, but Transform.Find then uses screenName as
	/// passed, so the child must carry exactly that spelling. A name outside the eight cases leaves
	/// every panel hidden and CurrentSelectedIconScreen unchanged.
	/// </summary>
	public void showDetails_SelectedGadget(string screenName)
	{
		// Hides every panel first, so at most one panel is active when the method returns,
		// including when the same category is chosen twice in a row.
		for (int i = 0; i < SelectedPropertyIconScreen.transform.childCount; i++) {
			SelectedPropertyIconScreen.transform.GetChild (i).gameObject.SetActive (false);
		}
		// Categories differ only in how many IconsDetailsScript strings they pass on. gadget, bike
		// and motorbike pass the name plus three, art, cars and boats pass four, estate passes
		// five, and treasure passes six.
		switch (screenName.ToLower()) {
		case "gadget":
			// Transform.Find without a slash looks only at direct children. If no child has this
			// name it returns null, and the .gameObject access throws NullReferenceException.
			SelectedPropertyIconScreen.transform.Find (screenName).gameObject.SetActive (true);
			// Shows the chosen icon's picture in the panel through the path darkBg/IconImage.
			SelectedPropertyIconScreen.transform.Find (screenName).gameObject.transform.Find ("darkBg").gameObject.transform.Find ("IconImage").gameObject.GetComponent<Image>().sprite=selectedIcon.sprite;
			// Must be set before showGadgetDetails runs, because that method writes only through
			// CurrentSelectedIconScreen.
			CurrentSelectedIconScreen = SelectedPropertyIconScreen.transform.Find (screenName).gameObject;
			// These locals are declared in this first case, but C# scopes them to the whole switch
			// block, so later cases reuse them by assignment alone. Removing or reordering this
			// case would make later cases fail to compile unless they declare their own.
			string itemName = selectedIcon.GetComponent<IconsDetailsScript> ().Item_Name;
			string source = selectedIcon.GetComponent<IconsDetailsScript> ().first_details;
			string charge = selectedIcon.GetComponent<IconsDetailsScript> ().second_details;
			string production = selectedIcon.GetComponent<IconsDetailsScript> ().third_details;
			showGadgetDetails (itemName, source, charge, production);
			break;
		case "art":
			SelectedPropertyIconScreen.transform.Find (screenName).gameObject.SetActive (true);
			SelectedPropertyIconScreen.transform.Find (screenName).gameObject.transform.Find ("darkBg").gameObject.transform.Find ("IconImage").gameObject.GetComponent<Image>().sprite=selectedIcon.sprite;
			CurrentSelectedIconScreen = SelectedPropertyIconScreen.transform.Find (screenName).gameObject;
			itemName = selectedIcon.GetComponent<IconsDetailsScript> ().Item_Name;
			source = selectedIcon.GetComponent<IconsDetailsScript> ().first_details;
			charge = selectedIcon.GetComponent<IconsDetailsScript> ().second_details;
			production = selectedIcon.GetComponent<IconsDetailsScript> ().third_details;
			// fourth is declared here, and the cars, boats, treasure and estate cases below reuse
			// it.
			string fourth = selectedIcon.GetComponent<IconsDetailsScript> ().fourth_details;
			showArtDetails (itemName, source, charge, production, fourth);
			break;
		case "bike":
			SelectedPropertyIconScreen.transform.Find (screenName).gameObject.SetActive (true);
			SelectedPropertyIconScreen.transform.Find (screenName).gameObject.transform.Find ("darkBg").gameObject.transform.Find ("IconImage").gameObject.GetComponent<Image>().sprite=selectedIcon.sprite;
			CurrentSelectedIconScreen = SelectedPropertyIconScreen.transform.Find (screenName).gameObject;
			itemName = selectedIcon.GetComponent<IconsDetailsScript> ().Item_Name;
			source = selectedIcon.GetComponent<IconsDetailsScript> ().first_details;
			charge = selectedIcon.GetComponent<IconsDetailsScript> ().second_details;
			production = selectedIcon.GetComponent<IconsDetailsScript> ().third_details;
			showBikeDetails (itemName, source, charge, production);
			break;
		case "motorbike":
			SelectedPropertyIconScreen.transform.Find (screenName).gameObject.SetActive (true);
			SelectedPropertyIconScreen.transform.Find (screenName).gameObject.transform.Find ("darkBg").gameObject.transform.Find ("IconImage").gameObject.GetComponent<Image>().sprite=selectedIcon.sprite;
			CurrentSelectedIconScreen = SelectedPropertyIconScreen.transform.Find (screenName).gameObject;
			itemName = selectedIcon.GetComponent<IconsDetailsScript> ().Item_Name;
			source = selectedIcon.GetComponent<IconsDetailsScript> ().first_details;
			charge = selectedIcon.GetComponent<IconsDetailsScript> ().second_details;
			production = selectedIcon.GetComponent<IconsDetailsScript> ().third_details;
			showMotorBikeDetails (itemName, source, charge, production);
			break;
		case "cars":
			SelectedPropertyIconScreen.transform.Find (screenName).gameObject.SetActive (true);
			SelectedPropertyIconScreen.transform.Find (screenName).gameObject.transform.Find ("darkBg").gameObject.transform.Find ("IconImage").gameObject.GetComponent<Image>().sprite=selectedIcon.sprite;
			CurrentSelectedIconScreen = SelectedPropertyIconScreen.transform.Find (screenName).gameObject;
			itemName = selectedIcon.GetComponent<IconsDetailsScript> ().Item_Name;
			source = selectedIcon.GetComponent<IconsDetailsScript> ().first_details;
			charge = selectedIcon.GetComponent<IconsDetailsScript> ().second_details;
			production = selectedIcon.GetComponent<IconsDetailsScript> ().third_details;
			fourth = selectedIcon.GetComponent<IconsDetailsScript> ().fourth_details;
			showCarDetails (itemName, source, charge, production, fourth);
			break;
		case "boats":
			SelectedPropertyIconScreen.transform.Find (screenName).gameObject.SetActive (true);
			SelectedPropertyIconScreen.transform.Find (screenName).gameObject.transform.Find ("darkBg").gameObject.transform.Find ("IconImage").gameObject.GetComponent<Image>().sprite=selectedIcon.sprite;
			CurrentSelectedIconScreen = SelectedPropertyIconScreen.transform.Find (screenName).gameObject;
			itemName = selectedIcon.GetComponent<IconsDetailsScript> ().Item_Name;
			source = selectedIcon.GetComponent<IconsDetailsScript> ().first_details;
			charge = selectedIcon.GetComponent<IconsDetailsScript> ().second_details;
			production = selectedIcon.GetComponent<IconsDetailsScript> ().third_details;
			fourth = selectedIcon.GetComponent<IconsDetailsScript> ().fourth_details;
			showBoatDetails (itemName, source, charge, production, fourth);
			break;
		case "treasure":
			SelectedPropertyIconScreen.transform.Find (screenName).gameObject.SetActive (true);
			SelectedPropertyIconScreen.transform.Find (screenName).gameObject.transform.Find ("darkBg").gameObject.transform.Find ("IconImage").gameObject.GetComponent<Image>().sprite=selectedIcon.sprite;
			CurrentSelectedIconScreen = SelectedPropertyIconScreen.transform.Find (screenName).gameObject;
			itemName = selectedIcon.GetComponent<IconsDetailsScript> ().Item_Name;
			source = selectedIcon.GetComponent<IconsDetailsScript> ().first_details;
			charge = selectedIcon.GetComponent<IconsDetailsScript> ().second_details;
			production = selectedIcon.GetComponent<IconsDetailsScript> ().third_details;
			fourth = selectedIcon.GetComponent<IconsDetailsScript> ().fourth_details;
			// Treasure is the only category that reads fifth_details and six_details. fifth is
			// declared here and reused by the estate case below.
			string fifth = selectedIcon.GetComponent<IconsDetailsScript> ().fifth_details;
			string six = selectedIcon.GetComponent<IconsDetailsScript> ().six_details;
			showTreasureDetails (itemName, source, charge, production, fourth,fifth,six);
			break;
		case "estate":
			SelectedPropertyIconScreen.transform.Find (screenName).gameObject.SetActive (true);
			SelectedPropertyIconScreen.transform.Find (screenName).gameObject.transform.Find ("darkBg").gameObject.transform.Find ("IconImage").gameObject.GetComponent<Image>().sprite=selectedIcon.sprite;
			CurrentSelectedIconScreen = SelectedPropertyIconScreen.transform.Find (screenName).gameObject;
			itemName = selectedIcon.GetComponent<IconsDetailsScript> ().Item_Name;
			source = selectedIcon.GetComponent<IconsDetailsScript> ().first_details;
			charge = selectedIcon.GetComponent<IconsDetailsScript> ().second_details;
			production = selectedIcon.GetComponent<IconsDetailsScript> ().third_details;
			fourth = selectedIcon.GetComponent<IconsDetailsScript> ().fourth_details;
			// Estate passes five detail strings, one fewer than treasure, so the panel's txtsix
			// field is not written.
			fifth = selectedIcon.GetComponent<IconsDetailsScript> ().fifth_details;
			showEstateDetails (itemName, source, charge, production, fourth,fifth);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Hides every detail panel without touching CurrentSelectedIconScreen. A later show*Details
	/// call still writes into the last selected panel even though it is now inactive.
	/// </summary>
	public void hideDetails_SelectedGadget()
	{
		for (int i = 0; i < SelectedPropertyIconScreen.transform.childCount; i++) {
			SelectedPropertyIconScreen.transform.GetChild (i).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Turns everything off, then turns the black backdrop on, then turns on the requested
	/// category. Because BlackPropertyScreen is re-enabled after DeactivateAllPropertyScreen, an
	/// unknown name still leaves the backdrop visible with no category screen on it.
	/// </summary>
	public void ShowOnlinePropertyScreen(string screenName)
	{
		DeactivateAllPropertyScreen ();
		BlackPropertyScreen.SetActive (true);
		// Matching here is case-sensitive, with no ToLower, so "Gadget" matches nothing.
		switch (screenName) {
		case "gadget":
			GadgetScreen.SetActive (true);
			break;
		case "art":
			ArtScreen.SetActive (true);
			break;
		case "bike":
			BikeScreen.SetActive (true);
			break;
		case "motorbike":
			MotorBikeScreen.SetActive (true);
			break;
		case "cars":
			CarsScreen.SetActive (true);
			break;
		case "boats":
			BoatsScreen.SetActive (true);
			break;
		// This method expects "treasures", whereas showDetails_SelectedGadget expects "treasure".
		// A caller using one name for both reaches only one of the two screens.
		case "treasures":
			TreasureScreen.SetActive (true);
			break;
		case "estate":
			EstateScreen.SetActive (true);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Hides all profile pages, then shows the child named for the tab. Matching is case-sensitive.
	/// For example, "Achievement" shows the child "AllAchievement", while "achievement" falls to
	/// default and leaves every page hidden.
	/// </summary>
	public void ShowPlayerPofile_SelectedScreen(string screenName)
	{
		Deactivate_PlayerPofile_AllScreen ();
		switch (screenName) {
		case "Info":
			// The switch key and the child name differ for most tabs. If a child is renamed in the
			// scene, Find returns null and .gameObject throws.
			AllScreenContainer_InProfile.transform.Find ("InfoBg").gameObject.SetActive (true);
			break;
		case "Achievement":
			AllScreenContainer_InProfile.transform.Find ("AllAchievement").gameObject.SetActive (true);
			break;
		case "Property":
			AllScreenContainer_InProfile.transform.Find ("AllProperty").gameObject.SetActive (true);
			break;
		case "Collection":
			AllScreenContainer_InProfile.transform.Find ("AllCollection").gameObject.SetActive (true);
			break;
		case "Trophies":
			AllScreenContainer_InProfile.transform.Find ("Trophies").gameObject.SetActive (true);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Walks the direct children by index and deactivates each one. Grandchildren keep their own
	/// active flag but are hidden along with their parent.
	/// </summary>
	public void Deactivate_PlayerPofile_AllScreen()
	{
		for (int i = 0; i < AllScreenContainer_InProfile.transform.childCount; i++) {
			AllScreenContainer_InProfile.transform.GetChild (i).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Fills the heading and three detail lines of the current panel. Each value goes into a text
	/// that sits inside a container child of darkBg, for example darkBg/txtfirst/txtpowerSource for
	/// source. Prefixing string.Empty makes a null argument display as an empty text instead of
	/// assigning null.
	/// </summary>
	public void showGadgetDetails(string itemName,string source,string charge,string production)
	{
		// Only the heading sits directly under darkBg. The detail texts are one level deeper
		// inside their numbered containers.
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtheading").gameObject.GetComponent<Text> ().text =string.Empty+ itemName;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtfirst").gameObject.transform.Find ("txtpowerSource").gameObject.GetComponent<Text> ().text = string.Empty + source;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtsecond").gameObject.transform.Find ("txtchargeTime").gameObject.GetComponent<Text> ().text =string.Empty+ charge;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtthird").gameObject.transform.Find ("txtproduction").gameObject.GetComponent<Text> ().text =string.Empty+ production;
	}

	/// <summary>
	/// Same layout as the gadget panel plus a fourth line. The art panel must therefore contain
	/// darkBg/txtfourth/txtproduction as well as the three lines used by gadgets.
	/// </summary>
	public void showArtDetails(string itemName,string detail1,string detail2,string detail3,string detail4)
	{
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtheading").gameObject.GetComponent<Text> ().text =string.Empty+ itemName;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtfirst").gameObject.transform.Find ("txtpowerSource").gameObject.GetComponent<Text> ().text =string.Empty+ detail1;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtsecond").gameObject.transform.Find ("txtchargeTime").gameObject.GetComponent<Text> ().text =string.Empty+ detail2;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtthird").gameObject.transform.Find ("txtproduction").gameObject.GetComponent<Text> ().text =string.Empty+ detail3;
		// Several containers each hold a child named txtproduction. Because Find searches only
		// direct children of the container it is called on, the repeated name does not cause a
		// clash.
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtfourth").gameObject.transform.Find ("txtproduction").gameObject.GetComponent<Text> ().text =string.Empty+ detail4;
	}

	/// <summary>
	/// Writes the same four fields and child paths as showGadgetDetails, so a bike panel needs the
	/// same hierarchy as a gadget panel.
	/// </summary>
	public void showBikeDetails(string itemName,string detail1,string detail2,string detail3)
	{
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtheading").gameObject.GetComponent<Text> ().text =string.Empty+ itemName;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtfirst").gameObject.transform.Find ("txtpowerSource").gameObject.GetComponent<Text> ().text =string.Empty+ detail1;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtsecond").gameObject.transform.Find ("txtchargeTime").gameObject.GetComponent<Text> ().text =string.Empty+ detail2;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtthird").gameObject.transform.Find ("txtproduction").gameObject.GetComponent<Text> ().text =string.Empty+ detail3;
	}

	/// <summary>
	/// Writes the same four fields as showBikeDetails, so motorbike panels need darkBg/txtheading
	/// plus txtfirst, txtsecond and txtthird with their inner texts.
	/// </summary>
	public void showMotorBikeDetails(string itemName,string detail1,string detail2,string detail3)
	{
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtheading").gameObject.GetComponent<Text> ().text =string.Empty+ itemName;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtfirst").gameObject.transform.Find ("txtpowerSource").gameObject.GetComponent<Text> ().text =string.Empty+ detail1;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtsecond").gameObject.transform.Find ("txtchargeTime").gameObject.GetComponent<Text> ().text =string.Empty+ detail2;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtthird").gameObject.transform.Find ("txtproduction").gameObject.GetComponent<Text> ().text =string.Empty+ detail3;
	}

	/// <summary>
	/// Writes the heading and four detail lines, the same path set as showArtDetails, so car panels
	/// need a txtfourth container.
	/// </summary>
	public void showCarDetails(string itemName,string detail1,string detail2,string detail3,string detail4)
	{
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtheading").gameObject.GetComponent<Text> ().text =string.Empty+ itemName;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtfirst").gameObject.transform.Find ("txtpowerSource").gameObject.GetComponent<Text> ().text =string.Empty+ detail1;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtsecond").gameObject.transform.Find ("txtchargeTime").gameObject.GetComponent<Text> ().text =string.Empty+ detail2;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtthird").gameObject.transform.Find ("txtproduction").gameObject.GetComponent<Text> ().text =string.Empty+ detail3;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtfourth").gameObject.transform.Find ("txtproduction").gameObject.GetComponent<Text> ().text =string.Empty+ detail4;
	}
	/// <summary>
	/// Same five writes as showCarDetails. A boat panel lacking any of the five paths throws at
	/// that line, and the earlier lines keep their new text.
	/// </summary>
	public void showBoatDetails(string itemName,string detail1,string detail2,string detail3,string detail4)
	{
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtheading").gameObject.GetComponent<Text> ().text =string.Empty+ itemName;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtfirst").gameObject.transform.Find ("txtpowerSource").gameObject.GetComponent<Text> ().text =string.Empty+ detail1;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtsecond").gameObject.transform.Find ("txtchargeTime").gameObject.GetComponent<Text> ().text =string.Empty+ detail2;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtthird").gameObject.transform.Find ("txtproduction").gameObject.GetComponent<Text> ().text =string.Empty+ detail3;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtfourth").gameObject.transform.Find ("txtproduction").gameObject.GetComponent<Text> ().text =string.Empty+ detail4;
	}
	/// <summary>
	/// The widest layout, the heading plus six lines. Lines four to six each read from a
	/// txtproduction child inside txtfourth, txtfifth and txtsix.
	/// </summary>
	public void showTreasureDetails(string itemName, string detail1, string detail2, string detail3, string detail4,string detail5,string detail6)
	{
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtheading").gameObject.GetComponent<Text> ().text =string.Empty+ itemName;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtfirst").gameObject.transform.Find ("txtpowerSource").gameObject.GetComponent<Text> ().text =string.Empty+ detail1;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtsecond").gameObject.transform.Find ("txtchargeTime").gameObject.GetComponent<Text> ().text =string.Empty+ detail2;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtthird").gameObject.transform.Find ("txtproduction").gameObject.GetComponent<Text> ().text =string.Empty+ detail3;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtfourth").gameObject.transform.Find ("txtproduction").gameObject.GetComponent<Text> ().text =string.Empty+ detail4;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtfifth").gameObject.transform.Find ("txtproduction").gameObject.GetComponent<Text> ().text =string.Empty+ detail5;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtsix").gameObject.transform.Find ("txtproduction").gameObject.GetComponent<Text> ().text =string.Empty+ detail6;
	}
	/// <summary>
	/// Writes the heading and five lines. An estate panel needs txtfourth and txtfifth but not
	/// txtsix.
	/// </summary>
	public void showEstateDetails(string itemName,string detail1,string detail2,string detail3,string detail4,string detail5)
	{
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtheading").gameObject.GetComponent<Text> ().text =string.Empty+ itemName;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtfirst").gameObject.transform.Find ("txtpowerSource").gameObject.GetComponent<Text> ().text =string.Empty+ detail1;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtsecond").gameObject.transform.Find ("txtchargeTime").gameObject.GetComponent<Text> ().text =string.Empty+ detail2;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtthird").gameObject.transform.Find ("txtproduction").gameObject.GetComponent<Text> ().text =string.Empty+ detail3;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtfourth").gameObject.transform.Find ("txtproduction").gameObject.GetComponent<Text> ().text =string.Empty+ detail4;
		CurrentSelectedIconScreen.transform.Find ("darkBg").gameObject.transform.Find ("txtfifth").gameObject.transform.Find ("txtproduction").gameObject.GetComponent<Text> ().text =string.Empty+ detail5;
	}

	/// <summary>
	/// Turns off the black backdrop and the eight category screens listed below. Each field must be
	/// assigned in the Inspector, otherwise the first unassigned one throws and the screens after
	/// it stay as they were.
	/// </summary>
	public void DeactivateAllPropertyScreen()
	{
		BlackPropertyScreen.SetActive (false);
		GadgetScreen.SetActive (false);
		ArtScreen.SetActive (false);
		BikeScreen.SetActive (false);
		MotorBikeScreen.SetActive (false);
		CarsScreen.SetActive (false);
		BoatsScreen.SetActive (false);
		TreasureScreen.SetActive (false);
		EstateScreen.SetActive (false);
	}
}
