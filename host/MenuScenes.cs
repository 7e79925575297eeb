// The splash and main-menu scenes of the host's scene table.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Holder for every template built through Template: it starts null, the first Template
        /// call fills it, and later calls reuse it. MainMenu sets it back to null before building,
        /// so that scene's templates go under a holder of their own.
        /// </summary>
        static GameObject prefabs;

        /// <summary>
        /// Builds the named child with T as its first component and any extra components after it,
        /// then returns the T. For example, Comp&lt;CanvasGroup&gt;(radar, "radarRoot") returns the
        /// CanvasGroup on radar's child "radarRoot".
        /// </summary>
        static T Comp<T>(GameObject parent, string name, params Type[] extra) where T : Component
        {
            // T goes first in the type list, so GetComponent<T> finds the component this call
            // asked for. Extra types only add components beside it.
            return Child(parent, name, new[] { typeof(T) }.Concat(extra).ToArray()).GetComponent<T>();
        }

        /// <summary>
        /// Builds count siblings named name0 to name{count-1}, each carrying a T, and returns their
        /// T components in index order. A count of 0 builds nothing and returns an empty array.
        /// </summary>
        static T[] Row<T>(GameObject parent, string name, int count) where T : Component
        {
            // The index goes straight after the name, so Row<Text>(dash, "rolename", 4) builds
            // rolename0 to rolename3.
            return Enumerable.Range(0, count).Select(i => Comp<T>(parent, name + i)).ToArray();
        }

        /// <summary>
        /// Builds the same numbered children as Row does, but with no component, and returns the
        /// bare GameObjects.
        /// </summary>
        static GameObject[] Objects(GameObject parent, string name, int count)
        {
            return Enumerable.Range(0, count).Select(i => Child(parent, name + i)).ToArray();
        }

        // An Image with a Button and a Text child: a clickable row or layout button.
        static Image ButtonImage(GameObject parent, string name)
        {
            // Image and Button sit together on the returned object, and the Text goes on a
            // separate child named "Text". Callers get the Image and reach the object through it.
            var go = Child(parent, name, typeof(Image), typeof(Button));
            Child(go, "Text", typeof(Text));
            return go.GetComponent<Image>();
        }

        /// <summary>
        /// Adds count clickable buttons under one layout object, named after the layout with an
        /// index. For example, Buttons(settings, "overLayout", 6) builds overLayout0 to overLayout5
        /// and adds them to clickableObjects in that order.
        /// </summary>
        static HorizontalButtonsLayout Buttons(GameObject parent, string name, int count)
        {
            var layout = Comp<HorizontalButtonsLayout>(parent, name);
            // Each button is parented to the layout's own object, not to parent, so the buttons
            // nest inside the layout they belong to.
            for (int i = 0; i < count; i++) layout.clickableObjects.Add(ButtonImage(layout.gameObject, name + i));
            return layout;
        }

        // A template the menu instantiates: active itself, under the inactive "Prefabs" holder so it never wakes.
        static GameObject Template(string name, params Type[] components)
        {
            // The holder is deactivated once, when it is first made. Children added later keep
            // their own active flag but stay inactive in the hierarchy for as long as they sit
            // under it.
            if (prefabs == null) { prefabs = Root("Prefabs"); prefabs.SetActive(false); }
            return Child(prefabs, name, components);
        }

        /// <summary>
        /// Assigns a field by name through reflection, whether the field is public or not. GetField
        /// searches the target's runtime type. If no field of that name is found, it returns null
        /// and the SetValue call throws a NullReferenceException.
        /// </summary>
        static void SetPrivate(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        /// <summary>
        /// Each sprite gets its own new 1×1 texture and covers the whole texture, with its pivot at
        /// the bottom-left corner. Sprites(5) gives five separate sprites.
        /// </summary>
        static Sprite[] Sprites(int count) { return Enumerable.Range(0, count).Select(i => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero)).ToArray(); }

        /// <summary>
        /// Builds the splash scene. It adds the camera and the splash script, then the game-wide
        /// managers and data holders, and sets the few values they need before anything reads them.
        /// </summary>
        static void Splash()
        {
            // The "MainCamera" tag is what Camera.main looks up.
            Root("Main Camera", typeof(Camera), typeof(AudioListener)).tag = "MainCamera";
            Root("SplashSceneScript", typeof(SplashSceneScript));
            // Objects kept alive for the whole game (each calls DontDestroyOnLoad).
            Root("Prefences", typeof(Prefences));
            Root("TestingManager", typeof(TestingManager));
            Root("TestScenarios", typeof(TestScenarios));
            Root("SfxClips", typeof(SfxClips));
            Root("SfxPlayer", typeof(SfxPlayer)).GetComponent<SfxPlayer>().AudioSourceCacheSize = 5;
            Root("ModelCustomizationHandler", typeof(ModelCustomizationHandler));
            Root("AllModelDefinations", typeof(AllModelDefinations));
            Root("AllPlayerData", typeof(AllPlayerData));
            Root("AllTeamData", typeof(AllTeamData));
            Root("CustomizePlayerData", typeof(CustomizePlayerData));
            Root("PlayerPrefCountry", typeof(PlayerPrefCountry));
            Root("ServerDataConfigPlayers", typeof(ServerDataConfigPlayers));
            Root("ServerDataConfigTeams", typeof(ServerDataConfigTeams));
            // The match data: the field plan starts at 9, the English commentary is in the game, the packs (Hindi, stadiums)
            // and the live commentary are set at run time.
            var match = Root("Match", typeof(Match)).GetComponent<Match>();
            match.currentFeildArrangement = 9;
            match.english = SoundPack(match, "english");
            Engine.LeaveUnset(match, "englishPrefab", "hindiPrefab", "hindi", "chinnaStd", "edenStd", "wanStd", "chepStd", "rajeevStd", "lordStd",
                "dubaiStd", "ovalStd");
            Root("SaveMode", typeof(SaveMode));
            Root("CustomTourManager", typeof(CustomTourManager));
            Root("LiveSeries", typeof(LiveSeriesData), typeof(SplLiveSeriesData), typeof(MLTimer));
            Root("NSDK", typeof(ZZNSDK));
            Root("Ads", typeof(Adscalls), typeof(AdSystem));
            Root("Analytics", typeof(AnalyticsEventSystem));
            // The first Facebook log-in pays what the game's other one-off social rewards pay (a share, a rewarded video).
            Root("MyFBConsole", typeof(MyFBConsole)).GetComponent<MyFBConsole>().coinsToAwardOnFirstLogin = 50;
            Root("AppRatingHandler", typeof(AppRatingHandler));
            Root("InventoryData", typeof(InventoryData));
            Root("PvPManager", typeof(PvPManager), typeof(EnergySystemHandler));
            Root("NkSessionMgr", typeof(NkSessionMgr));
            var cash = Root("CashLeagueManager", typeof(CashLeagueApiHandler), typeof(CashLeagueContestHandler), typeof(DontDestroy));
            // campaignSprites is set through reflection, with five sprites. That is the same count
            // as the five campaign cards CashDashboard builds and the five images it gives the
            // contest screen.
            SetPrivate(cash.GetComponent<CashLeagueContestHandler>(), "campaignSprites", Sprites(5));
        }

        /// <summary>
        /// Builds the main-menu scene. The order of building matters here: persistent services come
        /// first, then the store and download slots, then each canvas screen, and LoadGameMenu
        /// last. LoadGameMenu's Start acts on screens that have already started, and the PvP
        /// dashboard's instantiator reads the menu's instance.
        /// </summary>
        static void MainMenu()
        {
            // Without this reset, Template would keep adding children to the holder left from an
            // earlier scene build instead of making a new inactive holder for this scene.
            prefabs = null;
            Root("LoadSplashIfNeeded", typeof(LoadSplashIfNeeded));
            Root("Main Camera", typeof(Camera), typeof(AudioListener)).tag = "MainCamera";
            Root("ModalPanel", typeof(ModalPanel));
            Root("ScreenManager", typeof(ScreenManager));
            Root("CustomPopUp", typeof(CustomPopUp));
            Root("ServerTime", typeof(ServerTime));
            var note = Root("NotificationMessage", typeof(NotificationMessage));
            Child(note, "Animator", typeof(Animator));
            Child(note, "Message", typeof(Text));
            // Each of these gets a root object named after its own type name, for example
            // "CoinManagement", with that type as its only component.
            foreach (var t in new[] { typeof(SessionStartEndCallScript), typeof(CoinManagement), typeof(MyFbManager), typeof(BlackScreen), typeof(CustomTimer),
                         typeof(CLLoginManager), typeof(WalletManager), typeof(ECLLoadingScreen), typeof(PvpLoadingScreen) })
                Root(t.Name, t);
            // The wallet's panels and the log-in pop-ups open only when the game shows them.
            var wallet = UnityEngine.Object.FindObjectOfType<WalletManager>();
            // GetFields() with no flags returns only public fields. Each public GameObject field
            // gets a hidden child that takes the field's name, so a field called X is wired to a
            // hidden object "X".
            foreach (var f in typeof(WalletManager).GetFields().Where(f => f.FieldType == typeof(GameObject)))
                f.SetValue(wallet, Hidden(wallet, f.Name));
            var login = UnityEngine.Object.FindObjectOfType<CLLoginManager>();
            login.ErrorPopup = Hidden(login, "ErrorPopup");
            login.SuccessPopup = Hidden(login, "SuccessPopup");
            // Built by the first menu only and kept for the whole game (DontDestroy), so a match's result reaches them.
            var tm = Single<TournamentManager>("TournamentManager", typeof(DontDestroy));
            // Loads the TournamentData text asset from Resources. The same asset is parsed again
            // below to decide how many tournament cards to build.
            tm.tournamentConfigFile = Resources.Load<TextAsset>("TournamentData");
            Engine.LeaveUnset(tm, "currentTournament");
            Single<WTCManager>("WTCManager", typeof(DontDestroy));
            Root("GameApisHandler", typeof(PvPApisHandler));
            var reward = Root("ContestRewardNotification", typeof(ContestRewardNotification));
            // Both reward panels are private fields. Each is a child of the notification object,
            // named after the field it fills.
            SetPrivate(reward.GetComponent<ContestRewardNotification>(), "singleRewardPanel", Comp<RewardNotificationPanel>(reward, "singleRewardPanel"));
            SetPrivate(reward.GetComponent<ContestRewardNotification>(), "multiRewardPanel", Comp<RewardNotificationPanel>(reward, "multiRewardPanel"));
            var share = Root("ECLShare", typeof(ECLShare));
            // sharePanel starts out hidden under the share object, and the private field holds its
            // ECLSharePanel.
            SetPrivate(share.GetComponent<ECLShare>(), "sharePanel", Hidden(share.transform, "sharePanel", typeof(ECLSharePanel)).GetComponent<ECLSharePanel>());

            // Store, settings and play services.
            var store = Root("StoreManager", typeof(StoreManager), typeof(IAPStoreManager));
            // StoreScreen is an empty template with no components. The instantiator child under
            // the store manager only holds a reference to it.
            Comp<InstantiateStoreScreen>(store, "InstantiateStoreScreen").storeScreenPrefab = Template("StoreScreen");
            var settingsPrefab = Template("SettingScreen", typeof(Settings));
            // The settings template's commentary layout gets two buttons, commentryLayout0 and
            // commentryLayout1, nested under the template itself.
            settingsPrefab.GetComponent<Settings>().commentryLayout = Buttons(settingsPrefab, "commentryLayout", 2);
            Root("InstantiateSettingScreen", typeof(InstantiateSettingScreen)).GetComponent<InstantiateSettingScreen>().settingScreenPrefab = settingsPrefab;
            Root("PlayServices", typeof(PlayServicesScript), typeof(PlayServicesPanel));

            // Downloadable packs: the loader before its nine slots, each progress bar under its own parent.
            var packs = Root("LoadFromFile", typeof(LoadFromFile));
            // Nine download slots, pack0 to pack8. Each slot's i matches the digit in its name.
            for (int i = 0; i < 9; i++)
            {
                var slot = Comp<CheckAssetForDownload>(packs, "pack" + i);
                slot.i = i;
                // progressParent is the slot's own child. The bar and its text go under
                // progressParent, while sizeText sits directly under the slot. A slot can
                // therefore hide its progress group and still show the size.
                slot.progressParent = Child(slot.gameObject, "progressParent");
                slot.progressBar = Comp<Image>(slot.progressParent, "progressBar");
                slot.progressText = Comp<Text>(slot.progressParent, "progressText");
                slot.sizeText = Comp<Text>(slot.gameObject, "sizeText");
            }

            var canvas = Root("Canvas");

            // The squad screen (PlayerCustomization sets pc in Start, so it is built before LoadGameMenu, whose Start hides it).
            var squad = Child(canvas, "PlayerCustomization", typeof(PlayerCustomization));
            var pc = squad.GetComponent<PlayerCustomization>();
            pc.squadScreen = Child(squad, "squadScreen");
            pc.editScreen = Child(squad, "editScreen", typeof(EditPlayerScreen));
            pc.editTeamScreen = Child(squad, "editTeamScreen");
            // The eleven buttons on each side are named your0 to your10 and opp0 to opp10. Each
            // one gets an EditPlayerBtn on the same object as its Image and Button.
            pc.yourteam = Enumerable.Range(0, 11).Select(i => ButtonImage(pc.squadScreen, "your" + i).gameObject.AddComponent<EditPlayerBtn>()).ToArray();
            pc.oppteam = Enumerable.Range(0, 11).Select(i => ButtonImage(pc.squadScreen, "opp" + i).gameObject.AddComponent<EditPlayerBtn>()).ToArray();
            // The edit-team screen has its own eleven buttons, edit0 to edit10, separate from the
            // squad screen's buttons.
            pc.editTeam = Enumerable.Range(0, 11).Select(i => ButtonImage(pc.editTeamScreen, "edit" + i).gameObject.AddComponent<EditPlayerBtn>()).ToArray();

            // Overs, difficulty and mode rows: enough buttons for every mode's lists.
            var settings = Child(canvas, "GameSettingScreen", typeof(GameSettingScreen));
            var gs = settings.GetComponent<GameSettingScreen>();
            gs.overLayout = Buttons(settings, "overLayout", 6);
            gs.difficultyLayout = Buttons(settings, "difficultyLayout", 3);
            gs.gameModeLayout = Buttons(settings, "gameModeLayout", 2);

            // Image and Button are both UI components, so the template's transform is a
            // RectTransform, and the cast on the next line succeeds.
            var teamItem = Template("TeamItem", typeof(Image), typeof(Button));
            // One team a step of 35 (the item's height, plus panOffset, less 50): the scroll buttons' move.
            ((RectTransform)teamItem.transform).sizeDelta = new Vector2(300, 80);
            Child(teamItem, "TeamName", typeof(Text));
            var teamSel = Child(canvas, "TeamSelectionScreen", typeof(TeamSelectionScreen));
            var ts = teamSel.GetComponent<TeamSelectionScreen>();
            ts.ssvYourTeam = Comp<SnappScrollingVertical>(teamSel, "ssvYourTeam");
            ts.ssvOpponentTeam = Comp<SnappScrollingVertical>(teamSel, "ssvOpponentTeam");
            // Both team lists use the same item template and the same offset and snap speed, so
            // the 35-unit step above holds for both.
            foreach (var list in new[] { ts.ssvYourTeam, ts.ssvOpponentTeam })
            {
                list.panPrefab = teamItem;
                list.panOffset = 5;
                list.snapSpeed = 10;
            }

            // The stadium screen is a template carrying only its screen component. The
            // instantiator on the canvas holds the reference to it.
            Comp<InstantiateStadiumSelection>(canvas, "InstantiateStadiumSelection").stadiumSelectionPrefab = Template("StadiumSelectionScreen", typeof(StadiumSelectionScreen));
            var strategy = Template("TeamStrategyScreen", typeof(TeamStrategyScreen));
            // Both fields are wired on the template, so every copy made from it comes with its
            // confirm button and a hidden FTUE backdrop.
            strategy.GetComponent<TeamStrategyScreen>().confirmTeamGO = Child(strategy, "confirmTeamGO", typeof(BounceEffectUI));
            strategy.GetComponent<TeamStrategyScreen>().ftueBG = Hidden(strategy.transform, "ftueBG", typeof(Image)).GetComponent<Image>();
            Comp<InstantiateTeamStrategyScreen>(canvas, "InstantiateTeamStrategyScreen").teamStrategyScreenPrefab = strategy;

            // The player model the menu's field places point at.
            Root("MenuPlayer", typeof(PlayerRenderer), typeof(Player));
            // Fits the PvP squads' players (the pool's, below) to their cards.
            Root("PVPFixture", typeof(PVPFixture));

            // The menu's field plans, the match's (FieldViewMainMenu steps through the limited-overs ones, 0..Length-16).
            var fields = Child(canvas, "FieldManagerMainMenu");
            FieldArrangements(fields);
            // The component is added only after FieldArrangements has filled the object, so
            // anything it does as soon as it is added already finds the field plans in place.
            fields.AddComponent<FieldManagerMainMenu>();
            var radar = Child(canvas, "FieldViewMainMenu");
            var radarOrigin = Child(radar, "radarOrigin");
            // The selector origin carries a GraphicRaycaster, so the UI under it can take pointer
            // input.
            var selectorOrigin = Child(radar, "fldSelectorOrigin", typeof(GraphicRaycaster));
            // Markers 11 and 12 stand at the edges of the radar and of the selector, which give their sizes (radarSize).
            foreach (var (origin, size) in new[] { (radarOrigin, 150f), (selectorOrigin, 100f) })
            {
                // Sixteen markers per origin, marker0 to marker15. For the radar, a size of 150
                // puts marker11 at (150, 0, 0) and marker12 at (0, 150, 0). For the selector, a
                // size of 100 gives (100, 0, 0) and (0, 100, 0).
                var markers = Objects(origin, "marker", 16);
                markers[11].transform.localPosition = new Vector3(size, 0f, 0f);
                markers[12].transform.localPosition = new Vector3(0f, size, 0f);
            }
            // FieldViewMainMenu is added only after both origins and their markers exist. The
            // fields set next point at objects that are already built.
            var fv = radar.AddComponent<FieldViewMainMenu>();
            fv.radarOrigin = radarOrigin;
            fv.fldSelectorOrigin = selectorOrigin;
            fv.fieldName = Child(radar, "fieldName", typeof(Text));
            fv.radarRootCanvasG = Comp<CanvasGroup>(radar, "radarRoot");
            fv.fldSelectorPanelCanvasG = Comp<CanvasGroup>(radar, "fldSelectorPanel");

            var anim = Child(canvas, "MenuAnimation", typeof(MenuAnimation));

            // Tournaments: the list, its match list and one card per configured tournament.
            var tourScreen = Child(canvas, "TournamentModeScreen", typeof(TournamentScrollView));
            var tsv = tourScreen.GetComponent<TournamentScrollView>();
            tsv.tournamentTeamSelectionScreen = Child(tourScreen, "tournamentTeamSelectionScreen", typeof(TournamentTeamSelectionScreen));
            tsv.matchSelectScreen = Child(tourScreen, "matchSelectScreen");
            // This is the same component that the child created two lines above carries.
            var tts = tsv.tournamentTeamSelectionScreen.GetComponent<TournamentTeamSelectionScreen>();
            // The team selection screen and the tournament list share one match-select object, so
            // either can open the same screen.
            tts.matchSelectScreen = tsv.matchSelectScreen;
            // Tournaments offer four over options, where the quick-play settings screen offers
            // six.
            tts.overLayout = Buttons(tts.gameObject, "overLayout", 4);
            tts.difficultyLayout = Buttons(tts.gameObject, "difficultyLayout", 3);
            tts.sScrollV = Comp<SnappScrollingVertical>(tts.gameObject, "sScrollV");
            // The tournament team list uses the same template, offset and snap speed as the two
            // team lists on the selection screen.
            tts.sScrollV.panPrefab = teamItem;
            tts.sScrollV.panOffset = 5;
            tts.sScrollV.snapSpeed = 10;
            tsv.tournametPreview = Comp<TournamentPreviewHandler>(tourScreen, "tournametPreview");
            tsv.ssv = Comp<SnapScrolling>(tourScreen, "ssv");
            // The match list lives under the match-select screen. Its row and points templates sit
            // in the inactive holder.
            var matchList = Comp<TournamentMatchSelectionScrollView>(tsv.matchSelectScreen, "TournamentMatchSelection");
            matchList.item = Template("TournamentMatch", typeof(TournamentMatch));
            matchList.teamPoint = Template("TeamPoints", typeof(TeamPoints));
            // Counts the tournaments in the config. If the JSON parses to null or has no
            // tournaments array, the count is 0 and no cards are built. Three entries build
            // Tournament0 to Tournament2 under the snap-scroll object.
            int tournaments = JsonUtility.FromJson<TournamentsCount>(Resources.Load<TextAsset>("TournamentData").text)?.tournaments?.Length ?? 0;
            // Only the GameObjects are kept. The Tournament components stay on them for
            // TournamentScrollView to fill.
            var tournamentItems = Row<Tournament>(tsv.ssv.gameObject, "Tournament", tournaments).Select(t => t.gameObject).ToArray();
            // Off until TournamentScrollView fills them, so each card's Start sees its own tournament.
            foreach (var card in tournamentItems) card.SetActive(false);

            // Custom tours: the five screens, the dashboard's three series cards and the match list's templates.
            var custom = Child(canvas, "CustomTourScreen", typeof(CustomTourUI));
            var ctu = custom.GetComponent<CustomTourUI>();
            // Custom tours reuse the quick-play team selection screen. LoadGameMenu gets the same
            // object below.
            ctu.teamSelectionScreen = teamSel;
            ctu.seriesSettingsScreen = Child(custom, "seriesSettingsScreen", typeof(CustomTourSeriesSettings));
            var css = ctu.seriesSettingsScreen.GetComponent<CustomTourSeriesSettings>();
            // Each format gets its own five-button row, under the series settings screen.
            css.odiLayout = Buttons(ctu.seriesSettingsScreen, "odiLayout", 5);
            css.t20Layout = Buttons(ctu.seriesSettingsScreen, "t20Layout", 5);
            css.testLayout = Buttons(ctu.seriesSettingsScreen, "testLayout", 5);
            // Each toggle calls its own handler on the series settings when it is switched,
            // whichever way.
            css.odiToggle = SeriesToggle(ctu.seriesSettingsScreen, "odiToggle", css.OnClickOdiToggle);
            css.t20Toggle = SeriesToggle(ctu.seriesSettingsScreen, "t20Toggle", css.OnClickT20Toggle);
            css.testToggle = SeriesToggle(ctu.seriesSettingsScreen, "testToggle", css.OnClickTestToggle);
            ctu.tourDashboardScreen = Child(custom, "tourDashboardScreen", typeof(CustomTourDashboard));
            ctu.matchSelectionScreen = Child(custom, "matchSelectionScreen", typeof(CustomTourMatchSelection));
            ctu.matchSettingScreen = Child(custom, "matchSettingScreen", typeof(SeriesMatchSettings));
            var sms = ctu.matchSettingScreen.GetComponent<SeriesMatchSettings>();
            sms.overLayout = Buttons(ctu.matchSettingScreen, "overLayout", 5);
            sms.difficultyLayout = Buttons(ctu.matchSettingScreen, "difficultyLayout", 3);
            sms.gameModeLayout = Buttons(ctu.matchSettingScreen, "gameModeLayout", 2);
            // The chained assignment makes tourDashboard and the local dashboard refer to the one
            // component on the dashboard screen.
            var dashboard = ctu.tourDashboard = ctu.tourDashboardScreen.GetComponent<CustomTourDashboard>();
            dashboard.odiSeriesGo = Comp<CustomSeriesItem>(ctu.tourDashboardScreen, "odiSeries");
            dashboard.t20SeriesGo = Comp<CustomSeriesItem>(ctu.tourDashboardScreen, "t20Series");
            dashboard.testSeriesGo = Comp<CustomSeriesItem>(ctu.tourDashboardScreen, "testSeries");
            var ctm = ctu.matchSelectionScreen.GetComponent<CustomTourMatchSelection>();
            // The match row and the winning card are separate templates that carry the same
            // CustomTourMatch component.
            ctm.item = Template("CustomTourMatch", typeof(CustomTourMatch));
            ctm.winningCard = Template("CustomTourWinningCard", typeof(CustomTourMatch));

            // The Test championship: its three screens, the series template, the points row and the scroll adjuster.
            var wtc = Child(canvas, "WTCScreen", typeof(WTCScreensHandler));
            var wsh = wtc.GetComponent<WTCScreensHandler>();
            wsh.SeriesSelectionScreen = Child(wtc, "SeriesSelectionScreen", typeof(WTCSeriesSelectionUI));
            wsh.seriesFormatSettingScreen = Child(wtc, "seriesFormatSettingScreen", typeof(WTCSeriesFormatSettings));
            wsh.matchSelectionScreen = Child(wtc, "matchSelectionScreen");
            var wsf = wsh.seriesFormatSettingScreen.GetComponent<WTCSeriesFormatSettings>();
            wsf.overLayout = Buttons(wsh.seriesFormatSettingScreen, "overLayout", 5);
            wsf.difficultyLayout = Buttons(wsh.seriesFormatSettingScreen, "difficultyLayout", 3);
            // The championship's format screen has a row for the number of matches (four buttons)
            // alongside its overs and difficulty rows.
            wsf.matchesLayout = Buttons(wsh.seriesFormatSettingScreen, "matchesLayout", 4);
            var wss = wsh.SeriesSelectionScreen.GetComponent<WTCSeriesSelectionUI>();
            // GridLayoutGroup is a UI component, so scrollContent's transform is a RectTransform.
            // That lets the cast on the next line hand the same object to scrollContent.
            wss.gridLayout = Comp<GridLayoutGroup>(wsh.SeriesSelectionScreen, "scrollContent");
            wss.scrollContent = (RectTransform)wss.gridLayout.transform;
            wss.item = Template("WTCSeries", typeof(WTCSeriesUI));
            // The play button is built inside the series template, with its label on a "Text"
            // child. Each copy of the template brings its own button.
            var seriesPlay = Child(wss.item, "playButton", typeof(Image), typeof(Button));
            Child(seriesPlay, "Text", typeof(Text));
            wss.item.GetComponent<WTCSeriesUI>().playButton = seriesPlay.GetComponent<Button>();
            wss.teamPoint = Template("WTCTeamPoints", typeof(WTCTeamPoints));
            wss.horizontalListScroll = Comp<ScrollAutoAdjust>(wsh.SeriesSelectionScreen, "horizontalListScroll");

            // The captains' showcase of the series settings: two players of the pool and the preview's two places. The pool
            // holds eleven a side, the PvP squads' players.
            var pool = new GameObject("PlayerGOholder");
            // Each holds a player's details, as the scene's players do (the showcase gives them the captains' looks).
            for (int i = 0; i < 22; i++) NewPlayer(pool, "Player" + i).info = AllPlayerData.allPlayerInfos.Values.FirstOrDefault()?.getCopy();
            // The holder component is added only after all twenty-two players exist under the
            // pool.
            pool.AddComponent<PlayerGOholder>();
            // The showcases take their two players from the pool when they open (setPlayers).
            Engine.LeaveUnset(sms, "p1", "p2");
            Engine.LeaveUnset(wsf, "p1", "p2");
            var preview = Root("PlayerRenderTextureMenu", typeof(PlayerRenderTextureMenu)).GetComponent<PlayerRenderTextureMenu>();
            // idle1 and idle2 both sit under the preview's "child" object, so the whole showcase
            // moves and hides with that one object.
            preview.child = Child(preview.gameObject, "child");
            preview.idle1 = Child(preview.child, "idle1").transform;
            preview.idle2 = Child(preview.child, "idle2").transform;

            // Live events: the live screen and button, and the special-live screen with its offline (1) and online (2) images,
            // both hidden until their buttons open them (their data comes from the server meanwhile). Image 1 starts hidden: the
            // data's arrival shows it and draws the first series.
            var live = Child(canvas, "LiveModeScreen", typeof(LiveEventsUI));
            live.SetActive(false);
            var liveButton = Child(canvas, "LiveModeButton", typeof(LiveButtonData));
            var splLive = Child(canvas, "SplLiveModeScreen", typeof(SplLiveSeriesUI));
            // Objects builds image0 to image2, and only index 1 is deactivated here.
            Objects(splLive, "image", 3)[1].SetActive(false);
            splLive.SetActive(false);

            // The cash dashboard comes back already hidden. Its OnEnable stays off until its
            // button shows it.
            var ecl = CashDashboard(canvas);
            // pvpPrefab is a template in the inactive holder. The canvas child made next gets its
            // instantiator only after LoadGameMenu exists.
            var pvpPrefab = PvPDashboard(canvas);
            var pvp = Child(canvas, "PvPDashBoardScreen");
            // MultiplayerDashboard builds its own root and templates and returns nothing, so no
            // menu field points at it.
            MultiplayerDashboard();

            // Built last so that its Start (which hides the screens) runs after the screens' own Start.
            var menu = Child(canvas, "LoadGameMenu", typeof(LoadGameMenu));
            var lgm = menu.GetComponent<LoadGameMenu>();
            // btnSound is the GameObject that carries the AudioSource, not the AudioSource
            // component.
            lgm.btnSound = Child(menu, "btnSound", typeof(AudioSource));
            // These fields point at the same screens built above, so the menu shows and hides the
            // very objects the other screens refer to.
            lgm.teamSelectionScreen = teamSel;
            lgm.playerCustomisationScreen = squad;
            lgm.gameSettingScreen = settings;
            lgm.ma = anim.GetComponent<MenuAnimation>();
            lgm.tournamentModeScreen = tourScreen;
            lgm.tournamentItems = tournamentItems;
            lgm.customTourScreen = custom;
            lgm.wtcScreen = wtc;
            lgm.liveModeScreen = live;
            // The event data screen is a child of the live screen. It is hidden again here so that
            // it stays off even after the live screen itself is shown.
            lgm.EventDataScreen = Child(live, "EventDataScreen");
            lgm.EventDataScreen.SetActive(false);
            lgm.liveModeButtonGo = liveButton;
            lgm.splLiveModeScreen = splLive;
            lgm.eclDashboardScreen = ecl;
            // Its Awake reads LoadGameMenu.instance, so it is added after the menu.
            pvp.AddComponent<IntantiatePvPDashBoardScreen>().pvpDashBoardScreenPrefab = pvpPrefab;
            // The upgrade panel's card has no "new" label (the scene's wiring would give it one): cleared once the scene is built.
            UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> clear = null;
            // Runs once, on the next sceneLoaded event. Every PvPRoleBasedhandler then has the
            // newLabel of its oneCard's CardReward cleared.
            clear = (scene, mode) =>
            {
                // Removing the handler first keeps it from running again when a later scene loads.
                UnityEngine.SceneManagement.SceneManager.sceneLoaded -= clear;
                foreach (PvPRoleBasedhandler r in Engine.AllComponents(typeof(PvPRoleBasedhandler))) r.oneCard.GetComponent<CardReward>().newLabel = null;
            };
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += clear;
        }

        /// <summary>
        /// Exists only to count entries. JsonUtility needs the class to be Serializable and the
        /// field to be public and named like the JSON key "tournaments". Other keys in the file are
        /// ignored.
        /// </summary>
        [Serializable] class TournamentsCount { public TournamentConfig[] tournaments; }

        // A series format's toggle, on, that tells the series settings when it is switched.
        static Toggle SeriesToggle(GameObject parent, string name, UnityEngine.Events.UnityAction onSwitch)
        {
            var toggle = Comp<Toggle>(parent, name);
            // SetIsOnWithoutNotify turns the toggle on without raising onValueChanged. The
            // listener is added afterwards, so building the toggle never calls the handler.
            toggle.SetIsOnWithoutNotify(true);
            // The listener ignores the new value, so onSwitch runs both when the toggle turns on
            // and when it turns off.
            toggle.onValueChanged.AddListener(on => onSwitch());
            return toggle;
        }

        // The cash league: the dashboard with its four screens, the hall of fame and the history.
        static GameObject CashDashboard(GameObject canvas)
        {
            // Builds the cash league dashboard and its screens on the canvas and returns the
            // dashboard object, inactive.
            var ecl = Child(canvas, "ECLDashboard", typeof(ECLDashboard));
            var d = ecl.GetComponent<ECLDashboard>();
            d.CampaignScreen = Child(ecl, "CampaignScreen", typeof(ECLCampaignScreen));
            // The campaign screen's activeInfo is one of the fields the engine leaves unset.
            Engine.LeaveUnset(d.CampaignScreen.GetComponent<ECLCampaignScreen>(), "activeInfo");
            // Campaign ids run from 1 to 5, not from 0. Campaign1 gets CampaignId 1, and so on up
            // to Campaign5.
            for (int id = 1; id <= 5; id++)
            {
                var card = Comp<ECLCampaignStatus>(d.CampaignScreen, "Campaign" + id);
                card.CampaignId = id;
                card.infoPanel = Comp<ECLCampaignInfo>(card.gameObject, "info");
                // statusLive and statusUpcoming are private fields. Each is a child of its
                // campaign card, named after the field.
                SetPrivate(card, "statusLive", Comp<CampaignStatusUtility>(card.gameObject, "statusLive"));
                SetPrivate(card, "statusUpcoming", Comp<CampaignStatusUtility>(card.gameObject, "statusUpcoming"));
            }
            d.ContestScreen = Child(ecl, "ContestScreen", typeof(ECLContestScreen));
            // The contest screen gets five sprites of its own, separate from the five given to the
            // contest handler in Splash.
            d.ContestScreen.GetComponent<ECLContestScreen>().campaignImage = Sprites(5);
            d.ContestInfoScreen = Child(ecl, "ContestInfoScreen", typeof(ECLContestInfoPanel));
            var info = d.ContestInfoScreen.GetComponent<ECLContestInfoPanel>();
            info.prizePoolItem = Template("PrizePoolItem", typeof(ECLPrizePoolItem));
            // The row template goes into the inactive holder for copying. The user's own row is a
            // live child of the info screen. Both pass through LeaderboardItem and so both get the
            // three shields.
            info.LeaderboardItemData = LeaderboardItem(Template("LeaderboardItem"));
            info.userLeaderboardData = LeaderboardItem(Child(d.ContestInfoScreen, "userLeaderboardData"));
            // The weekly/monthly screen carries both the contest screen and the tab handler on one
            // object.
            d.WeeklyMonthlyScreen = Child(ecl, "WeeklyMonthlyScreen", typeof(WeeklyMonthlyContestScreen), typeof(WeeklyMonthlyDashboardTabHandler));
            var wm = d.WeeklyMonthlyScreen.GetComponent<WeeklyMonthlyContestScreen>();
            wm.prizeObjectItem = Template("PrizeObjectItem", typeof(ECLPrizePoolItem));
            wm.pointObjectItem = Template("PointObjectItem", typeof(ECLPointListDataItem));
            // Each leaderboard's rows sit in its own list (list/viewport/content), which its tab shows or hides, beside its "no
            // leaderboard" message (list/noLeaderboard/text), which the rows hide.
            var weeklyList = Child(d.WeeklyMonthlyScreen, "weeklyList");
            var monthlyList = Child(d.WeeklyMonthlyScreen, "monthlyList");
            // The nested Child calls build weeklyList/viewport/content, and monthlyList gets the
            // same shape alongside it.
            wm.weeklyLeaderboardContentObject = Child(Child(weeklyList, "viewport"), "content");
            wm.monthlyLeaderboardContentObject = Child(Child(monthlyList, "viewport"), "content");
            wm.weeklyNoLeaderboardobject = Comp<Text>(Child(weeklyList, "noLeaderboard"), "text");
            wm.monthlyNoLeaderboardobject = Comp<Text>(Child(monthlyList, "noLeaderboard"), "text");
            wm.leaderboardItemData = LeaderboardItem(Template("WeeklyMonthlyLeaderboardItem"));
            wm.userWeeklyLeaderboardData = LeaderboardItem(Child(d.WeeklyMonthlyScreen, "userWeeklyLeaderboardData"));
            wm.userMonthlyLeaderboardData = LeaderboardItem(Child(d.WeeklyMonthlyScreen, "userMonthlyLeaderboardData"));
            // The hall of fame's top three are topThree0 to topThree2. They are siblings of the
            // hall-of-fame object under the dashboard, not children of it.
            Comp<CLHallOfFame>(ecl, "CLHallOfFame").topThree = Row<CashLeagueFameUserRank>(ecl, "topThree", 3);
            var history = Comp<CashLeagueTournamentHistoryHandler>(ecl, "CashLeagueTournamentHistory");
            // detail is a private field, filled with the history handler's own child "detail".
            SetPrivate(history, "detail", Comp<CashLeagueTournamentHistoryDetail>(history.gameObject, "detail"));
            // Hidden until the cash league's button opens it (its OnEnable enters the cash league mode).
            ecl.SetActive(false);
            return ecl;
        }

        // A contest leaderboard row, with the shields of the first three ranks.
        static ContestInfoLeaderboardItemData LeaderboardItem(GameObject go)
        {
            // The component is added to whatever object is passed in, whether that is a template
            // or a live child.
            var item = go.AddComponent<ContestInfoLeaderboardItemData>();
            SetPrivate(item, "Shields", Sprites(3));
            return item;
        }

        // The PvP dashboard (a template the menu instantiates) and the team screens.
        static GameObject PvPDashboard(GameObject canvas)
        {
            // The dashboard template carries all six PvP components on one object. The code below
            // wires the fields of four of them.
            var dash = Template("PvPDashBoard", typeof(LoadPvPDashBoardScreen), typeof(PvPMatchMaking), typeof(PvPCricketBags),
                typeof(PvPReferralBonusScreen), typeof(PvpBagRewardUI), typeof(PvPRoleBasedhandler));
            // noOfCoins is a GameObject carrying a Text, not the Text component.
            dash.GetComponent<LoadPvPDashBoardScreen>().noOfCoins = Child(dash, "noOfCoins", typeof(Text));
            // The store screen, hidden until opened, with the store one level under it (its back button hides that parent).
            var store = Child(dash, "storeScreen");
            Child(store, "PvPStore", typeof(PvPStore));
            store.SetActive(false);
            dash.GetComponent<LoadPvPDashBoardScreen>().storeScreen = store;
            var roles = dash.GetComponent<PvPRoleBasedhandler>();
            // Four roles, four objects in each of these three lists: content0 to content3,
            // roleBasedCard0 to roleBasedCard3 and clickOnRole0 to clickOnRole3.
            roles.content = Objects(dash, "content", 4);
            roles.roleBasedCard = Objects(dash, "roleBasedCard", 4);
            roles.clickOnRole = Objects(dash, "clickOnRole", 4);
            // Each of those twelve objects gets an Image.
            foreach (var go in roles.content.Concat(roles.roleBasedCard).Concat(roles.clickOnRole)) go.AddComponent<Image>();
            roles.rolename = Row<Text>(dash, "rolename", 4);
            dash.AddComponent<Text>();
            roles.card = Child(dash, "card", typeof(CardReward));
            // oneCard is the card whose newLabel the menu's one-shot sceneLoaded handler clears.
            roles.oneCard = Child(dash, "oneCard", typeof(CardReward));
            var bags = dash.GetComponent<PvpBagRewardUI>();
            bags.bagImage = Child(dash, "bagImage", typeof(Image));
            bags.bagImagePurchased = Child(dash, "bagImagePurchased", typeof(Image));
            bags.cardReward = Template("CardReward", typeof(CardReward));
            // Each of the three CardReward objects gets its own "level" child with a Text. Two of
            // them are children of the dashboard and the third is a separate template.
            foreach (var card in new[] { roles.card, roles.oneCard, bags.cardReward }) card.GetComponent<CardReward>().level = Child(card, "level", typeof(Text));

            // The fixture found by matchmaking is the squad screen, shown until its next button leads to the stadium.
            var fixture = Child(dash, "pvpMatchFixtureScreen", typeof(PvpPlayerCustomization));
            // The fixture screen stays hidden until matchmaking shows it.
            fixture.SetActive(false);
            dash.GetComponent<PvPMatchMaking>().pvpMatchFixtureScreen = fixture;
            var squad = fixture.GetComponent<PvpPlayerCustomization>();
            // The fixture uses the same your0 to your10 and opp0 to opp10 button rows as the squad
            // screen, but under its own object.
            squad.yourteam = Enumerable.Range(0, 11).Select(i => ButtonImage(fixture, "your" + i).gameObject.AddComponent<EditPlayerBtn>()).ToArray();
            squad.oppteam = Enumerable.Range(0, 11).Select(i => ButtonImage(fixture, "opp" + i).gameObject.AddComponent<EditPlayerBtn>()).ToArray();
            squad.yourTeamProfileImage = Child(fixture, "yourTeamProfileImage", typeof(Image));
            squad.oppoProfileImage = Child(fixture, "oppoProfileImage", typeof(Image));
            // The multiplayer team selector: a row a player (made from playerItem), and the logo picker's table, a row a logo.
            var selectorPrefab = Template("MpTeamSelector", typeof(MpTeamSelector));
            var selector = selectorPrefab.GetComponent<MpTeamSelector>();
            selector.confirmTeamGO = Child(selectorPrefab, "confirmTeamGO", typeof(BounceEffectUI));
            selector.ftueBG = Hidden(selector, "ftueBG");
            // The player item is a separate template with an Image, a Button and a "Text" child,
            // so every player row gets a label.
            selector.playerItem = Template("MpPlayerItem", typeof(Image), typeof(Button));
            Child(selector.playerItem, "Text", typeof(Text));
            // The logo dialog carries both its own component and the Table that lays out its
            // logos.
            var logoDialog = Child(selectorPrefab, "LogoSelectorDialog", typeof(LogoSelectorDialog), typeof(Table));
            var logoTable = logoDialog.GetComponent<Table>();
            logoDialog.GetComponent<LogoSelectorDialog>().logoTable = logoTable;
            // One image row per logo returned by LogoUtil.getLogos(), each with three images. With
            // four logos this builds imageRow0 to imageRow3, each holding image0 to image2.
            logoTable.images = Row<ImageRow>(logoDialog, "imageRow", LogoUtil.getLogos().Length);
            foreach (var r in logoTable.images) r.images = Row<Image>(r.gameObject, "image", 3);
            // There are as many text rows as image rows, each with a single text, so every image
            // row has a label row at the same index.
            logoTable.texts = Row<TextRow>(logoDialog, "textRow", logoTable.images.Length);
            foreach (var r in logoTable.texts) r.texts = Row<Text>(r.gameObject, "text", 1);
            // The dialog is hidden only after all its rows are built.
            logoDialog.SetActive(false);
            selector.logoSelectorDialog = logoDialog.GetComponent<LogoSelectorDialog>();
            Comp<InstantiateMpTeamSelector>(canvas, "InstantiateMpTeamSelector").mpTeamSelectorPrefab = selectorPrefab;

            // The team manager sits on the canvas, not in the dashboard template, so there is only
            // one of it in the scene.
            var team = Comp<TeamUIManager>(canvas, "TeamUIManager");
            team._PlayerScreen = Child(team.gameObject, "_PlayerScreen", typeof(CardElement));
            // Roles and their card counts: 2 keepers, 5 batsmen, 5 bowlers and 4 all-rounders, 16
            // cards in all. Each role gets a group named after it, with cards such as KEEPER0 and
            // KEEPER1, and SelectMany keeps that order. Slots 0–1 are keepers, 2–6 batsmen, 7–11
            // bowlers and 12–15 all-rounders.
            var slots = new[] { ("KEEPER", 2), ("BATSMAN", 5), ("BOWLER", 5), ("ALL_ROUNDER", 4) }.SelectMany(r =>
            {
                var group = Comp<PvPCardRole>(team._PlayerScreen, r.Item1);
                // The group and each of its cards carry the same role string as the group's name.
                group.playerRole = r.Item1;
                var cards = Row<CardUI>(group.gameObject, r.Item1, r.Item2);
                foreach (var c in cards) c.playerRole = r.Item1;
                return cards;
            }).ToArray();
            var element = team._PlayerScreen.GetComponent<CardElement>();
            // totalCards is the flattened array of all sixteen cards, in role order.
            element.totalCards = slots;
            element.ftueObject = Child(team._PlayerScreen, "ftueObject", typeof(Animator));
            (element.minWicketKeeperCount, element.maxWicketKeeperCount) = (minMaxCriteria.minWicketKeeper, minMaxCriteria.maxWicketKeeper);
            (element.minBatsmanCount, element.maxBatsmanCount) = (minMaxCriteria.minBatsman, minMaxCriteria.maxBatsman);
            (element.minBowlerCount, element.maxBowlerCount) = (minMaxCriteria.minBowler, minMaxCriteria.maxBowler);
            (element.minAllRounderCount, element.maxAllRounderCount) = (minMaxCriteria.minAllRounder, minMaxCriteria.maxAllRounder);
            team._PlayerSelectionListPanel = Child(team.gameObject, "_PlayerSelectionListPanel", typeof(CardListScrollView));
            var list = team._PlayerSelectionListPanel.GetComponent<CardListScrollView>();
            list.cardListItem = Child(team._PlayerSelectionListPanel, "cardListItem", typeof(CardSelection), typeof(Animator));
            list.cardListItem.SetActive(false);
            // The grid object is also the list's content object, so items placed in the content
            // are laid out by the grid.
            list.gridlLayout = Comp<GridLayoutGroup>(team._PlayerSelectionListPanel, "gridlLayout");
            list.contentObject = list.gridlLayout.gameObject;
            team._CaptainSelectionPanel = Child(team.gameObject, "_CaptainSelectionPanel", typeof(PvPCaptainSelection));
            var captain = team._CaptainSelectionPanel.GetComponent<PvPCaptainSelection>();
            // Eleven captain cards, captainCard0 to captainCard10.
            captain.captainCard = Row<CaptainCard>(team._CaptainSelectionPanel, "captainCard", 11);
            captain.cardAnimationobject = Child(team._CaptainSelectionPanel, "cardAnimationobject", typeof(Animator));
            team._BattingOrderBoardPanel = Child(team.gameObject, "_BattingOrderBoardPanel", typeof(BattingOrder));
            var batting = team._BattingOrderBoardPanel.GetComponent<BattingOrder>();
            // The batting board has eleven name texts and eleven glows, indexed alike.
            batting.playerNames = Row<Text>(team._BattingOrderBoardPanel, "name", 11);
            batting.glows = Objects(team._BattingOrderBoardPanel, "glow", 11);
            team._BowlingOrderBoardPanel = Child(team.gameObject, "_BowlingOrderBoardPanel", typeof(BowlingOrder));
            var bowling = team._BowlingOrderBoardPanel.GetComponent<BowlingOrder>();
            // The bowling board has six name texts, six slots and six glows, indexed alike.
            bowling.playerNames = Row<Text>(team._BowlingOrderBoardPanel, "name", 6);
            bowling.slots = Objects(team._BowlingOrderBoardPanel, "slot", 6);
            bowling.glows = Objects(team._BowlingOrderBoardPanel, "glow", 6);
            return dash;
        }

        // The multiplayer dashboard with its screens, and the screens' templates.
        static void MultiplayerDashboard()
        {
            // The join-screen template carries its screen component and a Table, and the screen's
            // table field points back at that same Table.
            var joinPrefab = Template("MpJoinTournamentScreen", typeof(MpJoinTournamentScreen), typeof(Table));
            var table = joinPrefab.GetComponent<Table>();
            joinPrefab.GetComponent<MpJoinTournamentScreen>().joinedOpponentsTable = table;
            // Four text rows of three texts each, and four image rows of two images each, built
            // directly under the template.
            table.texts = Row<TextRow>(joinPrefab, "textRow", 4);
            foreach (var r in table.texts) r.texts = Row<Text>(r.gameObject, "text", 3);
            table.images = Row<ImageRow>(joinPrefab, "imageRow", 4);
            foreach (var r in table.images) r.images = Row<Image>(r.gameObject, "image", 2);
            var boardPrefab = Template("MPLeaderBoardScreen", typeof(MPLeaderBoardScreen));
            var board = boardPrefab.GetComponent<MPLeaderBoardScreen>();
            board.timerUI = Comp<TimerUI>(boardPrefab, "timerUI");
            // Four leaderboard items and twelve fixture items. Only their GameObjects are kept,
            // while the MP components stay on them.
            board.allILeaderBoardItems = Row<MPLeaderBoardItem>(boardPrefab, "leaderBoardItem", 4).Select(i => i.gameObject).ToArray();
            board.allFixturesItems = Row<MPFixtureItem>(boardPrefab, "fixtureItem", 12).Select(i => i.gameObject).ToArray();
            board.ftueFixtureItem = Child(boardPrefab, "ftueFixtureItem", typeof(MPFixtureItem));
            board.ftueBG = Hidden(board, "ftueBG");
            var roomItem = Template("MPRoomItem", typeof(MPRoomItems));
            // Each room item has five texts, text0 to text4.
            roomItem.GetComponent<MPRoomItems>().texts = Row<Text>(roomItem, "text", 5);

            // The multiplayer dashboard is a root object, not a child of the canvas, and it
            // carries four components on one object.
            var dash = Root("MPDashBoard", typeof(LoadMPDashBoardScreen), typeof(MPWallet), typeof(MpMainMenuFTUE), typeof(NakamaManager));
            // The guide's backdrops start hidden; its steps turn them on.
            dash.GetComponent<LoadMPDashBoardScreen>().ftueBG = Hidden(dash.transform, "ftueBG");
            var status = Comp<MPUserTournamentStatus>(dash, "MPUserTournamentStatus");
            // Eight tournament items. Each gets its own TimerUI child, and the status keeps their
            // GameObjects in index order.
            var items = Row<MPUserTournamentStatusItem>(status.gameObject, "tournamentItem", 8);
            foreach (var item in items) item.timerUI = Comp<TimerUI>(item.gameObject, "timerUI");
            status.mpTournamentItems = items.Select(i => i.gameObject).ToArray();
            // The stats object carries both MPUserStatsUI and MPStatsScreen. The text rows below
            // are wired on MPUserStatsUI.
            var stats = Comp<MPUserStatsUI>(dash, "MPStatsScreen", typeof(MPStatsScreen));
            stats.recentFormText = Row<Text>(stats.gameObject, "form", 5);
            stats.subTopBarText = Row<Text>(stats.gameObject, "top", 2);
            stats.midPanelText = Row<Text>(stats.gameObject, "mid", 4);
            stats.bottomBarText = Row<Text>(stats.gameObject, "bottom", 5);
            // The room list object carries the scroll view, the join screen and the room config
            // together. The scroll view copies rooms from the MPRoomItem template.
            var rooms = Comp<MPRoomScrollView>(dash, "MPJoinRoomScreen", typeof(MPJoinRoomScreen), typeof(MPTournamentRoomConfig));
            rooms.mpRoomItem = roomItem;
            rooms.ftueBG = Hidden(rooms, "ftueBG");
            // The two instantiators are children of the dashboard and point at the join and
            // leaderboard templates built above.
            Comp<InstantiateMPJoinTournamentScreen>(dash, "InstantiateMPJoinTournamentScreen").mpJoinTournamentScreenPrefab = joinPrefab;
            Comp<InstantiateMPLeaderBoardScreen>(dash, "InstantiateMPLeaderBoardScreen").mpLeaderBoardScreenPrefab = boardPrefab;
            // The multiplayer store: its panel lists one card per coin pack (the card is a template of its own, not a child).
            var storePrefab = Template("MPStoreScreen", typeof(MPStoreScreen));
            // The store panel is a child of the store template. The store screen refers to the
            // panel's GameObject, while the scroll view component stays on the panel itself.
            var ssv = Comp<StoreScrollView>(storePrefab, "mpStorePanel");
            storePrefab.GetComponent<MPStoreScreen>().mpStorePanel = ssv.gameObject;
            ssv.storeItem = Template("IAPStoreItem", typeof(IAPStoreItem));
            // Each store item shows three texts, text0 to text2.
            ssv.storeItem.GetComponent<IAPStoreItem>().texts = Row<Text>(ssv.storeItem, "text", 3);
            // The store scroll view gets ten coin sprites.
            ssv.coinImages = Sprites(10);
            Comp<InstantiateMpStore>(dash, "InstantiateMpStore").mpStoreScreenPrefab = storePrefab;
        }
    }
}
