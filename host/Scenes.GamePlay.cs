// Scene "GamePlay", the game itself. The boards lie flat in the world's x-z plane, side by side: the two
// players' boards (hand, on-deck slot, deck, dugout, discards, replace/gamble and clone slots, minors,
// home-plate and base pawns, scoreboard, series scoreboard, the HUD of the opponent's board) and the
// free-agent board (free-agent deck and hand, buy deck, purchased and sent-to-minors decks). The camera
// looks straight down on one board at a time from height 200 (screen up = +z). Then the game controller
// with its helpers, the menus, prompts and dialogs, the settings with the rulebook, the online game's lobby,
// and the hidden panel of the project's AI checks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CameraTransitions;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneKit;
using Players = GameControlScript.Players;

public static partial class Scenes
{
	static readonly Vector3 CardSize = new Vector3(2, 0.1f, 3);
	static Func<int, Vector3> Row(float step) => i => new Vector3(step * i, 0, 0);
	static readonly Func<int, Vector3> Pile = i => new Vector3(0, 0.02f * i, 0);

	public static void GamePlay()
	{
		GameObject ui = Board();
		Button<ReturnToGameButton>("returnToGameButton", Get("settingsToolbarUI"), "Return to game", b => b.ButtonPressed);
		Network(ui);
		AITests(ui);
		LinkBoard();
	}

	/// <summary>The boards, the game controller with its helpers, and the UI over them (menus, prompts, card views, settings): the part that
	/// scene "Tutorial" shares. Returns the UI's root.</summary>
	static GameObject Board()
	{
		// The camera first: its Start must find the transition before GameControlScript.Start wipes to the free agents.
		GameObject cam = Make("mainCamera", null, typeof(Camera), typeof(CameraController), typeof(CameraTransition));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(-1, 200, -1);
		GameObject temp = Hidden("tempCamera", null, typeof(Camera));
		foreach (GameObject c in new[] { cam, temp })
		{
			c.transform.rotation = Quaternion.Euler(90, 0, 0);
			c.GetComponent<Camera>().orthographicSize = 10;
		}
		var camera = cam.GetComponent<CameraController>();
		camera.positionSpeed = 100;
		camera.targetAspect = 16f / 9f;
		Make("audioSource", null, typeof(AudioSource), typeof(Audio));
		CardList.Load(Make("cardDictionary", null, typeof(CardDictionaryController)));

		// The free-agent board; its deck wakes before the players' decks, as an All Stars deck is dealt from it.
		GameObject fa = Make("freeAgentBoard");
		fa.transform.position = new Vector3(100, 0, 0);
		Zone("freeAgentDeck", fa, new Vector3(15, 0, 1), typeof(FreeAgentDeckController), 60 + 30 + 15 + 15 + 15, Pile, null, typeof(FreeAgentDeckCardController));   // base set and expansions 1-4
		Zone("freeAgentHand", fa, new Vector3(-13.5f, 0, -6), typeof(FreeAgentHandController), 10, Row(3), "FreeAgentHandCardsLayer",   // 6 cards, 10 with expansions
			typeof(FreeAgentHandCardController), typeof(FreeAgentCardDrag), typeof(CardTap), typeof(ObjectAnimator));
		Zone("freeAgentBuyDeck", fa, new Vector3(-7.5f, 0, 1), typeof(FreeAgentBuyDeckController), 15, i => new Vector3(3 * (i % 6), 0, 0), "FreeAgentBuyDeckCardsLayer",
			typeof(FreeAgentBuyDeckCardController), typeof(FreeAgentCardDrag), typeof(CardTap), typeof(ObjectAnimator));
		foreach (var (name, x, segment) in new[] { ("set1RightIndicator", 11f, 1), ("set2RightIndicator", 11f, 2), ("set2LeftIndicator", -11f, 2), ("set3LeftIndicator", -11f, 3) })
		{
			GameObject arrow = Solid(name, fa, fa.transform.position + new Vector3(x, 0, 1), new Vector3(1.5f, 0.1f, 2), "Default",
				typeof(MeshRenderer), typeof(FreeAgentBuyDeckMoveIndicatorController), x > 0 ? typeof(FreeAgentBuyDeckMoveRightTap) : typeof(FreeAgentBuyDeckMoveLeftTap));
			arrow.GetComponent<FreeAgentBuyDeckMoveIndicatorController>().indicatorOnSegment = segment;
		}
		Target(Zone("purchasedPlayerDeck", fa, new Vector3(-12, 0, 7), typeof(PurchasedPlayersDeckController), PurchasedPlayersDeckController.maxDeckSize, Pile, "CardLayer",
			typeof(PurchasedPlayerDeckCardController), typeof(CardTap)));
		Target(Zone("sentToMinorsDeck", fa, new Vector3(12, 0, 7), typeof(SentToMinorsDeckController), SentToMinorsDeckController.maxDeckSize, Pile, "CardLayer",
			typeof(SentToMinorsDeckCardController), typeof(CardTap)));
		LinkIn(fa, ("buyDeck", Get("freeAgentBuyDeck")));
		foreach (string zone in new[] { "freeAgentDeck", "purchasedPlayerDeck", "sentToMinorsDeck" }) LinkIn(Get(zone), ("deck", Get(zone)));

		PlayerBoard(Players.Player1, new Vector3(0, 0, 0));
		PlayerBoard(Players.Player2, new Vector3(50, 0, 0));
		foreach (var (p, o) in new[] { ("player1", "player2"), ("player2", "player1") })
		{
			var hud = Get(p + "Hud").GetComponent<HUDOpponentBoard>();
			hud.opponentFirstBasePawn = Get(o + "TeamFirstBasePawn");
			hud.opponentSecondBasePawn = Get(o + "TeamSecondBasePawn");
			hud.opponentThirdBasePawn = Get(o + "TeamThirdBasePawn");
			hud.opponentDiscards = Get(o + "TeamDiscards");
			hud.homePlateIndicators.GetComponent<HUDHomePlateIndicators>().opponentHomePlatePawns = Get(o + "TeamHomePlatePawns").GetComponent<HomePlatePawnController>().pawns;
		}
		Make("settingsScreen").transform.position = new Vector3(150, 0, 0);

		// The game controller and the helpers that live on it (they ask it for one another with GetComponent);
		// GameControlScript comes last, so the AI's Start has found the layout before the game's Start may ask it to buy.
		GameObject gc = Make("gameController", null, typeof(LayoutManager), typeof(AI), typeof(SaveRestoreGame), typeof(PawnAnimationManager),
			typeof(EndOfGamePromptController), typeof(CardPlayInfoPrompt), typeof(QuitGameDialog), typeof(FreeAgentBuyPointPromptController), typeof(FreeAgentBuyRoundPromptController),
			typeof(FreeAgentSendToMinorsPromptController), typeof(PinchHitterPromptController), typeof(PinchHitter2PromptController), typeof(DiscardPinchHitterPromptController),
			typeof(VisitorsSavePromptController), typeof(TwoPlayerDeviceTransferPrompt), typeof(GameControlScript));
		var game = gc.GetComponent<GameControlScript>();
		game.player1SeasonScores = new[] { -1, -1, -1 };
		game.player2SeasonScores = new[] { -1, -1, -1 };
		game.player1WorldSeriesScores = Enumerable.Repeat(-1, 7).ToArray();
		game.player2WorldSeriesScores = Enumerable.Repeat(-1, 7).ToArray();
		foreach (string name in new[] { "smallScreenFreeAgentBuyDeck", "smallScreenFreeAgentHand", "player1SmallScreenHand", "player2SmallScreenHand" })
			Hidden(name, gc);

		GameObject ui = Make("ui");
		Menus(ui);
		Prompts(ui, gc);
		Panels(ui);
		SettingsScreen(ui);
		return ui;
	}

	/// <summary>Links the scene's scripts to the board's objects: the names that differ (and those given), then every unset field by name.</summary>
	static void LinkBoard(params (string field, string to)[] more)
	{
		// Links where the field's name is not the object's.
		var aliases = new List<(string field, string to)>
		{
			("cameraController", "mainCamera"), ("gameControl", "gameController"), ("settings", "settingsScreen"), ("gameMenuBar", "gamePlayMenu"), ("freeAgentMenuBar", "freeAgentMenu"),
			("purchasedPlayersDeck", "purchasedPlayerDeck"), ("freeAgentPurchasedPlayerDeck", "purchasedPlayerDeck"), ("freeAgentPurchasedPlayersDeck", "purchasedPlayerDeck"),
			("freeAgentSentToMinorsDeck", "sentToMinorsDeck"), ("freeAgentPlayersSentToMinorsDeck", "sentToMinorsDeck"), ("zoomPanel", "zoom"), ("cardSelectionDialog", "selectionDialog"),
			("scoreboard", "scoreboard1"), ("seriesScoreboard", "seriesScoreboard1"), ("player1Scoreboard", "scoreboard1"), ("player2Scoreboard", "scoreboard2"),
			("toolbarUI", "settingsToolbarUI"), ("settingsToolbar", "settingsToolbarUI"), ("fastAnimationsToggle", "fastAnimationToggle"), ("onlineCurrentRecordText", "onlineStatsText"), ("settingsButton", "gameSettingsButton"),
			("netMatchController", "matchController"), ("matchControl", "matchController"), ("networkGameControl", "netGameControl"), ("networkLobbyUI", "networkLobby"),
			("mainChatButton", "mainScreenNetworkChatButton"), ("freeAgentChatButton", "freeAgentScreenNetworkChatButton"),
		};
		foreach (string p in new[] { "player1", "player2" })
		{
			aliases.AddRange(new[] { ("Discards", "TeamDiscards"), ("Deck", "TeamDeck"), ("OnDeck", "OnDeckCard"), ("MinorsController", "Minors"), ("HomePlatePawns", "TeamHomePlatePawns"), ("HomePlate", "TeamHomePlatePawns") }
				.Select(a => (p + a.Item1, p + a.Item2)));
			foreach (string b in new[] { "First", "Second", "Third" })
				aliases.AddRange(new[] { (p + b + "BasePawn", p + "Team" + b + "BasePawn"), (p + b + "Base", p + "Team" + b + "BasePawn") });
		}
		LinkIn(null, aliases.Concat(more).Select(a => (a.field, Get(a.to))).Where(a => a.Item2 != null).ToArray());
		LinkByName();

		foreach (var a in Runtime.AllObjects().SelectMany(g => g.GetComponents<ObjectAnimator>())) a.positionSpeed = 100;
		int cardLayers = LayerMask.GetMask("CardLayer", "FreeAgentHandCardsLayer", "FreeAgentBuyDeckCardsLayer");
		foreach (var t in Runtime.AllObjects().SelectMany(g => g.GetComponents<CardTap>())) t.layerMask = cardLayers;
		Commands.Board = BoardLines;
	}

	/// <summary>One player's board: its card zones, pawns, scoreboards and the HUD that shows the opponent's board.</summary>
	static void PlayerBoard(Players player, Vector3 at)
	{
		string p = player == Players.Player1 ? "player1" : "player2", n = player == Players.Player1 ? "1" : "2";
		GameObject board = Make(p + "Board");
		board.transform.position = at;
		GameObject hand = Zone(p + "Hand", board, new Vector3(-12, 0, -7), typeof(HandController), HandController.maxHandSize, Row(3), "CardLayer",
			typeof(HandCardController), typeof(DeckCardDrag), typeof(CardTap), typeof(ObjectAnimator));
		GameObject onDeck = Zone(p + "OnDeckCard", board, new Vector3(7, 0, -7), typeof(OnDeckController), OnDeckController.maxHandSize, Row(3), "CardLayer",
			typeof(OnDeckCardController), typeof(DeckCardDrag), typeof(CardTap), typeof(ObjectAnimator));
		foreach (var card in hand.GetComponentsInChildren<HandCardController>(true)) card.immActionIndicator = Hidden(card.name + ".action", card.gameObject, typeof(MeshRenderer));
		foreach (var card in onDeck.GetComponentsInChildren<OnDeckCardController>(true)) card.immActionIndicator = Hidden(card.name + ".action", card.gameObject, typeof(MeshRenderer));
		GameObject deck = Zone(p + "TeamDeck", board, new Vector3(11, 0, -7), typeof(DeckController), DeckController.deckSize, Pile, "CardLayer",
			typeof(DeckCardController), typeof(DeckCardDrag), typeof(CardTap), typeof(ObjectAnimator));
		GameObject dugout = Zone(p + "Dugout", board, new Vector3(15, 0, -7), typeof(DugoutController), DugoutController.maxHandSize, Pile, "CardLayer",
			typeof(DugoutCardController), typeof(CardTap));
		GameObject discards = Zone(p + "TeamDiscards", board, new Vector3(-15, 0, -2), typeof(DiscardsController), DiscardsController.maxDiscardsSize, Row(2.1f), "CardLayer",
			typeof(DiscardsCardController), typeof(CardTap), typeof(ObjectAnimator), typeof(CardAnimations));
		// The glow that DoImmediateAction fades in on the top card of the discards (or of the dugout, for a visitor save).
		foreach (GameObject card in discards.GetComponentsInChildren<DiscardsCardController>(true).Select(c => c.gameObject).Concat(dugout.GetComponentsInChildren<DugoutCardController>(true).Select(c => c.gameObject)))
			card.AddComponent<LightweightHighlighter>().highlighter = Hidden(card.name + ".highlight", card, typeof(MeshRenderer));
		Zone(p + "ReplaceGamble", board, new Vector3(-15, 0, 3), typeof(ReplaceGambleController), ReplaceGambleController.maxReplaceGambleSize, Row(2.5f), null,
			typeof(ReplaceGambleCardController), typeof(ObjectAnimator), typeof(CardAnimations));
		GameObject clone = Zone(p + "Clone", board, new Vector3(-6, 0, 3), typeof(CloneController), CloneController.maxReplaceGambleSize, Row(2.5f), null,
			typeof(CloneCardController), typeof(ObjectAnimator));
		Zone(p + "Minors", board, new Vector3(15, 0, 3), typeof(MinorsDeckController), MinorsDeckController.maxDeckSize, Pile, null, typeof(MinorsCardController));
		foreach (GameObject zone in new[] { onDeck, deck, dugout, discards }) Target(zone);
		deck.GetComponent<DeckController>().player = player;
		foreach (var drag in board.GetComponentsInChildren<DeckCardDrag>(true)) drag.player = player;

		// The diamond: home plate (up to five pawns waiting there), first, second and third base.
		Zone(p + "TeamHomePlatePawns", board, new Vector3(5, 0, 3), typeof(HomePlatePawnController), HomePlatePawnController.maxPawnCount, Row(1), null, typeof(PawnController), typeof(ObjectAnimator));
		foreach (var (b, x, z) in new[] { ("First", 10f, 5.5f), ("Second", 7f, 8f), ("Third", 4f, 5.5f) })
			Make(p + "Team" + b + "BasePawn", board, typeof(MeshRenderer), typeof(PawnController), typeof(ObjectAnimator)).transform.localPosition = new Vector3(x, 0.1f, z);

		// The scoreboards (the same game on both boards), and the HUD of the opponent's bases and last player type.
		GameObject score = Make("scoreboard" + n, board, typeof(Scoreboard));
		foreach (string side in new[] { "visiting", "home" })
		{
			Make(side + "TeamText", Make(side + "TeamPanel", score, typeof(Image)), typeof(TextMeshProUGUI));
			Make(side + "TeamScoreIndicator", score, typeof(MeshRenderer), typeof(Counter));
		}
		GameObject series = Make("seriesScoreboard" + n, board, typeof(SeriesScoreboard));
		Make("textArea", Make("scoreboardPanel", Make("scoreboardUICanvas", series), typeof(Image)), typeof(TextMeshProUGUI));
		Make("scoreboardOutline", series);
		GameObject hud = Make(p + "Hud", Make(p + "HudFrame", board), typeof(HUDOpponentBoard), typeof(HUDPlayerType));
		foreach (string mark in new[] { "firstBaseIndicator", "secondBaseIndicator", "thirdBaseIndicator", "playerTypeIndicator" })
			Make(mark, hud, typeof(MeshRenderer));
		GameObject plates = Make("homePlateIndicators", hud, typeof(HUDHomePlateIndicators));
		plates.GetComponent<HUDHomePlateIndicators>().indicators = Enumerable.Range(1, HomePlatePawnController.maxPawnCount)
			.Select(i => { GameObject g = Make("homePlateIndicator" + i, plates, typeof(MeshRenderer)); Make("hitText", g, typeof(TextMesh)); return g; }).ToArray();
		score.transform.localPosition = new Vector3(-8, 0, 7.5f);
		series.transform.localPosition = new Vector3(-2, 0, 7.5f);
		hud.transform.parent.localPosition = new Vector3(-15, 0, 7);
		// The sign of the board's side: a blank picture per team, home then visitor (Boston, Los Angeles, New York, San Francisco).
		var sign = Make(p + "HomeVisIndicator", board, typeof(MeshRenderer), typeof(HomeVisIndicatorScript)).GetComponent<HomeVisIndicatorScript>();
		sign.player = player;
		sign.textures = new[] { "boston", "losAngeles", "newYork", "sanFrancisco" }.SelectMany(t => new[] { t + "Home", t + "Visitor" }).Select(t => new Texture { name = t }).ToArray();
		sign.transform.localPosition = new Vector3(2, 0, 7.5f);
		foreach (GameObject scope in new[] { score, series, hud }) LinkIn(scope);
		LinkIn(board, ("hand", hand), ("onDeck", onDeck), ("onDeckDeck", onDeck), ("deck", deck), ("dugout", dugout), ("discards", discards), ("clone", clone));
	}

	/// <summary>
	/// A zone of the board: an object with its controller and the card slots (or pawns) it indexes, named "zone.1"...,
	/// each with a renderer and the given components, placed by the function from the zone's spot; slots that raycasts
	/// hit get a collider on the layer named.
	/// </summary>
	static GameObject Zone(string name, GameObject parent, Vector3 at, Type controller, int count, Func<int, Vector3> place, string layer, params Type[] slot)
	{
		GameObject zone = Make(name, parent, controller);
		zone.transform.localPosition = at;
		slot = slot.Prepend(typeof(MeshRenderer)).ToArray();
		var slots = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			slots[i] = Make($"{name}.{i + 1}", zone, slot);
			slots[i].transform.localPosition = place(i);
			if (layer == null) continue;
			slots[i].AddComponent<BoxCollider>().size = CardSize;
			slots[i].layer = LayerMask.NameToLayer(layer);
		}
		Component c = zone.GetComponent(controller);
		(controller.GetField("cards") ?? controller.GetField("pawns")).SetValue(c, slots);
		return zone;
	}

	/// <summary>The zone's own collider over its cards, where cards are dropped (above them, so a drop hits the zone).</summary>
	static GameObject Target(GameObject zone)
	{
		var spots = zone.transform.Cast<Transform>().Select(t => t.localPosition).ToList();
		float minX = spots.Min(s => s.x), maxX = spots.Max(s => s.x);
		var box = zone.AddComponent<BoxCollider>();
		box.center = new Vector3((minX + maxX) / 2, 1, 0);
		box.size = new Vector3(maxX - minX + CardSize.x + 0.2f, 0.5f, CardSize.z + 0.2f);
		return zone;
	}

	/// <summary>
	/// Links the unset fields of the scripts in the scope (or the whole scene) to the objects named after them inside
	/// the scope, or to the objects given for field names that differ from the objects' names.
	/// </summary>
	static void LinkIn(GameObject scope, params (string field, GameObject to)[] links)
	{
		var map = new Dictionary<string, GameObject>();
		foreach (var (field, to) in links) map[field] = to;
		IEnumerable<MonoBehaviour> scripts = scope == null ? Runtime.AllObjects().SelectMany(g => g.GetComponents<MonoBehaviour>()) : scope.GetComponentsInChildren<MonoBehaviour>(true);
		if (scope != null)
			foreach (Transform t in scope.GetComponentsInChildren<Transform>(true)) map.TryAdd(t.name, t.gameObject);
		foreach (MonoBehaviour b in scripts)
			for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && map.TryGetValue(f.Name, out GameObject g) && !(f.GetValue(b) is UnityEngine.Object o && o))
					{
						if (f.FieldType == typeof(GameObject)) f.SetValue(b, g);
						else if (typeof(Component).IsAssignableFrom(f.FieldType) && g.GetComponent(f.FieldType) is Component c) f.SetValue(b, c);
					}
	}

	/// <summary>A hidden panel with the scripts given and its message (when given) as its first text.</summary>
	static GameObject Panel(string name, GameObject parent, string text, params Type[] scripts)
	{
		GameObject panel = Hidden(name, parent, scripts);
		if (text != null) Label(name + "Text", panel, text);
		return panel;
	}

	/// <summary>The menu bars: the board's (game menu) and the free agents' (each shown by CameraController with its board).</summary>
	static void Menus(GameObject ui)
	{
		var game = Make("gamePlayMenu", ui, typeof(GameplayMenu)).GetComponent<GameplayMenu>();
		game.quitButton = Button<QuitGameButton>("gameQuitButton", game.gameObject, "Quit", b => b.ButtonPressed);
		game.settingsButton = Button<SettingsButton>("gameSettingsButton", game.gameObject, "Settings", b => b.ButtonPressed);
		game.otherTeamButton = Button<ShowOtherPlayerButton>("otherTeamButton", game.gameObject, "Other team", b => b.ButtonPressed);
		game.freeAgentsButton = Button<ShowFreeAgentButton>("freeAgentsButton", game.gameObject, "Free agents", b => b.ButtonPressed);
		game.chatButton = Button<NetworkChatButton>("mainScreenNetworkChatButton", game.gameObject, "Chat", b => b.ChatButtonPressed);
		var fa = Hidden("freeAgentMenu", ui, typeof(FreeAgentMenu)).GetComponent<FreeAgentMenu>();
		fa.quitButton = Button<QuitGameButton>("freeAgentQuitButton", fa.gameObject, "Quit", b => b.ButtonPressed);
		fa.settingsButton = Button<SettingsButton>("freeAgentSettingsButton", fa.gameObject, "Settings", b => b.ButtonPressed);
		fa.teamButton = Button<ReturnToPlayerScreenButton>("teamButton", fa.gameObject, "Team", b => b.ButtonPressed);
		fa.chatButton = Button<NetworkChatButton>("freeAgentScreenNetworkChatButton", fa.gameObject, "Chat", b => b.ChatButtonPressed);
	}

	/// <summary>The prompts that the game controller's helpers show and hide as the game goes.</summary>
	static void Prompts(GameObject ui, GameObject gc)
	{
		GameObject buy = Panel("freeAgentBuyPointPrompt", ui, "");
		var points = gc.GetComponent<FreeAgentBuyPointPromptController>();
		Button("doneButton", buy, "Done", points.RefuseFreeAgentBuy);
		Button("passButton", buy, "Pass", points.PassFreeAgentBuy);
		Panel("buyRoundInfoPrompt", ui, "");
		Panel("freeAgentSendToMinorsPrompt", ui, "");
		Button("refusePlacementButton", Panel("pinchHitterPrompt", ui, "You may place a player from your hand in your On Deck area (drag it there) and draw a new card."), "No thanks", gc.GetComponent<PinchHitterPromptController>().RefusePlacementButtonPressed);
		Panel("pinchHitter2Prompt", ui, "Pinch hitter: drag your On Deck player or the top card of your deck to your discards.");
		Panel("discardPinchHitterPrompt", ui, "The game is over: move your On Deck player to the top of your deck or to the Dugout.");
		Button("refuseVisitorSaveButton", Panel("visitorsSavePrompt", ui, "Visitor save: drag your On Deck player or the top card of your deck to the Dugout."), "No thanks", gc.GetComponent<VisitorsSavePromptController>().RefuseVisitorSaveButtonPressed);
		Button("deviceTransferButton", Panel("twoPlayerDeviceTransferPrompt", ui, ""), "Continue", gc.GetComponent<TwoPlayerDeviceTransferPrompt>().ButtonPressed);
		Panel("cardPlayInfoPrompt", ui, "", typeof(UIPromptAnimations));
		Panel("aiInfoPrompt", ui, "", typeof(AIInfoPrompt));
		Panel("extraInningPrompt", ui, "Extra inning!", typeof(ExtraInningPrompt2Controller), typeof(UIPromptAnimations));
		GameObject quit = Panel("quitGameDialog", ui, "Quit this game?");
		Button("quitYesButton", quit, "Yes", gc.GetComponent<QuitGameDialog>().YesButtonPressed);
		Button("quitNoButton", quit, "No", gc.GetComponent<QuitGameDialog>().NoButtonPressed);

		GameObject end = Panel("endOfGamePrompt", ui, null, typeof(UIPromptAnimations));
		var eog = gc.GetComponent<EndOfGamePromptController>();
		foreach (string name in new[] { "endOfGameLastGameResumeTxt", "endOfGameSeriesResumeTxt", "player1ScoresTeamIndicator", "player2ScoresTeamIndicator" })
			Label(name, end);
		eog.player1Scores = Enumerable.Range(1, 7).Select(i => Label("player1Score" + i, end)).ToArray();
		eog.player2Scores = Enumerable.Range(1, 7).Select(i => Label("player2Score" + i, end)).ToArray();
		foreach (string stat in new[] { "StatsTeamIndicator", "RunsPerGameTxt", "HitsPerGameTxt", "HRsPerGameTxt", "CancelledHitsPerGameTxt", "ExtraInningWinsTxt", "SavesTxt" })
		{
			Label("player1" + stat, end);
			Label("player2" + stat, end);
		}
		Button("endOfGameContinueButton", end, "Continue", eog.ButtonPressed);
		var rate = Panel("rateAppDlg", ui, "Enjoying the game? Please rate it.", typeof(RateAppDlg)).GetComponent<RateAppDlg>();
		Button("rateAppYesButton", rate.gameObject, "Rate it", rate.YesButtonPressed);
		Button("rateAppNoButton", rate.gameObject, "No thanks", rate.NoButtonPressed);
	}

	/// <summary>The card views over the board: zoom, minors selection, clone choice and the close-up of a card.</summary>
	static void Panels(GameObject ui)
	{
		var zoom = Panel("zoom", ui, null, typeof(ZoomPanel)).GetComponent<ZoomPanel>();
		zoom.cards = Enumerable.Range(1, 15).Select(i => Make("zoom." + i, zoom.gameObject, typeof(RawImage), typeof(ZoomCardController))).ToArray();
		Pager(zoom.gameObject, zoom.Shift, "Close", zoom.ExitButtonPressed);
		var selection = Panel("selectionDialog", ui, "Choose a player from your minors:", typeof(CardSelectionPanel)).GetComponent<CardSelectionPanel>();
		selection.cards = Enumerable.Range(1, MinorsDeckController.maxDeckSize).Select(i => Make("selectionDialog." + i, selection.gameObject, typeof(RawImage), typeof(CardSelectionCardController))).ToArray();
		Pager(selection.gameObject, selection.Shift, "Select", selection.ExitButtonPressed);
		var clone = Panel("cloneSelector", ui, "Choose the action to clone:", typeof(CloneSelector)).GetComponent<CloneSelector>();
		GameObject buttons = Make("buttonPanel", clone.gameObject);
		clone.buttons = Enumerable.Range(1, CloneSelector.maxButtons).Select(i => Button<CloneSelectorButton>("cloneButton" + i, buttons, "", b => b.ButtonPressed)).ToArray();
		var closeUp = Panel("cardCloseUpDialog", ui, null, typeof(CardCloseUpDialog)).GetComponent<CardCloseUpDialog>();
		Make("cardImage", closeUp.gameObject, typeof(RawImage));
		Label("textArea", closeUp.gameObject);
		Make("playerPortrait", closeUp.gameObject);
		Label("userIdtextArea", closeUp.gameObject);
		Button("closeUpContinueButton", closeUp.gameObject, "Continue", closeUp.ContinueButtonPressed);
		LinkIn(closeUp.gameObject);
	}

	/// <summary>The card count and the buttons of a panel that pages through cards ("&lt;" shows the one before).</summary>
	static void Pager(GameObject panel, Action<int> shift, string exit, Action close)
	{
		Label("cardCountTxt", panel);
		Button("leftButton", panel, "<", () => shift(1));
		Button("rightButton", panel, ">", () => shift(-1));
		Button(panel.name + "ExitButton", panel, exit, close);
		LinkIn(panel);
	}

	/// <summary>The settings, beside the boards, with the toolbar that returns to the game.</summary>
	static void SettingsScreen(GameObject ui)
	{
		GameObject settingsUI = Hidden("settingsUI", Get("settingsScreen"), typeof(Settings));
		var settings = settingsUI.GetComponent<Settings>();
		var volume = Make("audioVolumeSlider", settingsUI, typeof(Slider), typeof(SoundVolumeSlider2));
		volume.GetComponent<Slider>().value = 1f;
		volume.GetComponent<Slider>().onValueChanged.AddListener(v => volume.GetComponent<SoundVolumeSlider2>().ValueChanged());
		Label("fastAnimationToggleText", Make("fastAnimationToggle", settingsUI, typeof(Toggle)), "Fast animations");
		Make("onlineHandleText", settingsUI, typeof(InputField));
		Label("onlineStatsText", settingsUI);
		Button("clearOnlineStatsButton", settingsUI, "Clear record", settings.ClearOnlineStatsButtonPressed);
		Button<RateAppButton>("settingsRateAppBtn", settingsUI, "Rate this app", b => b.ButtonPressed);
		Hidden("settingsToolbarUI", ui);
		// The settings screen's own layout script (it fits the screen and its toolbar to the device), with the parts it fits.
		Get("settingsScreen").AddComponent<GameplaySettings>().UICanvas = ui;
		foreach (string part in new[] { "minVolumeLbl", "buyBoardgamePanel" }) Make(part, settingsUI);
		Make("settingsToolbarPlaceholder", Get("settingsToolbarUI"));
		// The rulebook, opened from the settings: its pages beyond the settings screen, and the toolbar that returns to the settings.
		Button<UserManualButton>("userManualButton", settingsUI, "Rulebook", b => b.ButtonPressed);
		ManualPages(Make("userManual", null, typeof(UserManualControllerScript)), new Vector3(250, 0, 0), false);
		Button<ReturnToSettingsButton>("returnToSettingsButton", Hidden("userManualToolbar", ui), "Return to settings", b => b.ButtonPressed);
	}

	/// <summary>The panel of the AI checks, shown when AI_TEST_PANEL is set: a button per AITest script, with its own pass and fail marks beside it.</summary>
	static void AITests(GameObject ui)
	{
		GameObject panel = Panel("testPanel", ui, null, typeof(AITestPanel));
		for (int n = 1; n <= 12; n++)
		{
			GameObject row = Make("aiTest" + n, panel);
			GameObject button = Button("aiTest" + n + "Button", row, "AI test " + n);
			var test = button.AddComponent(typeof(AITestPanel).Assembly.GetType("AITest" + n));
			button.GetComponent<Button>().onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), test, "ButtonPressed"));
			Label("greenCheck", row, $"AI test {n} passed").SetActive(false);
			Label("redX", row, $"AI test {n} failed").SetActive(false);
			LinkIn(row);
		}
		panel.SetActive(Environment.GetEnvironmentVariable("AI_TEST_PANEL") != null);
	}

	/// <summary>The online game: its network manager, match, lobby and dialogs (shown only in an online game).</summary>
	static void Network(GameObject ui)
	{
		Make("networkManager", null, typeof(BB2045NetworkManager)).GetComponent<BB2045NetworkManager>().playerPrefab = Runtime.Prefab(Make("networkPlayer", null, typeof(NetworkPlayer)));
		Make("matchController", null, typeof(MatchController));
		Make("netGameControl", null, typeof(NetworkGameControl));
		GameObject net = Make("networkUICanvas", ui);

		var lobby = Panel("networkLobby", net, "Online game", typeof(NetworkLobbyUI)).GetComponent<NetworkLobbyUI>();
		Make("matchNameTextfield", lobby.gameObject, typeof(InputField));
		Make("matchPasswordTextfield", lobby.gameObject, typeof(InputField));
		Label("privateMatchToggleText", Make("privateMatchToggle", lobby.gameObject, typeof(Toggle)), "Private game");
		Get("privateMatchToggle").GetComponent<Toggle>().onValueChanged.AddListener(on => lobby.PrivateGameToggleValueChanged());
		Button("startGameButton", lobby.gameObject, "Create game", lobby.CreateGameButtonPressed);
		Button("findGamesButton", lobby.gameObject, "Find games", lobby.FindGamesButtonPressed);
		Button("closeLobbyButton", lobby.gameObject, "Close", lobby.CloseButtonPressed);
		Label("textArea", Make("netVersionPanel", lobby.gameObject, typeof(NetVersionPanel)));

		var list = Panel("networkGameListUI", net, "Games", typeof(NetworkGameListUI)).GetComponent<NetworkGameListUI>();
		Make("gameListContentPanel", list.gameObject);
		Button("closeGameListButton", list.gameObject, "Close", list.CloseButtonPressed);
		// A row of the list: the game's name is the label of its Join button, so "click NAME" joins that game.
		var row = Runtime.Prefab(Make("networkGameListRowPrefab", null, typeof(NetworkGameListRow))).GetComponent<NetworkGameListRow>();
		row.joinButton = Button("joinButton", row.gameObject, "");
		row.joinButton.GetComponent<Button>().onClick.AddListener(row.JoinMatchButtonPressed);   // a method of the row, so a copy calls its own row
		row.gameNameText = row.joinButton.transform.GetChild(0).gameObject;
		row.privateGameText = Label("privateGameText", row.gameObject, "Private");

		var configure = Panel("configureNetworkGameDialog", net, null, typeof(NetworkClientConfigureGameDialog)).GetComponent<NetworkClientConfigureGameDialog>();
		Label("titleText", configure.gameObject);
		Button("teamBackButton", configure.gameObject, "<", configure.DecrementButtonPressed);
		Button("teamButton", configure.gameObject, "", configure.IncrementButtonPressed);
		Label("skipSeasonToggleText", Make("skipSeasonToggle", configure.gameObject, typeof(Toggle)), "Skip preseason");
		Label("useExpansionsToggleText", Make("useExpansionsToggle", configure.gameObject, typeof(Toggle)), "Use expansions");
		Button("configureOkButton", configure.gameObject, "OK", configure.OKButtonPressed);

		var handle = Panel("userHandleDialog", net, "Your online name:", typeof(NetworkUserHandleDialog)).GetComponent<NetworkUserHandleDialog>();
		Make("userHandleField", handle.gameObject, typeof(InputField));
		Button("okButton", handle.gameObject, "OK", handle.OKButtonPressed);
		var password = Panel("passwordDialog", net, "Password:", typeof(NetworkGamePasswordDialog)).GetComponent<NetworkGamePasswordDialog>();
		Make("passwordField", password.gameObject, typeof(InputField));
		Button("passwordOkButton", password.gameObject, "OK", password.OKButtonPressed);
		var waiting = Panel("waitingForConnectionDialog", net, "Waiting for an opponent to join...", typeof(NetworkWaitingToConnectDialog)).GetComponent<NetworkWaitingToConnectDialog>();
		Button("waitingCancelButton", waiting.gameObject, "Cancel", waiting.CancelButtonPressed);

		var error = Panel("errorDialog", net, null, typeof(NetworkConfirmDialog)).GetComponent<NetworkConfirmDialog>();
		Button("errorOkButton", error.gameObject, "OK", error.OkButtonPressed);
		var joinFail = Panel("networkJoinFailDialog", net, null, typeof(NetworkJoinFailDialog)).GetComponent<NetworkJoinFailDialog>();
		Button("joinFailOkButton", joinFail.gameObject, "OK", joinFail.OkButtonPressed);
		var reconnect = Panel("networkReconnectDialog", net, null, typeof(NetworkReconnectDialog)).GetComponent<NetworkReconnectDialog>();
		Button("reconnectRetryButton", reconnect.gameObject, "Retry", reconnect.RetryButtonPressed);
		Button("reconnectOkButton", reconnect.gameObject, "OK", reconnect.OkButtonPressed);
		var mismatch = Panel("versionMismatchDialog", net, null, typeof(NetworkVersionMismatchDialog)).GetComponent<NetworkVersionMismatchDialog>();
		Button("versionMismatchOkButton", mismatch.gameObject, "OK", mismatch.OkButtonPressed);
		foreach (GameObject d in new[] { error.gameObject, joinFail.gameObject, reconnect.gameObject, mismatch.gameObject }) Label("messageField", d);
		foreach (string name in new[] { "networkMessageDialog", "networkConnectionMessageDialog", "networkGameMessageDialog" })
			Label("textArea", Panel(name, net, null, typeof(NetworkMessageDialog)));

		var view = Panel("viewChatDialog", net, null, typeof(NetworkViewChatDialog)).GetComponent<NetworkViewChatDialog>();
		var send = Panel("sendChatDialog", net, null, typeof(NetworkSendChatDialog)).GetComponent<NetworkSendChatDialog>();
		foreach (GameObject d in new[] { view.gameObject, send.gameObject }) Label("headerText", Make("headerPanel", d, typeof(Image)));
		Label("textArea", view.gameObject);
		Button("chatReplyButton", view.gameObject, "Reply", view.ReplyButtonPressed);
		Button("chatCloseButton", view.gameObject, "Close", view.CloseButtonPressed);
		send.textArea = Make("chatMessageField", send.gameObject, typeof(InputField)).GetComponent<InputField>();   // named apart from the other dialogs' text areas, for "type"
		Button("sendButton", send.gameObject, "Send", send.SendButtonPressed);
		Button("chatCancelButton", send.gameObject, "Cancel", send.CancelButtonPressed);
		var disconnect = Panel("networkServerDisconnectDialog", net, "Your opponent has left the game.", typeof(NetworkServerDisconnectDialog)).GetComponent<NetworkServerDisconnectDialog>();
		Button("disconnectExitButton", disconnect.gameObject, "Exit", disconnect.ExitButtonPushed);
		var killed = Panel("networkGameKilledDialog", net, "The game has ended.", typeof(NetworkGameKilledDialog)).GetComponent<NetworkGameKilledDialog>();
		Button("gameKilledExitButton", killed.gameObject, "Exit", killed.ExitButtonPressed);
		Hidden("networkInputBlockingPanel", net);
		foreach (Transform dialog in net.transform) LinkIn(dialog.gameObject);
		LinkIn(row.gameObject);
	}
}
