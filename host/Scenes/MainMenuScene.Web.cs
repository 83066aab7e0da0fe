using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// What the main menu's web calls run through: the row prefabs WebServices fills (transactions, received
/// top-ups, tournaments), the spin wheel, and the table-selection view (CameraScroller with its table and
/// camera, Playerselection's table carousel).
/// </summary>
public static partial class MainMenuScene
{
    static partial void BuildWeb()
    {
        // Prefabs: templates under an inactive root, as assets are outside the scene's active objects.
        var prefabs = Obj("Prefabs", null, false);

        var history = mmc.transictionHistoryPanel;
        mmc.Earned_Amount = Label("Earned_Amount", history);
        mmc.Spend_Amount = Label("Spend_Amount", history);
        mmc.HistoryPrefab = Obj("HistoryRow", prefabs);
        foreach (string name in new[] { "Date", "Description", "Amount" })
            Label(name, mmc.HistoryPrefab);

        var topUp = mmc.pref_TransferableHistory = Obj("TopUpRow", prefabs);
        var item = topUp.AddComponent<ElementRecievedItem>();
        Label("Name", topUp);
        Label("Amount", topUp);
        // Wired to the row's own item (as a prefab's listener is), so each copy checks itself.
        Button("Check", topUp).onClick.AddListener(item.OnCheckClick);

        mmc.Tournament_Parents = Obj("Tournament_Parents", mmc.SelectTournamnets_Pannal);
        mmc.Tournament_Prefab = new[] { "TournamentRowA", "TournamentRowB" }.Select(name =>
        {
            var row = Button(name, prefabs).gameObject;
            Label("Name", row);
            Label("EntryFee", row);
            return row;
        }).ToArray();

        var wheelPanel = Obj("SpinWheel", mmc.SpinPanel);
        var spin = wheelPanel.AddComponent<SpinWheel>();
        spin.wheel = Obj("Wheel", wheelPanel).transform;
        spin.segmentTexts = Enumerable.Range(0, 8).Select(i => Label("Segment" + i, spin.wheel.gameObject)).ToArray();
        spin.resultText = Label("Result", wheelPanel);
        Button("Spin", wheelPanel, spin.Spin);

        // The table-selection view: its camera and the table (double and single zero layouts) it shows.
        var cam = mmc.tableSelectionCam = Obj("TableSelectionCam", null, false);
        cam.AddComponent<Camera>();
        var view = Obj("TableSelectionView");
        var tables = Obj("TableParent", view, false);
        var table = Obj("Table0", tables);
        Obj("DubbleZero", table);
        Obj("SingleZero", table, false);
        var scroller = view.AddComponent<CameraScroller>();
        scroller.tableParent = tables;

        // Playerselection's table carousel on the table-selection screen.
        var selection = mmc.Tablepanel.transform.Find("TableSelection").gameObject;
        var carousel = Obj("Tables", selection);
        carousel.AddComponent<Playerselection>();
        mmc.CenterObj = Add<RectTransform>("Center", carousel);
        mmc.LeftObj = Add<RectTransform>("Left", carousel);
        mmc.RightObj = Add<RectTransform>("Right", carousel);
        mmc.TableArray = new[] { Obj("Table0", carousel) };
        mmc.selectedDots = new[] { Obj("Dot0", carousel) };
        mmc.leftbtn = Obj("Left", carousel);
        mmc.rightbtn = Obj("Right", carousel);
    }
}
