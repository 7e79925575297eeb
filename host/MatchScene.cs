// The match scene ("GameSceneG") of the host's scene table (the match itself and its PvP, cash-league and platform
// parts). Awake runs in the order the roots are built here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds every root of the match scene by calling the helpers below in a fixed order, and
        /// that order is load-bearing. The main camera's tag is set before Field() looks the camera
        /// up by that tag. BowlingAndBatting() creates the ball before Field() finds it by name.
        /// The Unset calls come last so they reach every component built before them.
        /// </summary>
        static void GameSceneG()
        {
            // The persistent singletons, built only when the splash or the menu hasn't left one alive. Match comes first.
            Root("LoadSplashIfNeeded", typeof(LoadSplashIfNeeded));
            // Single hands back any live instance that FindObjectOfType finds, so the settings
            // made below on a returned object can land on one that survived from an earlier scene.
            // That is why each of those settings is guarded: the sprite length test, the empty
            // drums test, the Math.Max and the null bgSound test all leave an already good value
            // alone.
            Single<Match>("Match");
            Single<Prefences>("Prefences");
            Single<SaveMode>("SaveMode");
            // The extra EnergySystemHandler is added only when no live PvPManager exists and a new
            // root is made; a surviving PvPManager keeps whatever components it already has.
            Single<PvPManager>("PvPManager", typeof(EnergySystemHandler));
            Single<AdSystem>("Ads", typeof(Adscalls));
            Single<ZZNSDK>("NSDK");
            Single<AnalyticsEventSystem>("Analytics");
            Single<TestScenarios>("TestScenarios");
            Single<InventoryData>("InventoryData");
            // All three components share one new root when none is alive; SplLiveSeriesData and
            // MLTimer are not added to a surviving LiveSeriesData.
            Single<LiveSeriesData>("LiveSeriesData", typeof(SplLiveSeriesData), typeof(MLTimer));
            Single<CustomTourManager>("CustomTourManager");
            // The returned handler is kept so that its private campaignSprites array can be
            // checked and, if too short, replaced just below.
            var cash = Single<CashLeagueContestHandler>("CashLeagueManager", typeof(CashLeagueApiHandler));
            // Reads the private instance field by reflection and tests its length. An array of
            // five or more entries is left as it is. A shorter one, say three entries, is replaced
            // whole by the array from Sprites(5), not padded.
            if (((Sprite[])typeof(CashLeagueContestHandler).GetField("campaignSprites", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cash)).Length < 5)
                SetPrivate(cash, "campaignSprites", Sprites(5));
            var clips = Single<SfxClips>("SfxClips");
            // Only an empty drum list gets the single one-second blank clip; a survivor's own
            // drums stay.
            if (clips.Drums.Length == 0) clips.Drums = new[] { Clip("Drum") };
            var sfx = Single<SfxPlayer>("SfxPlayer");
            // Math.Max only ever raises the cache size: 0 or 1 becomes 2, while a survivor's 5
            // stays 5.
            sfx.AudioSourceCacheSize = Math.Max(sfx.AudioSourceCacheSize, 2);
            Single<CommentryAudio>("CommentryAudio", typeof(AudioSource));
            // The crowd's three loops, each playing a blank placeholder clip.
            var crowd = Single<CrowdSoundModulator>("CrowdSoundModulator", typeof(AudioSource));
            // The three loops are built together only when bgSound is null, so a surviving
            // modulator keeps all three of its own. The tuple's Loop calls run left to right,
            // creating the bgSound, foreGroundSound and chirp children in that order.
            if (crowd.bgSound == null) (crowd.bgSound, crowd.foreGroundSound, crowd.chirp) = (Loop(crowd, "bgSound"), Loop(crowd, "foreGroundSound"), Loop(crowd, "chirp"));
            Root("ModalPanel", typeof(ModalPanel));

            // The match's managers and screens.
            Root("SwitchingCoroutine", typeof(SwitchingCoroutine)).GetComponent<SwitchingCoroutine>().Switch_To_MEC = true;
            Root("GameManager", typeof(GameManager));
            // The IAP root is kept so that its RunningPanel can be set to a child that carries an
            // Animator.
            var iap = Root("InGameIAPElements", typeof(InGameIAPElements)).GetComponent<InGameIAPElements>();
            // RunningPanel holds the child GameObject itself, not its Animator component.
            iap.RunningPanel = Child(iap, "RunningPanel", typeof(Animator));
            var tm = Root("TutorialManager", typeof(TutorialManager)).GetComponent<TutorialManager>();
            // The tutorial screens' toggle buttons, one for each screen that InGameTutToggleBtn names.
            tm.TutorialScreensGO = Child(tm, "TutorialScreensGO");
            // Six names. Each one becomes both the toggle's screenName and the name of the method
            // bound to its button.
            foreach (var screen in new[] { "RadarScreen", "StrafeInstructions", "HittingShots", "BouncePosition", "SpinSwing", "SpeedSelection" })
            {
                // Each toggle is a child of TutorialScreensGO named after its screen with "Toggle"
                // appended, for example "RadarScreenToggle".
                var toggle = Child(tm.TutorialScreensGO, screen + "Toggle", typeof(Image), typeof(Button), typeof(InGameTutToggleBtn)).GetComponent<InGameTutToggleBtn>();
                toggle.screenName = screen;
                toggle.onImage = Child(toggle, "onImage", typeof(Image)).GetComponent<Image>();
                // OnClickLocalHandle is added first, so it comes before the screen's own handler
                // among this button's runtime listeners.
                toggle.GetComponent<Button>().onClick.AddListener(toggle.OnClickLocalHandle);
                // Delegate.CreateDelegate binds, by exact name, an instance method of
                // InGameTutToggleBtn that matches UnityAction (no arguments, void). The class
                // therefore needs one such method for each of the six names; for "SpinSwing" it
                // binds toggle.SpinSwing. The binding throws when no method of that name matches.
                toggle.GetComponent<Button>().onClick.AddListener((UnityEngine.Events.UnityAction)Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction), toggle, screen));
            }
            Root("PitchInfoTutorial", typeof(PitchInfoTutorial));
            // The loop runs i = 1 to 4 inclusive, making four OverManagement roots named
            // OverManagerForInning1 to OverManagerForInning4.
            for (int i = 1; i <= 4; i++) Root("OverManagerForInning" + i, typeof(OverManagement));
            Root("CutSceneManager", typeof(CutSceneManager));
            Root("AllCutScenes", typeof(AllCutScenes));
            Root("GameHUD", typeof(GameHUD));
            Root("StadiumScoreBoard", typeof(StadiumScoreBoard));
            Root("InningSummary", typeof(InningSummary));
            // A second InningSummary on its own root. The two are told apart only by their root
            // names.
            Root("InningSummaryDayStatus", typeof(InningSummary));
            // The summary is kept so that both score cards, and later eclResultScreen, can be
            // attached to it.
            var summary = Root("MatchSummary", typeof(MatchSummary)).GetComponent<MatchSummary>();
            // ScoreCard leaves an eleven-slot row array on the card, with only slot 0 built; the
            // same holds for the bowling card.
            summary.battingScoreCard = ScoreCard<BattingScoreCardInningData, BattingScoreCardItem>(summary, "battingScoreCard");
            summary.bowlingScoreCard = ScoreCard<BowlingScoreCardInningData, BowlingScoreCardItem>(summary, "bowlingScoreCard");
            Root("PauseMenu", typeof(PauseMenu));
            Root("LoadGameScenes", typeof(LoadGameScenes));
            var auto = Root("AutoPlayScreen", typeof(AutoPlayScreen)).GetComponent<AutoPlayScreen>();
            // The two auto-play buttons are plain child GameObjects. Each one is then given a Text
            // child by the loop below.
            auto.autoPlay10ButtonGO = Child(auto, "autoPlay10Button");
            auto.autoPlayDayButtonGO = Child(auto, "autoPlayDayButton");
            // The Text children are made only for their presence under each button; nothing keeps
            // a reference to them.
            foreach (var button in new[] { auto.autoPlay10ButtonGO, auto.autoPlayDayButtonGO }) Child(button, "Text", typeof(Text));
            Root("TransitionEffectManager", typeof(TransitionEffectManager));
            Root("ForcedFreeHit", typeof(ForcedFreeHit));
            Root("EarnWicketScreen", typeof(EarnWicketScreen));
            // The screen's panel starts inactive, while its pause button is an active child of the
            // screen root.
            var reverse = Root("ReverseDismissalScreen", typeof(ReverseDismissalScreen)).GetComponent<ReverseDismissalScreen>();
            reverse.parentPanel = Hidden(reverse, "parentPanel");
            reverse.pauseBtn = Child(reverse, "pauseBtn", typeof(Image), typeof(Button));
            // The lambda reads PauseMenu.pm when the button is clicked, not when the scene is
            // built, so pm only has to be set by the time of the first click.
            reverse.pauseBtn.GetComponent<Button>().onClick.AddListener(() => PauseMenu.pm.pauseBtn());

            // Cut scenes: each a root whose `cam` child holds a camera, off until the scene plays.
            foreach (var t in new[] { typeof(EmptyCutScene), typeof(HoldTimeCutScene), typeof(HUDAnimations), typeof(WalkinCutScene),
                typeof(InningOverCutScene), typeof(InningDayCutScene), typeof(StadiumCutScene), typeof(CurrentBatsmanStatsCutScene),
                typeof(CurrentBolwerStatsCutScene), typeof(CurrentBatsman50Or100), typeof(PauseCutScene), typeof(CurrentRunnerStatsCutScene),
                typeof(CurrentPartnerShipStatsCutscene) })
                CutSceneRoot(t);
            // Both DRS cut scenes get the usual root and camera, plus an inactive UltraEdgePanel
            // child.
            foreach (var t in new[] { typeof(DRSBatsmanCutscene), typeof(DRSBowlingCutscene) })
            {
                var go = CutSceneRoot(t);
                // GetField("UltraEdgePanel") looks only for a public instance field, so both DRS
                // types must declare one under exactly that name, able to hold a GameObject.
                t.GetField("UltraEdgePanel").SetValue(go.GetComponent(t), Hidden(go.transform, "UltraEdgePanel"));
            }
            // The celebration's root also carries an Animator and an Animation next to its
            // cut-scene component.
            CutSceneRoot(typeof(OpponentTeamCebration), typeof(Animator), typeof(Animation));
            // The toss cut scene is built before the controller so that its tossScreen can point
            // straight at the controller's root.
            var toss = CutSceneRoot(typeof(TossCutScene)).GetComponent<TossCutScene>();
            var tc = Root("Toss_Controller", typeof(Toss_Controller)).GetComponent<Toss_Controller>();
            // tossScreen is the Toss_Controller's own GameObject, so showing or hiding one shows
            // or hides the other.
            toss.tossScreen = tc.gameObject;
            // The GraphicRaycaster lets UI under interactiveScreens take clicks;
            // interactiveScreens is the child GameObject itself.
            tc.interactiveScreens = Child(tc, "interactiveScreens", typeof(GraphicRaycaster));
            // Each tuple pairs an existing stats object read from the controller with the name of
            // the row that fills it, so the controller's stats fields must already hold objects.
            foreach (var (stats, name) in new[] { (tc.yourTeamStats, "yourTeamStats"), (tc.oppTeamStats, "oppTeamStats") })
            {
                // The four Text entries that Row returns are handed out in order: rank, wins,
                // losses, matches.
                var t = Row<Text>(tc.gameObject, name, 4);
                (stats.rank, stats.wins, stats.losses, stats.matches) = (t[0], t[1], t[2], t[3]);
            }
            var walkin = CutSceneRoot(typeof(TeamWalkinCutScene)).GetComponent<TeamWalkinCutScene>();
            // The first walk-in layout has ten start and ten end objects; the second has six of
            // each.
            walkin.startPosV1 = Objects(walkin.gameObject, "startPosV1", 10);
            walkin.endPosV1 = Objects(walkin.gameObject, "endPosV1", 10);
            walkin.startPosV2 = Objects(walkin.gameObject, "startPosV2", 6);
            walkin.endPosV2 = Objects(walkin.gameObject, "endPosV2", 6);
            var batIn = CutSceneRoot(typeof(WalkinBatsmanCutScene)).GetComponent<WalkinBatsmanCutScene>();
            // The batsman's walk-in and walk-out each get a single start and a single end object.
            batIn.startPos = Objects(batIn.gameObject, "startPos", 1);
            batIn.endPos = Objects(batIn.gameObject, "endPos", 1);
            var batOut = CutSceneRoot(typeof(WalkoutBatsmanCutScene)).GetComponent<WalkoutBatsmanCutScene>();
            batOut.startPos = Objects(batOut.gameObject, "startPos", 1);
            batOut.endPos = Objects(batOut.gameObject, "endPos", 1);
            var target = CutSceneRoot(typeof(TargetCutScene)).GetComponent<TargetCutScene>();
            // Two mini score cards.
            target.miniScoreCards = Row<Table4x3TargetSummary>(target.gameObject, "miniScoreCard", 2);
            // Each card gets twelve Text cells of its own, so twenty-four cells in all.
            foreach (var card in target.miniScoreCards) card.cells = Row<Text>(card.gameObject, "cell", 12);
            // Two flags and two flag backgrounds, one of each per side.
            target.flags = Row<Image>(target.gameObject, "flag", 2);
            target.mpFlagsBG = Row<Image>(target.gameObject, "mpFlagBG", 2);

            // Cameras.
            Root("Main Camera", typeof(Camera), typeof(AudioListener), typeof(Animator), typeof(MainCameraAnimation)).tag = "MainCamera";
            // The fielder camera's root carries both a Camera and the fielderCam component.
            Root("fielderCam", typeof(Camera), typeof(fielderCam));

            // This must come before Field(): Field finds the ball with GameObject.Find("Ball"),
            // and that object is created here.
            BowlingAndBatting();
            // The main camera has to be tagged before this call, because Field's CamManager looks
            // it up with FindGameObjectWithTag.
            Field();

            // PvP, cash league and platform parts of a match.
            Root("GameApisHandler", typeof(PvPApisHandler));
            Root("PvpLoadingScreen", typeof(PvpLoadingScreen));
            Root("PvpResultScreen", typeof(PvpResultScreen));
            Root("PVPFixture", typeof(PVPFixture));
            // The assigner is kept so that its pal array can be filled.
            var assign = Root("PlayerAssign", typeof(PlayerAssign)).GetComponent<PlayerAssign>();
            // Eleven selection buttons, one for each player of a side.
            assign.pal = Row<PlayerSelectionBtn>(assign.gameObject, "PlayerSelectionBtn", 11);
            // The counter keeps only a reference to the template; the copy is made elsewhere.
            var counter = Root("ECLScoreCounter", typeof(ECLScoreCounter)).GetComponent<ECLScoreCounter>();
            // The contest's counter, a template that ECLScoreCounter instantiates in a cash-league match.
            counter.contestScoreCounter = Template("ContestScoreCounter", typeof(ContestScoreCounter)).GetComponent<ContestScoreCounter>();
            // The contest's result screen wakes only when it is shown at the match's end.
            var ecl = Hidden(Root("ECLResult").transform, "ECLResultScreen", typeof(ECLResultScreen)).GetComponent<ECLResultScreen>();
            // The result screen's leaderboard shows three entries, so each text array holds three,
            // and the two object arrays below do too.
            ecl.nameText = Row<Text>(ecl.gameObject, "nameText", 3);
            ecl.rankText = Row<Text>(ecl.gameObject, "rankText", 3);
            ecl.scoreText = Row<Text>(ecl.gameObject, "scoreText", 3);
            ecl.winningAmountText = Row<Text>(ecl.gameObject, "winningAmountText", 3);
            ecl.NoRecordImage = Objects(ecl.gameObject, "NoRecordImage", 3);
            ecl.userDataInLeaderBoard = Objects(ecl.gameObject, "userDataInLeaderBoard", 3);
            // infoPrizeObject is a child GameObject that starts inactive, with an
            // InfoPrizePoolItem on it.
            ecl.infoPrizeObject = Hidden(ecl, "infoPrizeObject", typeof(InfoPrizePoolItem));
            // The private LeaderboardItemData field is filled by reflection with whatever
            // LeaderboardItem builds from the "LeaderboardItem" template.
            SetPrivate(ecl, "LeaderboardItemData", LeaderboardItem(Template("LeaderboardItem")));
            // The match summary keeps the result screen's GameObject, which is still inactive
            // under its "ECLResult" root.
            summary.eclResultScreen = ecl.gameObject;
            // The share prompt that the result screen offers for a milestone.
            var share = Root("ECLShare", typeof(ECLShare));
            // sharePanel is private, so it is set by reflection. The panel object starts inactive
            // under the ECLShare root.
            SetPrivate(share.GetComponent<ECLShare>(), "sharePanel", Hidden(share.transform, "sharePanel", typeof(ECLSharePanel)).GetComponent<ECLSharePanel>());
            var note = Root("NotificationMessage", typeof(NotificationMessage)).GetComponent<NotificationMessage>();
            // The note's animator is the Animator component on its "animator" child.
            note.animator = Child(note, "animator", typeof(Animator)).GetComponent<Animator>();
            Root("SessionStartEndCallScript", typeof(SessionStartEndCallScript));
            Root("NativeScreenshotShare", typeof(NativeScreenshotShare));

            // The players that the match hands these at run time (None in the scene).
            Unset<WicketKeeperManager>("keeper", "bowler");
            // Each Unset call covers every component of its type that exists at this point, so
            // these calls have to stay after everything the scene builds.
            Unset<WalkoutBatsmanCutScene>("PlayerOut");
            Unset<WalkinBatsmanCutScene>("playerNew");
            Unset<PlayerSelectionBtn>("p");
            Unset<MatchSummary>("manOfTheMatch");
            Unset<CurrentBatsmanStatsCutScene>("batsman");
            // Both batsman stats scenes keep a field named "batsman", and each type is listed
            // separately.
            Unset<CurrentBatsman50Or100>("batsman");
            Unset<BowlerManager>("currentBowler");
        }

        /// <summary>
        /// Passes the same field names to Engine.LeaveUnset for each component of type T that
        /// Engine.AllComponents reports.
        /// </summary>
        static void Unset<T>(params string[] fields) where T : Component
        {
            // Each entry from AllComponents is cast to Component before it is passed on.
            foreach (var c in Engine.AllComponents(typeof(T))) Engine.LeaveUnset((Component)c, fields);
        }

        // ---- the field and the umpires, reviews and replays ----
        static void Field()
        {
            // The arrangements are built as children first, and FieldManager is added afterwards.
            // Any Awake that runs when the component is added to this active object therefore
            // already sees all thirty-two arrangements.
            var fields = new GameObject("FieldManager");
            FieldArrangements(fields);
            fields.AddComponent<FieldManager>();
            var holder = new GameObject("PlayerGOholder");
            // Twenty-two players, Player0 to Player21, all under one holder; PlayerGOholder is
            // added only once they exist.
            for (int i = 0; i < 22; i++) NewPlayer(holder, "Player" + i);
            holder.AddComponent<PlayerGOholder>();

            // The field radar and selector, 16 markers each.
            var fv = Root("FieldView", typeof(FieldView)).GetComponent<FieldView>();
            // Both origins hold sixteen markers, named marker0 to marker15 in each.
            fv.radarOrigin = Child(fv, "radarOrigin");
            fv.fldSelectorOrigin = Child(fv, "fldSelectorOrigin", typeof(GraphicRaycaster));
            // The radar and the selector each get their own sixteen Image markers under their own
            // origin.
            for (int i = 0; i < 16; i++) { Child(fv.radarOrigin, "marker" + i, typeof(Image)); Child(fv.fldSelectorOrigin, "marker" + i, typeof(Image)); }
            fv.selector = Child(fv, "selector", typeof(Image));
            fv.fieldName = Child(fv, "fieldName", typeof(Text));
            fv.selectbtn = Child(fv, "selectbtn");
            // The select button's label is created but not kept in any field.
            Child(fv.selectbtn, "Text", typeof(Text));

            var wkm = Root("WicketKeeperManager", typeof(WicketKeeperManager)).GetComponent<WicketKeeperManager>();
            // Both stump-hit points sit 0.5 m above the ground, at z = ±10.06. That puts the two
            // sets of stumps 20.12 m apart, the length of a pitch.
            wkm.keeperStumpHit = Point(wkm, "keeperStumpHit", 0f, 0.5f, 10.06f);
            wkm.bowlerStumpHit = Point(wkm, "bowlerStumpHit", 0f, 0.5f, -10.06f);
            // The keeper stands at z = 15, about 4.94 m behind the batting stumps at 10.06.
            wkm.keperPosition = Point(wkm, "keperPosition", 0f, 0f, 15f);
            var wc = Root("WicketCollider", typeof(WicketCollider)).GetComponent<WicketCollider>();
            // The collider root sits on the batting stumps. Its wickets child carries the
            // BoxCollider that is sized below.
            wc.transform.position = new Vector3(0f, 0f, 10.06f);
            // wc.wickets keeps the Animator component; glw then takes the GlowingWicket from the
            // same child.
            wc.wickets = Child(wc, "wickets", typeof(Animator), typeof(GlowingWicket), typeof(AnimationEventReciverWickets), typeof(BoxCollider)).GetComponent<Animator>();
            wc.glw = wc.wickets.GetComponent<GlowingWicket>();
            // Both sets get the same box below: centre 0.3555 m up, half of the 0.711 m height, so
            // the box runs from the ground to the top of the stumps.
            wc.bowlerWickets = Child(wc, "bowlerWickets", typeof(Animator), typeof(BoxCollider)).GetComponent<Animator>();
            // The bowler's stumps are moved to the bowling end, mirroring the batting stumps at z
            // = -10.06.
            wc.bowlerWickets.transform.position = new Vector3(0f, 0f, -10.06f);
            // Each set of stumps: 22.86 cm across, 71.1 cm high.
            foreach (var stumps in new[] { wc.wickets, wc.bowlerWickets })
                (stumps.GetComponent<BoxCollider>().center, stumps.GetComponent<BoxCollider>().size) = (new Vector3(0f, 0.3555f, 0f), new Vector3(0.2286f, 0.711f, 0.05f));
            var umpire = Root("Umpire", typeof(Umpire)).GetComponent<Umpire>();
            // The main umpire stands at z = -12, about 1.94 m behind the bowler's stumps.
            umpire.transform.position = new Vector3(0f, 0f, -12f);
            umpire.animator = Child(umpire, "UmpireModel", typeof(Animator)).GetComponent<Animator>();
            var leg = Root("LegUmpire", typeof(LegUmpire)).GetComponent<LegUmpire>();
            // The leg umpire stands 22 m out on +x, level with the batting crease at z = 8.84.
            leg.transform.position = new Vector3(22f, 0f, 8.84f);
            leg.animator = Child(leg, "LegUmpireModel", typeof(Animator)).GetComponent<Animator>();

            var cm = Root("CamManager", typeof(CamManager)).GetComponent<CamManager>();
            // Finds the root tagged MainCamera in GameSceneG; that tag has to be set before
            // Field() runs, or the lookup finds nothing.
            cm.mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
            // The umpire camera starts inactive; cm keeps its Camera component, not the
            // GameObject.
            cm.umpireCam = Hidden(cm, "UmpireCam", typeof(Camera), typeof(Animator), typeof(UmpireCamAnimation)).GetComponent<Camera>();
            // The review follows the ball from the bowler's end to the keeper's gloves.
            Root("MiddleRegionReplayCamera", typeof(MiddleRegionReplayCamera)).GetComponent<MiddleRegionReplayCamera>().zFactorPositive = 22;

            var drs = Root("DrsPanel", typeof(DrsPanel)).GetComponent<DrsPanel>();
            // The panel starts inactive. The three buttons built under it are therefore also
            // inactive until the panel is shown.
            drs.panel = Hidden(drs, "panel");
            drs.yesButton = Child(drs.panel, "yesButton", typeof(Image), typeof(Button)).GetComponent<Button>();
            drs.noButton = Child(drs.panel, "noButton", typeof(Image), typeof(Button)).GetComponent<Button>();
            drs.rewardedReviewButton = Child(drs.panel, "rewardedReviewButton", typeof(Image), typeof(Button));
            // The review on screen takes the rewarded review, as DRSBatsmanCutscene.callback_rewardedDRS hands it on.
            drs.rewardedReviewButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                // Which scene takes the review is decided at click time: the batsman's DRS scene
                // when isCutsceneVisible is true, otherwise the bowling one.
                if (DRSBatsmanCutscene.instance.isCutsceneVisible) DRSBatsmanCutscene.instance.rewardedDRS(); else DRSBowlingCutscene.instance.rewardedDRS();
            });
            var lbw = Root("LbwDrsParameter", typeof(LbwDrsParameter)).GetComponent<LbwDrsParameter>();
            // The LBW panel also starts inactive.
            lbw.panel = Hidden(lbw, "panel");
            var manual = Root("ManualFielding", typeof(ManualFielding)).GetComponent<ManualFielding>();
            manual.warningMessage = Child(manual, "warningMessage", typeof(CanvasGroup)).GetComponent<CanvasGroup>();
            // The warning stays active but invisible, at alpha 0, until something fades it in.
            manual.warningMessage.alpha = 0f;
            Root("UmpireDecisionPops", typeof(UmpireDecisionPops));

            // Hawk-Eye and the replays.
            var hawk = Root("HawkEyeCutScene", typeof(HawkEyeCutScene)).GetComponent<HawkEyeCutScene>();
            // The Hawk-Eye camera starts inactive and is kept as a GameObject.
            hawk.cameraGO = Hidden(hawk, "cameraGO", typeof(Camera));
            hawk.lineRenderer = Child(hawk, "lineRenderer", typeof(LineRenderer)).GetComponent<LineRenderer>();
            // The line renderer's child gets a MeshRenderer but no reference is kept to it; the
            // replay's line renderer below gets the same.
            Child(hawk.lineRenderer, "mesh", typeof(MeshRenderer));
            // Ten separate Standard-shader materials, named m0 to m9, each a new instance rather
            // than a shared one.
            hawk.m = Enumerable.Range(0, 10).Select(i => new Material(Shader.Find("Standard")) { name = "m" + i }).ToArray();
            // The over's summary: one row a ball, the first the template the others are copied from.
            var hawkPanel = Child(hawk, "hawkeyePanel", typeof(HawkeyePanel)).GetComponent<HawkeyePanel>();
            // The cut scene and the panel's own component both hold the same HawkeyePanel.
            hawk.hawkeyePanel = hawkPanel;
            // canvasGO starts inactive, and the layout and rows beneath it with it.
            hawkPanel.canvasGO = Hidden(hawkPanel, "canvasGO");
            hawkPanel.layout = Child(hawkPanel.canvasGO, "layout", typeof(HorizontalLayoutGroup)).GetComponent<HorizontalLayoutGroup>();
            var row = Child(hawkPanel.layout, "row0", typeof(HawkeyeLayoutElement)).GetComponent<HawkeyeLayoutElement>();
            row.speedText = Child(row, "speedText", typeof(Text)).GetComponent<Text>();
            row.ballImage = Child(row, "ballImage", typeof(Image)).GetComponent<Image>();
            // The list starts with row0 alone; the other rows are added to it when they are
            // copied.
            hawkPanel.hawkeyeElement = new List<HawkeyeLayoutElement> { row };
            var record = Root("RecordManager", typeof(RecordManager)).GetComponent<RecordManager>();
            // The recorder's Animator is shared: the replay camera is given the same one further
            // down.
            record.gameStateRecorder = Child(record, "gameStateRecorder", typeof(Animator)).GetComponent<Animator>();
            // The following camera sits inactive under a "Replay" root, with its Camera and
            // ReplayCameraFolow on one object.
            var replay = Hidden(Root("Replay").transform, "ReplayCameraFolow", typeof(Camera), typeof(ReplayCameraFolow)).GetComponent<ReplayCameraFolow>();
            // replay.cam is set here while the object is still inactive, so it is ready before the
            // replay is first turned on.
            replay.cam = replay.GetComponent<Camera>();
            // The replay plays through the following camera.
            record.recordCam = replay.gameObject;
            replay.ballStrikeWavelength = Child(replay, "ballStrikeWavelength", typeof(Image));
            replay.lineRenderer = Child(replay, "lineRenderer", typeof(LineRenderer)).GetComponent<LineRenderer>();
            Child(replay.lineRenderer, "mesh", typeof(MeshRenderer));
            // The replay reads the same Animator instance that the record manager writes to.
            replay.gameStateRecorder = record.gameStateRecorder;
            // The true argument also reaches inactive players, so all twenty-two get a
            // RecordElement.
            foreach (var p in holder.GetComponentsInChildren<Player>(true)) p.gameObject.AddComponent<RecordElement>();
            // GameObject.Find sees only active objects, so the ball built in BowlingAndBatting
            // must still be active here.
            GameObject.Find("Ball").AddComponent<RecordElement>();
        }

        /// <summary>
        /// Each entry reads "name x z" with single spaces; x runs across the ground and z along it,
        /// and the height is always 0. For example, "gully -11 14" becomes (-11, 0, 14). Names must
        /// be one word, because they are split on spaces.
        /// </summary>
        static readonly string[] placeTable = { "slip1 -2.5 17", "slip2 -4.5 16.5", "slip3 -6.5 16", "gully -11 14", "point -20 9",
            "cover -18 -2", "extraCover -14 -10", "midOff -8 -17", "midOn 8 -17", "midWicket 18 -2", "squareLeg 20 9",
            "shortLeg 4 11", "sillyPoint -4 11", "legSlip 3 17", "fineLegUp 10 22", "thirdManUp -12 22", "deepPoint -55 10",
            "deepCover -50 -20", "longOff -25 -58", "longOn 25 -58", "deepMidWicket 50 -20", "deepSquareLeg 55 10",
            "fineLeg 25 55", "thirdMan -28 55" };
        // 0-16 the limited-overs presets, 17-30 the Test presets, 31 the user's own field.
        static readonly string[] arrangementTable = {
            "Attacking: slip1 slip2 gully point cover midOff midOn midWicket fineLeg",
            "Balanced: slip1 point cover midOff midOn midWicket squareLeg thirdMan fineLeg",
            "Defensive: point cover midOff midOn midWicket deepCover deepMidWicket thirdMan fineLeg",
            "Off Side Heavy: slip1 gully point cover extraCover midOff midOn deepCover fineLeg",
            "Leg Side Heavy: slip1 point midOff midOn midWicket squareLeg shortLeg deepSquareLeg fineLeg",
            "Death Overs: point cover midOff midOn longOff longOn deepMidWicket deepPoint fineLeg",
            "Powerplay: slip1 gully point cover midOff midOn midWicket squareLeg fineLeg",
            "Spin Attack: slip1 sillyPoint shortLeg point cover midOff midOn midWicket deepSquareLeg",
            "Spin Defence: point cover midOff midOn midWicket longOff longOn deepMidWicket deepCover",
            "Equi Spaced: point cover midOff midOn midWicket squareLeg thirdMan fineLeg deepCover",
            "Short Ball: slip1 gully point midOff midOn squareLeg deepSquareLeg fineLeg thirdMan",
            "Full Ball: slip1 cover extraCover midOff midOn midWicket longOff longOn fineLeg",
            "Ring Field: point cover extraCover midOff midOn midWicket squareLeg thirdManUp fineLegUp",
            "Boundary Riders: point midOff midOn midWicket deepCover longOff longOn deepMidWicket deepSquareLeg",
            "Off Stump Line: slip1 slip2 gully point cover extraCover midOff midOn deepCover",
            "Leg Stump Line: slip1 midOff midOn midWicket squareLeg shortLeg legSlip deepSquareLeg fineLeg",
            "Save Single: point cover extraCover midOff midOn midWicket squareLeg thirdManUp fineLegUp",
            "Test Slip Cordon: slip1 slip2 slip3 gully point cover midOff midOn fineLeg",
            "Test Attacking: slip1 slip2 slip3 gully point cover midOn squareLeg fineLeg",
            "Test Balanced: slip1 slip2 gully point cover midOff midOn midWicket fineLeg",
            "Test Defensive: slip1 point cover midOff midOn midWicket deepSquareLeg thirdMan fineLeg",
            "Test Bouncer: slip1 slip2 gully shortLeg legSlip squareLeg deepSquareLeg fineLeg thirdMan",
            "Test Spin Attack: slip1 sillyPoint shortLeg legSlip point cover midOff midOn midWicket",
            "Test Spin Balanced: slip1 shortLeg point cover midOff midOn midWicket deepSquareLeg longOn",
            "Test Spin Defensive: point cover midOff midOn midWicket deepCover longOff longOn deepMidWicket",
            "Test New Ball: slip1 slip2 slip3 gully point cover midOff shortLeg fineLeg",
            "Test Off Side Trap: slip1 slip2 gully point cover extraCover midOff deepCover thirdMan",
            "Test Leg Trap: slip1 shortLeg legSlip squareLeg midWicket midOn midOff deepSquareLeg fineLeg",
            "Test Tail Enders: slip1 slip2 slip3 gully sillyPoint shortLeg legSlip point midOn",
            "Test Save Runs: point cover midOff midOn midWicket squareLeg thirdMan fineLeg deepCover",
            "Test Ring: point cover extraCover midOff midOn midWicket squareLeg thirdManUp fineLegUp",
            "Custom: point cover midOff midOn midWicket squareLeg thirdMan fineLeg deepCover" };

        // The field plans of the menu and the match, from the tables above, as children of root.
        static void FieldArrangements(GameObject root)
        {
            // Maps each place name to its ground position, and is used only while the arrangements
            // are being built.
            var places = new Dictionary<string, Vector3>();
            // InvariantCulture makes "-2.5" parse with a dot on any device locale. A repeated name
            // would overwrite the earlier entry in the dictionary.
            foreach (var p in placeTable) { var f = p.Split(' '); places[f[0]] = new Vector3(float.Parse(f[1], CultureInfo.InvariantCulture), 0, float.Parse(f[2], CultureInfo.InvariantCulture)); }
            // Arrangements become children of root in table order, one per line of
            // arrangementTable.
            foreach (var line in arrangementTable)
            {
                // Only the first colon matters. For "Off Side Heavy: slip1 gully ..." parts[0] is
                // "Off Side Heavy", spaces kept, and parts[1] is the list that follows.
                var parts = line.Split(':');
                // Each arrangement's child GameObject is named with the full preset name, spaces
                // included.
                var a = Child(root, parts[0]);
                // parts[1] begins with a space, and RemoveEmptyEntries drops the empty token that
                // this would otherwise produce.
                foreach (var name in parts[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var p = Child(a, name);
                    // The position is local to its arrangement, and the dictionary lookup throws
                    // for any name that placeTable lacks. For Balanced, slip1 sits at (-2.5, 0,
                    // 17).
                    p.transform.localPosition = places[name];
                    p.AddComponent<FieldPosition>().positionName = name;
                }
                // FieldArrangement is added only after all its positions exist, and it takes the
                // preset's name without the colon.
                a.AddComponent<FieldArrangement>().arrangementName = parts[0];
            }
        }

        // A player with his own model, animator, bat face, kit and labels.
        static Player NewPlayer(GameObject holder, string name)
        {
            // The renderer and root-motion components sit on the player's own root, while the
            // Animator sits on the Model child.
            var go = Child(holder, name, typeof(PlayerRenderer), typeof(ApplyRootMotion));
            var r = go.GetComponent<PlayerRenderer>();
            var model = Child(go, "Model", typeof(Animator), typeof(AnimationEventReciever));
            // The bat, helmet halves and gloves are separate MeshRenderer children. The renderer
            // keeps them so it can show or hide each one.
            r.bat = Child(go, "Bat", typeof(MeshRenderer)).GetComponent<MeshRenderer>();
            r.helmetTop = Child(go, "HelmetTop", typeof(MeshRenderer)).GetComponent<MeshRenderer>();
            r.helmetBottom = Child(go, "HelmetBottom", typeof(MeshRenderer)).GetComponent<MeshRenderer>();
            r.keeperGloves = Child(go, "Gloves", typeof(MeshRenderer)).GetComponent<MeshRenderer>();
            // Name, number and country are TextMeshPro labels in world space, held by the
            // renderer.
            r.playerNameTextMesh = Child(go, "Name", typeof(TMPro.TextMeshPro)).GetComponent<TMPro.TextMeshPro>();
            r.playerNumberTextMesh = Child(go, "Number", typeof(TMPro.TextMeshPro)).GetComponent<TMPro.TextMeshPro>();
            r.playerCountryTextMesh = Child(go, "Country", typeof(TMPro.TextMeshPro)).GetComponent<TMPro.TextMeshPro>();
            // The shadow child is created for its ShadowMaker alone; nothing keeps a reference to
            // it.
            Child(go, "Shadow", typeof(ShadowMaker));
            // Player is added after the model and renderer children exist; its references are
            // wired just below.
            Player p = go.AddComponent<Player>();
            p.animator = model.GetComponent<Animator>();
            p.playerRenderer = r;
            // Hands the model's animation events back to this player.
            model.GetComponent<AnimationEventReciever>().player = p;
            // The bat face is a child with a BatFace, and the trigger box below goes on the same
            // object.
            p.bf = Child(go, "BatFace", typeof(BatFace)).GetComponent<BatFace>();
            // The bat's reach in front of him (a trigger) and his pads and body, in his own frame (he faces +z).
            var bat = p.bf.gameObject.AddComponent<BoxCollider>();
            (bat.isTrigger, bat.center, bat.size) = (true, new Vector3(0f, 0.7f, 0.5f), new Vector3(1.6f, 1.4f, 0.8f));
            p.playerCollider = Child(go, "Collider", typeof(BoxCollider)).GetComponent<BoxCollider>();
            (p.playerCollider.center, p.playerCollider.size) = (new Vector3(0f, 0.5f, 0f), new Vector3(0.4f, 1f, 0.3f));
            // The caller in Field ignores this return value; the holder reaches its players
            // through its children instead.
            return p;
        }

        // ---- bowling and batting ----
        static void BowlingAndBatting()
        {
            // The ground runs along z: bowling end negative, batting end positive; x across (a right-hander's off side is -x).
            var s = Root("StdPositions", typeof(StdPositions)).GetComponent<StdPositions>();
            // Point places every one of these in world space. The wickets at z = ±10.06 sit 20.12
            // m apart, the length of a pitch.
            s.battingWicket = Point(s, "battingWicket", 0f, 0f, 10.06f);
            s.bowlingWicket = Point(s, "bowlingWicket", 0f, 0f, -10.06f);
            // The creases are 1.22 m in front of the stumps: 10.06 - 8.84 = 1.22.
            s.battingCrease = Point(s, "battingCrease", 0f, 0f, 8.84f);
            s.bowlingCrease = Point(s, "bowlingCrease", 0f, 0f, -8.84f);
            s.altBattingCrease = Point(s, "altBattingCrease", 0.6f, 0f, 9.2f);
            s.altRunningCrease = Point(s, "altRunningCrease", -0.6f, 0f, -9.2f);
            s.CenterField = Point(s, "CenterField", 0f, 0f, 0f);
            // Limited-overs wide guides sit 0.89 m either side of the middle stump line, at the
            // batting crease.
            s.widePositionLeft = Point(s, "widePositionLeft", -0.89f, 0f, 8.84f);
            s.widePositionRight = Point(s, "widePositionRight", 0.89f, 0f, 8.84f);
            // The Test wide guides sit wider, at ±1.2 m.
            s.testWidePositionLeft = Point(s, "testWidePositionLeft", -1.2f, 0f, 8.84f);
            s.testWidePositionRight = Point(s, "testWidePositionRight", 1.2f, 0f, 8.84f);
            // Pace release points are 0.9 m off centre and 2.2 m high, 0.24 m behind the bowling
            // crease (-8.3 against -8.84 would be in front: -8.3 is 0.54 m nearer the batsman).
            // Left-arm and right-arm points share the same coordinates.
            s.ReleasePos_FastLeft_RightSide = Point(s, "ReleasePos_FastLeft_RightSide", 0.9f, 2.2f, -8.3f);
            s.ReleasePos_FastLeft_LeftSide = Point(s, "ReleasePos_FastLeft_LeftSide", -0.9f, 2.2f, -8.3f);
            s.ReleasePos_FastRight_RightSide = Point(s, "ReleasePos_FastRight_RightSide", 0.9f, 2.2f, -8.3f);
            s.ReleasePos_FastRight_LeftSide = Point(s, "ReleasePos_FastRight_LeftSide", -0.9f, 2.2f, -8.3f);
            // Medium pace releases 0.8 m off centre and 2.3 m high; spin, below, releases 0.7 m
            // off centre and 2.0 m high at z = -8.5.
            s.ReleasePos_SFastLeft_RightSide = Point(s, "ReleasePos_SFastLeft_RightSide", 0.8f, 2.3f, -8.3f);
            s.ReleasePos_SFastLeft_LeftSide = Point(s, "ReleasePos_SFastLeft_LeftSide", -0.8f, 2.3f, -8.3f);
            s.ReleasePos_SFastRight_RightSide = Point(s, "ReleasePos_SFastRight_RightSide", 0.8f, 2.3f, -8.3f);
            s.ReleasePos_SFastRight_LeftSide = Point(s, "ReleasePos_SFastRight_LeftSide", -0.8f, 2.3f, -8.3f);
            s.ReleasePos_SpinLeftLeg_RightSide = Point(s, "ReleasePos_SpinLeftLeg_RightSide", 0.7f, 2.0f, -8.5f);
            s.ReleasePos_SpinLeftLeg_LeftSide = Point(s, "ReleasePos_SpinLeftLeg_LeftSide", -0.7f, 2.0f, -8.5f);
            s.ReleasePos_SpinLeftOff_RightSide = Point(s, "ReleasePos_SpinLeftOff_RightSide", 0.7f, 2.0f, -8.5f);
            s.ReleasePos_SpinLeftOff_LeftSide = Point(s, "ReleasePos_SpinLeftOff_LeftSide", -0.7f, 2.0f, -8.5f);
            s.ReleasePos_SpinRightLeg_RightSide = Point(s, "ReleasePos_SpinRightLeg_RightSide", 0.7f, 2.0f, -8.5f);
            s.ReleasePos_SpinRightLeg_LeftSide = Point(s, "ReleasePos_SpinRightLeg_LeftSide", -0.7f, 2.0f, -8.5f);
            s.ReleasePos_SpinRightOff_RightSide = Point(s, "ReleasePos_SpinRightOff_RightSide", 0.7f, 2.0f, -8.5f);
            s.ReleasePos_SpinRightOff_LeftSide = Point(s, "ReleasePos_SpinRightOff_LeftSide", -0.7f, 2.0f, -8.5f);
            // The striker stands 0.3 m to the leg side, 0.46 m behind the crease (9.3 - 8.84), at
            // the same point as BattingManager's battingPosition.
            s.batsmanPos = Point(s, "batsmanPos", 0.3f, 0f, 9.3f);
            s.RunnerPos = Point(s, "RunnerPos", -1.0f, 0f, -9.3f);
            s.batsmanIntPosLeft = Point(s, "batsmanIntPosLeft", -0.6f, 0f, 9.3f);
            s.batsmanIntPosRight = Point(s, "batsmanIntPosRight", 0.6f, 0f, 9.3f);
            s.runnerIntPosLeft = Point(s, "runnerIntPosLeft", -1.0f, 0f, -9.3f);
            s.runnerIntPosRight = Point(s, "runnerIntPosRight", 1.0f, 0f, -9.3f);
            s.batsmanTempPosLeft = Point(s, "batsmanTempPosLeft", -0.6f, 0f, 8.3f);
            s.batsmanTempPosRight = Point(s, "batsmanTempPosRight", 0.6f, 0f, 8.3f);
            s.runnerTempPosLeft = Point(s, "runnerTempPosLeft", -1.0f, 0f, -8.3f);
            s.runnerTempPosRight = Point(s, "runnerTempPosRight", 1.0f, 0f, -8.3f);
            s.wicketkeeperPos = Point(s, "wicketkeeperPos", 0f, 0f, 15f);
            // wicketKeeperRot shares the keeper's position and carries only the turn: 180° about
            // y, so it faces -z, toward the bowler.
            s.wicketKeeperRot = Point(s, "wicketKeeperRot", 0f, 0f, 15f);
            s.wicketKeeperRot.rotation = Quaternion.Euler(0f, 180f, 0f);
            // The demo positions sit 0.54 m beyond each set of stumps (10.6 against 10.06).
            s.demoPositionForKeeper = Point(s, "demoPositionForKeeper", 0f, 0f, 10.6f);
            s.demoPositionForBowler = Point(s, "demoPositionForBowler", 0f, 0f, -10.6f);
            // The bowler steps 2.5 m to either side at z = -7 to clear the runner's line.
            s.BowlerGoesOutOfRunnersWayLeft = Point(s, "BowlerGoesOutOfRunnersWayLeft", -2.5f, 0f, -7f);
            s.BowlerGoesOutOfRunnersWayRight = Point(s, "BowlerGoesOutOfRunnersWayRight", 2.5f, 0f, -7f);
            // bowlerPos is 1.1 m off centre at z = -17.7, about 8.9 m back from the bowling
            // crease.
            s.bowlerPos = Point(s, "bowlerPos", 1.1f, 0f, -17.7f);
            // captainPos is 2 m toward the bowling end from the centre.
            s.captainPos = Point(s, "captainPos", 0f, 0f, -2f);

            Root("Stadium", typeof(Stadium));
            // The bounce marker wakes before BowlingAI, which reads it in Awake.
            Root("BounceAt", typeof(BounceAt));
            Root("BowlingAI", typeof(BowlingAI));
            Root("BowlerManager", typeof(BowlerManager));
            // BallDeliverer's root is built before the ball exists under BallHolder.
            Root("BallDeliverer", typeof(BallDeliverer));
            // The ball sits under a holder root so that its engine parts are nobody else's.
            Child(Root("BallHolder"), "Ball", typeof(Rigidbody), typeof(SphereCollider), typeof(MeshRenderer), typeof(BallInformationHolder))
                .GetComponent<SphereCollider>().radius = 0.036f;

            var bowling = Root("BowlingControls", typeof(BowlingUser)).GetComponent<BowlingUser>();
            // The controls child carries the Animator, CanvasGroup and HideByAlpha, and the three
            // fields below each take one of them.
            var controls = Child(bowling, "bowlingControls", typeof(Animator), typeof(CanvasGroup), typeof(HideByAlpha));
            bowling.bowlingControlsGO = controls;
            bowling.bowlingControlsAnimator = controls.GetComponent<Animator>();
            bowling.bowlingControlsHideByAlpha = controls.GetComponent<HideByAlpha>();
            // HideByAlpha gets the CanvasGroup from the same object, so its fading acts on this
            // controls group.
            bowling.bowlingControlsHideByAlpha.cg = controls.GetComponent<CanvasGroup>();
            // The two side selectors sit on the bowling root itself, not under the faded controls
            // group.
            bowling.leftSideSelector = Child(bowling, "leftSideSelector", typeof(Image), typeof(Animator), typeof(Button));
            bowling.rightSideSelector = Child(bowling, "rightSideSelector", typeof(Image), typeof(Animator), typeof(Button));
            bowling.speedSlider = Child(controls, "speedSlider", typeof(Slider)).GetComponent<Slider>();
            bowling.spinSwingSlider = Child(controls, "spinSwingSlider", typeof(Slider)).GetComponent<Slider>();
            bowling.speedText = Child(controls, "speedText", typeof(Text)).GetComponent<Text>();
            // Slider.onValueChanged passes the new float, so onSpeedChanged and onSpinSwingChanged
            // must each take one float.
            bowling.speedSlider.onValueChanged.AddListener(bowling.onSpeedChanged);
            bowling.spinSwingSlider.onValueChanged.AddListener(bowling.onSpinSwingChanged);
            bowling.leftSideSelector.GetComponent<Button>().onClick.AddListener(bowling.leftSideBtn);
            bowling.rightSideSelector.GetComponent<Button>().onClick.AddListener(bowling.rightSideBtn);
            // The special-ball panel is a root of its own with nothing wired to it here.
            Root("SpecialBallPanel", typeof(SpecialBallPanel));

            // Batting: the striker's guard (right-hander's terms) and its mirror on the ground.
            var batting = Root("BattingManager", typeof(BattingManager)).GetComponent<BattingManager>();
            // The guard is the same world point as StdPositions' batsmanPos: 0.3 m to the leg
            // side, z = 9.3.
            batting.battingPosition = Point(batting, "battingPosition", 0.3f, 0f, 9.3f);
            // actual is a child of the guard point, so it moves whenever battingPosition moves.
            batting.actual = Child(batting.battingPosition, "actual", typeof(ActualBattingAdjustmant)).transform;
            Root("Swipe", typeof(Swipe));
            Root("ConfidenceController", typeof(ConfidenceController));
            var input = Root("BatsmanInputProcessor", typeof(BatsmanInputProcessor)).GetComponent<BatsmanInputProcessor>();
            // The dive button is a child GameObject carrying Image, Animator and Button.
            input.diveBtn = Child(input, "diveBtn", typeof(Image), typeof(Animator), typeof(Button));
            // A side-step carries the batsman 0.4 m across in a second.
            input.batsmanStrafeMovement = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 0.4f));
            // Both panels are roots of their own with nothing wired to them here.
            Root("BatsmanMoveControlPannel", typeof(BatsmanMoveControlPannel));
            Root("BattingPanel", typeof(BattingPanel));

            // The meter is kept so that its buttons, slider and colours can be set.
            var meter = Root("PowerMeter", typeof(PowerMeter)).GetComponent<PowerMeter>();
            meter.loftBtn = Child(meter, "loftBtn", typeof(Image), typeof(Button));
            meter.defensebtn = Child(meter, "defensebtn", typeof(Image), typeof(Button));
            meter.slider = Child(meter, "slider", typeof(Slider)).GetComponent<Slider>();
            // The slider's float value goes to onSliderValueChanged; the two buttons below go to
            // their own handlers.
            meter.slider.onValueChanged.AddListener(meter.onSliderValueChanged);
            meter.loftBtn.GetComponent<Button>().onClick.AddListener(meter.OnClickLoftButton);
            meter.defensebtn.GetComponent<Button>().onClick.AddListener(meter.OnClickDefenseButton);
            // Nine steps from green to red, at i / 8: i = 0 gives pure green, i = 4 gives (0.5,
            // 0.5, 0) and i = 8 gives pure red.
            meter.sliderColors = Enumerable.Range(0, 9).Select(i => Color.Lerp(Color.green, Color.red, i / 8f)).ToArray();

            // The shots: name, swipe for a right-hander on screen (x right = leg side, y up = behind the wicket,
            // down = back past the bowler), and where the bat meets the ball (right-hander, world).
            var selector = Root("ShotSelector", typeof(ShotSelector)).GetComponent<ShotSelector>();
            // Each row gives the component type, the name used both for the child object and for
            // shotName, the swipe (dx, dy), and the world point (x, y, z) of the shot's cube. The
            // name can differ from the type: PullBackShot's row is named "PullBack".
            var table = new (Type type, string name, float dx, float dy, float x, float y, float z)[]
            {
                (typeof(StraightDriveOnShot), "StraightDriveOnShot", 0f, -1f, 0f, 0.4f, 8.1f),
                (typeof(DriveShot), "DriveShot", 0f, -1f, 0f, 0.4f, 8.1f),
                (typeof(CoverDriveOffShot), "CoverDriveOffShot", -0.6f, -0.8f, -0.1f, 0.4f, 8.1f),
                (typeof(CoverDrive), "CoverDrive", -0.7f, -0.7f, -0.15f, 0.4f, 8.1f),
                (typeof(CoverDriveClassic), "CoverDriveClassic", -0.75f, -0.65f, -0.2f, 0.4f, 8.1f),
                (typeof(CoverDriveOuter), "CoverDriveOuter", -0.85f, -0.5f, -0.3f, 0.4f, 8.2f),
                (typeof(OnDriveOnShot), "OnDriveOnShot", 0.5f, -0.85f, 0.1f, 0.4f, 8.2f),
                (typeof(FlickShot), "FlickShot", 0.9f, -0.3f, 0.2f, 0.5f, 8.6f),
                (typeof(SquareDriveShot), "SquareDriveShot", -0.95f, -0.3f, -0.4f, 0.5f, 8.6f),
                (typeof(SquareCutShot), "SquareCutShot", -1f, 0f, -0.5f, 0.6f, 8.9f),
                (typeof(CutShot), "CutShot", -0.95f, 0.2f, -0.5f, 0.7f, 9.0f),
                (typeof(LateCutShot), "LateCutShot", -0.6f, 0.8f, -0.4f, 0.6f, 9.3f),
                (typeof(UpperCutShot), "UpperCutShot", -0.5f, 0.5f, -0.4f, 1.2f, 8.9f),
                (typeof(PullShot), "PullShot", 1f, 0f, 0.2f, 1.1f, 9.0f),
                (typeof(PullFlatShot), "PullFlatShot", 0.95f, -0.2f, 0.2f, 1.0f, 9.0f),
                (typeof(PullBackShot), "PullBack", 0.9f, 0.3f, 0.2f, 1.1f, 9.1f),
                (typeof(HookShot), "HookShot", 0.8f, 0.6f, 0.2f, 1.4f, 9.1f),
                (typeof(HookShot2), "HookShot2", 0.7f, 0.7f, 0.2f, 1.4f, 9.1f),
                (typeof(LegGlanceShot), "LegGlanceShot", 0.5f, 0.85f, 0.3f, 0.5f, 9.0f),
                (typeof(SweepShot), "SweepShot", 0.95f, 0.1f, -0.1f, 0.3f, 7.9f),
                (typeof(SlogSweepShot), "SlogSweepShot", 0.85f, -0.4f, -0.1f, 0.3f, 7.9f),
                (typeof(ReverseSweep), "ReverseSweep", -0.9f, 0.3f, -0.3f, 0.3f, 7.9f),
                (typeof(ReverseShot), "ReverseShot", -0.75f, 0.5f, -0.3f, 0.4f, 8.1f),
                (typeof(ReverseShotSlower), "ReverseShotSlower", -0.8f, 0.45f, -0.3f, 0.4f, 8.1f),
                (typeof(RampShot), "RampShot", 0.2f, 1f, 0.1f, 0.8f, 8.9f),
                (typeof(ScoopShot), "ScoopShot", 0.5f, 0.5f, 0.1f, 0.8f, 8.9f),
                (typeof(HelicopterShot), "HelicopterShot", 0.1f, -1f, 0.1f, 0.3f, 8.7f),
                (typeof(BackfootCoverDrive), "BackfootCoverDrive", -0.65f, -0.75f, -0.1f, 0.8f, 9.1f),
                (typeof(BackfootOffDriveShot), "BackfootOffDrive", -0.35f, -0.95f, -0.05f, 0.8f, 9.1f),
                (typeof(BackfootOnDriveShot), "BackfootOnDriveShot", 0.35f, -0.95f, 0.1f, 0.8f, 9.1f),
                (typeof(BackfootStraightDriveShot), "BackfootStraightDrive", 0f, -1f, 0.05f, 0.8f, 9.1f),
                (typeof(BackfootDefensiveShot), "BackfootDefensiveShot", 0f, -1f, 0.05f, 0.8f, 9.1f),
                (typeof(BackfootPullPunchShot), "BackfootPullPunchShot", 0.9f, -0.4f, 0.2f, 0.9f, 9.1f),
                (typeof(StraightDefensiveShot), "StraightDefensiveShot", 0f, -1f, 0f, 0.5f, 8.3f),
                (typeof(BallLeave), "Unorthodox", 0f, 1f, 0f, 0.9f, 9.4f),
            };
            // The shots are collected in table order, so allShots keeps the table's thirty-five
            // rows in that order.
            var shots = new List<ShotBase>();
            foreach (var row in table)
            {
                // GetComponent(row.type) fetches the very component that Child just added, cast to
                // ShotBase, so every type in the table must derive from ShotBase.
                var shot = (ShotBase)Child(selector, row.name, row.type).GetComponent(row.type);
                shot.shotName = row.name;
                shot.shotSwipeDirection = new Vector3(row.dx, row.dy, 0f);
                // cube is a child placed in world space at the row's point. For CutShot that is
                // (-0.5, 0.7, 9.0).
                shot.cube = Point(shot, "cube", row.x, row.y, row.z);
                // Every shot gets the same ±0.9 swipe tolerance and an elevation range of 0 to 1.
                shot.allowedDeltaXDeviation = 0.9f;
                shot.allowedDeltaYDeviation = 0.9f;
                shot.minElevation = 0f;
                shot.maxElevation = 1f;
                // Contains is case-sensitive. Only names containing "Defensive" get 12;
                // "StraightDefensiveShot" gets 12 and "DriveShot" gets 35.
                shot.maxForce = row.name.Contains("Defensive") ? 12f : 35f;
                shots.Add(shot);
            }
            // First takes the first shot in table order that is a CoverDrive, and throws if there
            // is none; the same holds for each OfType lookup below.
            var cover = shots.OfType<CoverDrive>().First();
            // The cover drive gets two bat points of its own, beside its cube.
            cover.BatPositions = new[] { Point(cover, "bat0", -0.1f, 0.3f, 8.0f), Point(cover, "bat1", -0.2f, 0.6f, 8.2f) };
            // Two times, one for each of the two bat positions set just above.
            cover.AnimationTimes = new[] { 0.45f, 0.5f };
            // A new AnimationClip named "CoverDriveNew", created in code with no curves.
            cover.anim = new AnimationClip { name = "CoverDriveNew" };
            // ToArray copies the list at this point, so allShots holds every shot built above.
            selector.allShots = shots.ToArray();
            selector.helicopterShot = shots.OfType<HelicopterShot>().First();
            selector.reverseShot = shots.OfType<ReverseShot>().First();
            selector.scoopShot = shots.OfType<ScoopShot>().First();
            var upper = shots.OfType<UpperCutShot>().First();
            selector.upperCutShot = upper;
            // The upper cut's blend runs from a high bat point to a low one, and it meets the ball at its own point.
            upper.highUpperCutAnimPerfectBatPosition = Point(upper, "high", -0.4f, 1.6f, 8.9f);
            upper.lowUpperCutAnimPerfectBatPosition = Point(upper, "low", -0.4f, 0.8f, 8.9f);
            // This assigns the same Transform, not a copy, so moving cube also moves
            // hitBallAtPosition.
            upper.hitBallAtPosition = upper.cube;
        }

        // ---- small helpers ----
        static GameObject Child(Component owner, string name, params Type[] components) { return Child(owner.gameObject, name, components); }

        /// <summary>
        /// Builds the child with its components and then deactivates it. Anything later added under
        /// it is inactive in the hierarchy until it is shown.
        /// </summary>
        static GameObject Hidden(Component owner, string name, params Type[] components)
        {
            var go = Child(owner, name, components);
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Sets the world position, not the local one, so the coordinates hold wherever the owner
        /// sits. Rotation is left as it is, which is why wicketKeeperRot sets its own.
        /// </summary>
        static Transform Point(Component owner, string name, float x, float y, float z)
        {
            var t = Child(owner, name).transform;
            t.position = new Vector3(x, y, z);
            return t;
        }

        /// <summary>
        /// 44100 samples at 44100 Hz on one channel make a one-second, non-streamed mono clip.
        /// </summary>
        static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

        /// <summary>
        /// The source is a child named after the field it fills. Its looping clip carries the same
        /// name.
        /// </summary>
        static AudioSource Loop(Component owner, string name)
        {
            var source = Child(owner, name, typeof(AudioSource)).GetComponent<AudioSource>();
            (source.clip, source.loop) = (Clip(name), true);
            return source;
        }

        // The live singleton of type T, or a new root holding it (and the extra components).
        static T Single<T>(string name, params Type[] extra) where T : Component
        {
            // FindObjectOfType without arguments skips inactive objects, so an inactive survivor
            // is not found and a new root is made. The extra components go only on a new root.
            return UnityEngine.Object.FindObjectOfType<T>() ?? Root(name, new[] { typeof(T) }.Concat(extra).ToArray()).GetComponent<T>();
        }

        // A cut scene's root with its camera child (inactive) set as its `cam`.
        static GameObject CutSceneRoot(Type type, params Type[] extra)
        {
            // The root is named after the type, for example "TossCutScene", with the cut-scene
            // component first and then the extras.
            var go = Root(type.Name, new[] { type }.Concat(extra).ToArray());
            // GetField finds only a public instance field named "cam". With ?. a type without one
            // skips the whole SetValue, including its Hidden argument, so no camera child is made.
            type.GetField("cam")?.SetValue(go.GetComponent(type), Hidden(go.transform, "cam", typeof(Camera)));
            return go;
        }

        // A score card: eleven rows, the first one built and the rest copied from it when the card wakes.
        static TCard ScoreCard<TCard, TItem>(Component owner, string name) where TCard : Component where TItem : Component
        {
            // The card is a child named after the field that holds it, such as "battingScoreCard".
            var card = Child(owner, name, typeof(TCard)).GetComponent<TCard>();
            // Eleven slots, one for each player of a side; only slot 0 is filled here.
            var rows = new TItem[11];
            rows[0] = Child(card, "row0", typeof(TItem)).GetComponent<TItem>();
            // Assigned by reflection to the public field playerSCItem, which must be able to hold
            // a TItem[].
            typeof(TCard).GetField("playerSCItem").SetValue(card, rows);
            return card;
        }

        // The commentary template the match instantiates: every clip list two clips long and one two-clip stadium welcome.
        static GameObject SoundPack(Component owner, string name)
        {
            // The pack sits under an inactive "<name>Pack" parent, so it is inactive in the
            // hierarchy while it serves as a template.
            var pack = Child(Hidden(owner, name + "Pack"), name, typeof(CommentrySoundPack)).GetComponent<CommentrySoundPack>();
            // Walks every public instance field of CommentrySoundPack, filling each one according
            // to its type.
            foreach (var f in typeof(CommentrySoundPack).GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (f.FieldType == typeof(AudioClip[])) f.SetValue(pack, new[] { Clip(f.Name + "1"), Clip(f.Name + "2") });
                else if (f.FieldType == typeof(AudioClip)) f.SetValue(pack, Clip(f.Name));
            // StadiumRoamWelcome is set after the loop, to one entry holding two welcome clips.
            pack.StadiumRoamWelcome = new[] { new MultiAudioClips { audioClip = new[] { Clip("Welcome1"), Clip("Welcome2") } } };
            // Returns the pack's own object, not its inactive parent.
            return pack.gameObject;
        }
    }
}
