/*
 * Relays each game, setup and chat action between the peers of a Unity UNet match and turns it
 * into a local notification. Every action has a Net, Cmd and Rpc method. The Net method is what
 * game code calls. On the server it calls the ClientRpc directly. On a client it sends the Command
 * to the server, which only calls that same ClientRpc. The ClientRpc then runs on every client,
 * the host included, and posts one of the string constants below. The payload is a Hashtable, a
 * boxed value or nothing, so the peer that started an action is notified of it as well.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;

// Allows sending player actions over the network
public class NetworkPlayer : NetworkBehaviour {
	/// <summary>
	/// Notification names posted by this class. Started, StartedLocal and Destroyed come from Unity
	/// lifecycle callbacks, not from a network message, so each fires only on the peer where that
	/// callback ran.
	/// </summary>
	public const string Started = "NetworkPlayer.Start";
	public const string StartedLocal = "NetworkPlayer.StartedLocal";
	public const string Destroyed = "NetworkPlayer.Destroyed";
	public const string GameStart = "NetworkPlayer.GameStart";

	/// <summary>
	/// Team setup names. RequestClientTeam carries the host's team as a boxed enum,
	/// ClientTeamSelected carries a Hashtable of the team and option flags, and SyncTeams carries
	/// the flattened card lists.
	/// </summary>
	public const string RequestClientTeam = "NetworkPlayer.RequestClientTeam";
	public const string ClientTeamSelected = "NetworkPlayer.ClientTeamSelected";
	public const string SyncTeams = "NetworkPlayer.SyncTeams";
	public const string TeamsSynced = "NetworkPlayer.TeamsSynced";
	public const string StartGame = "NetworkPlayer.StartGame";

	/// <summary>
	/// ChooseOnDeckCard carries only the player, and its Complete counterpart adds the chosen card
	/// id.
	/// </summary>
	public const string ChooseOnDeckCard = "NetworkPlayer.ChooseOnDeckCard";
	public const string ChooseOnDeckCardComplete = "NetworkPlayer.ChooseOnDeckCardComplete";

	/// <summary>
	/// WaitFor names carry just the player enum. The matching result names carry either the player
	/// alone or a player/cardId Hashtable, depending on whether a card id is involved.
	/// </summary>
	public const string WaitForMove = "NetworkPlayer.WaitForMove";
	public const string MadeMove = "NetworkPlayer.MadeMove";

	public const string WaitForVisitorSave = "NetworkPlayer.WaitForVisitorSave";
	public const string RefuseVisitorSave = "NetworkPlayer.RefuseVisitorSave";
	public const string VisitorSaveFromOnDeck = "NetworkPlayer.VisitorSaveFromOnDeck";
	public const string VisitorSaveFromDeck = "NetworkPlayer.VisitorSaveFromDeck";

	public const string PlayForPinchHit = "NetworkPlayer.PlayForPinchHit";
	public const string PinchHitFromOnDeck = "NetworkPlayer.PinchHitFromOnDeck";
	public const string PinchHitFromDeck = "NetworkPlayer.PinchHitFromDeck";

	public const string WaitForDiscardOnDeckCard = "NetworkPlayer.WaitForDiscardOnDeckCard";
	public const string DiscardOnDeckToDeck = "NetworkPlayer.DiscardOnDeckToDeck";
	public const string DiscardOnDeckToDugout = "NetworkPlayer.DiscardOnDeckToDugout";

	/// <summary>
	/// Card-buy phase. PurchasedFreeAgent stores its id under purchasedCardId rather than cardId.
	/// </summary>
	public const string WaitForCardBuy = "NetworkPlayer.WaitForCardBuy";
	public const string PurchasedFreeAgent = "NetworkPlayer.PurchasedFreeAgent";
	public const string PassCardBuy = "NetworkPlayer.PassCardBuy";
	public const string RefuseCardBuy = "NetworkPlayer.RefuseCardBuy";

	public const string WaitForSendToMinors = "NetworkPlayer.WaitForSendToMinors";
	public const string SentToMinors = "NetworkPlayer.SentToMinors";
	public const string AllBuysComplete = "NetworkPlayer.AllBuysComplete";

	/// <summary>
	/// WaitToSyncDeck carries just the player. SyncDeck carries the player plus that player's deck
	/// flattened into numbered keys.
	/// </summary>
	public const string WaitToSyncDeck = "NetworkPlayer.WaitToSyncDeck";
	public const string SyncDeck = "NetworkPlayer.SyncDeck";

	public const string WaitToStartFreeAgentBuys = "NetworkPlayer.WaitToStartFreeAgentBuys";

	/// <summary>
	/// Chat and typing names. ChatSent stores the player as the enum itself, not as an int.
	/// </summary>
	public const string ChatSent = "NetworkPlayer.ChatSent";
	public const string PlayerTyping = "NetworkPlayer.PlayerTyping";
	public const string PlayerStoppedTyping = "NetworkPlayer.PlayerStoppedTyping";

	/// <summary>
	/// RequestPlayerInfo carries just the player. PlayerInfo answers it with handle, record and
	/// version in a Hashtable.
	/// </summary>
	public const string RequestPlayerInfo = "NetworkPlayer.RequestPlayerInfo";
	public const string PlayerInfo = "NetworkPlayer.PlayerInfo";

	public const string GameEnd = "NetworkPlayer.GameEnd";
	public const string SeriesComplete = "NetworkPlayer.SeriesComplete";

	/// <summary>
	/// Extra card-id exchanges that share the player/cardId payload shape.
	/// </summary>
	public const string WaitForCloneCardId = "NetworkPlayer.WaitForCloneCardId";
	public const string CloneCardId = "NetworkPlayer.CloneCardId";
	public const string WaitForMinorLeagueCardId = "NetworkPlayer.WaitForMinorLeagueCardId";
	public const string MinorLeagueCardId = "NetworkPlayer.MinorLeagueCardId";

	/// <summary>
	/// These fields are not SyncVars, so a value set on one peer is not replicated. Player details
	/// cross the network only as arguments of NetPlayerInfo, whose parameters share these names and
	/// hide the fields inside those methods.
	/// </summary>
	public string playerHandle;
	public string playerRecord;
	public int netPlayVersion;

	/// <summary>
	/// Unity calls this on each client peer for every player object spawned there, local and remote
	/// alike, so a peer can see Started once per player object.
	/// </summary>
	public override void OnStartClient()
	{
		Debug.Log("Executing NetworkPlayer.OnStartClient()");
		base.OnStartClient();
		this.PostNotification(Started);
	}

	/// <summary>
	/// Called only for the player object owned by this peer, after OnStartClient. That makes
	/// StartedLocal the point at which the instance able to send Commands is known.
	/// </summary>
	public override void OnStartLocalPlayer()
	{
		Debug.Log("Executing NetworkPlayer.OnStartLocalPlayer()");
		base.OnStartLocalPlayer();
		this.PostNotification(StartedLocal);
	}

	/// <summary>
	/// Unity destruction callback. It posts Destroyed on this peer only and sends nothing over the
	/// network.
	/// </summary>
	void OnDestroy()
	{
		this.PostNotification(Destroyed);
	}

	/// <summary>
	/// Entry point for the full team and deck sync. isServer is true on a host, so the host skips
	/// the Command hop. A pure client should call this on its own player object, because UNet sends
	/// Commands only from an object the client has authority over.
	/// </summary>
	public void NetSyncTeams(bool preseason, CardController.Teams player1Team, CardController.Teams player2Team, int[] player1DeckCardIds, int[] player2DeckCardIds, int[] freeAgentCardIds)
	{
		if (isServer)
			RpcSyncTeams(preseason, player1Team, player2Team, player1DeckCardIds, player2DeckCardIds, freeAgentCardIds);
		else
			CmdSyncTeams(preseason, player1Team, player2Team, player1DeckCardIds, player2DeckCardIds, freeAgentCardIds);
	}
	/// <summary>
	/// Runs on the server after a client sends it. It only re-broadcasts through the ClientRpc, so
	/// every client, including the sender, handles the result. Every Cmd method below follows this
	/// pattern.
	/// </summary>
	[Command]
	public void CmdSyncTeams(bool preseason, CardController.Teams player1Team, CardController.Teams player2Team, int[] player1DeckCardIds, int[] player2DeckCardIds, int[] freeAgentCardIds)
	{
		RpcSyncTeams(preseason, player1Team, player2Team, player1DeckCardIds, player2DeckCardIds, freeAgentCardIds);
	}
	/// <summary>
	/// Runs on each client. Array lengths are not stored, so a listener rebuilds each list by
	/// reading index 0, 1, 2 and so on until a key is missing. For example, player1DeckCardIds {12,
	/// 7} with an empty free-agent list gives player1DeckCard0=12 and player1DeckCard1=7, and no
	/// freeAgentDeckCard key at all.
	/// </summary>
	[ClientRpc]
	public void RpcSyncTeams(bool preseason, CardController.Teams player1Team, CardController.Teams player2Team, int[] player1DeckCardIds, int[] player2DeckCardIds, int[] freeAgentCardIds)
	{
		// The capacity passed here is only an initial size hint; the Hashtable grows as the card
		// entries are added.
		Hashtable data = new Hashtable(3);
		data.Add("preseason", preseason);
		// Team enums are stored as their int values, so listeners read ints back, not enums.
		data.Add("player1team", ( int ) player1Team);
		data.Add("player2team", ( int ) player2Team);
		// Hashtable.Add throws on a duplicate key. Distinct prefixes plus the index keep every key
		// unique.
		for (int i = 0; i < player1DeckCardIds.Length; i++) {
			data.Add("player1DeckCard" + i, player1DeckCardIds[i]);
		}
		for (int i = 0; i < player2DeckCardIds.Length; i++) {
			data.Add("player2DeckCard" + i, player2DeckCardIds[i]);
		}
		for (int i = 0; i < freeAgentCardIds.Length; i++) {
			data.Add("freeAgentDeckCard" + i, freeAgentCardIds[i]);
		}
		this.PostNotification(SyncTeams, data);
	}

	/// <summary>
	/// Separate from NetGameStart further down. This one posts StartGame and that one posts
	/// GameStart. Neither carries data, so only the name decides which listener reacts.
	/// </summary>
	public void NetStartGame()
	{
		if (isServer)
			RpcStartGame();
		else
			CmdStartGame();
	}
	[Command]
	public void CmdStartGame()
	{
		RpcStartGame();
	}
	[ClientRpc]
	public void RpcStartGame()
	{
		this.PostNotification(StartGame);
	}

	/// <summary>
	/// Methods whose only argument is the player post that enum directly as the payload, boxed,
	/// with no Hashtable. The other Wait, Discard, Pass, Refuse and typing methods do the same.
	/// </summary>
	public void NetChooseOnDeckCard(GameControlScript.Players player)
	{
		if (isServer)
			RpcChooseOnDeckCard(player);
		else
			CmdChooseOnDeckCard(player);
	}
	[Command]
	public void CmdChooseOnDeckCard(GameControlScript.Players player)
	{
		RpcChooseOnDeckCard(player);
	}
	[ClientRpc]
	public void RpcChooseOnDeckCard(GameControlScript.Players player)
	{
		this.PostNotification(ChooseOnDeckCard, player);
	}

	/// <summary>
	/// Payload is a Hashtable with player as an int and cardId. MadeMove, VisitorSaveFromOnDeck,
	/// PlayForPinchHit, PinchHitFromOnDeck, SentToMinors, CloneCardId and MinorLeagueCardId build
	/// the same two keys.
	/// </summary>
	public void NetOnDeckCardComplete(GameControlScript.Players player, int cardId)
	{
		if (isServer)
			RpcOnDeckCardComplete(player, cardId);
		else
			CmdOnDeckCardComplete(player, cardId);
	}
	[Command]
	public void CmdOnDeckCardComplete(GameControlScript.Players player, int cardId)
	{
		RpcOnDeckCardComplete(player, cardId);
	}
	[ClientRpc]
	public void RpcOnDeckCardComplete(GameControlScript.Players player, int cardId)
	{
		Hashtable data = new Hashtable(2);
		// Stored as int here, whereas the chat, game-end and player-info payloads keep the enum
		// value. Listeners must read the type each message actually uses.
		data.Add("player", ( int ) player);
		data.Add("cardId", cardId);
		this.PostNotification(ChooseOnDeckCardComplete, data);
	}

	/// <summary>
	/// Posts GameStart with no payload. See NetStartGame for the similarly named StartGame.
	/// </summary>
	public void NetGameStart()
	{
		if (isServer)
			RpcGameStart();
		else
			CmdGameStart();
	}
	[Command]
	public void CmdGameStart()
	{
		RpcGameStart();
	}
	[ClientRpc]
	public void RpcGameStart()
	{
		this.PostNotification(GameStart);
	}

	/// <summary>
	/// Payload-free acknowledgement, posted on every client like the others.
	/// </summary>
	public void NetTeamsSynced()
	{
		if (isServer)
			RpcTeamsSynced();
		else
			CmdTeamsSynced();
	}
	[Command]
	public void CmdTeamsSynced()
	{
		RpcTeamsSynced();
	}
	[ClientRpc]
	public void RpcTeamsSynced()
	{
		this.PostNotification(TeamsSynced);
	}

	/// <summary>
	/// Broadcasts whose turn is awaited. The receiving side finds out whether it is that player
	/// only by comparing the player value.
	/// </summary>
	public void NetWaitForMove(GameControlScript.Players player)
	{
		if (isServer)
			RpcWaitForMove(player);
		else
			CmdWaitForMove(player);
	}
	[Command]
	public void CmdWaitForMove(GameControlScript.Players player)
	{
		RpcWaitForMove(player);
	}
	[ClientRpc]
	public void RpcWaitForMove(GameControlScript.Players player)
	{
		this.PostNotification(WaitForMove, player);
	}

	/// <summary>
	/// Reports the card a player played, as a player/cardId Hashtable.
	/// </summary>
	public void NetMadeMove(GameControlScript.Players player, int cardId)
	{
		if (isServer)
			RpcMadeMove(player, cardId);
		else
			CmdMadeMove(player, cardId);
	}
	[Command]
	public void CmdMadeMove(GameControlScript.Players player, int cardId)
	{
		RpcMadeMove(player, cardId);
	}
	[ClientRpc]
	public void RpcMadeMove(GameControlScript.Players player, int cardId)
	{
		Hashtable data = new Hashtable(2);
		data.Add("player", ( int ) player);
		data.Add("cardId", cardId);
		this.PostNotification(MadeMove, data);
	}

	/// <summary>
	/// Visitor-save flow: a wait notice, then one of refuse, save from the on-deck card (with its
	/// id) or save from the deck (player only).
	/// </summary>
	public void NetWaitForVisitorSave(GameControlScript.Players player)
	{
		if (isServer)
			RpcWaitForVisitorSave(player);
		else
			CmdWaitForVisitorSave(player);
	}
	[Command]
	public void CmdWaitForVisitorSave(GameControlScript.Players player)
	{
		RpcWaitForVisitorSave(player);
	}
	[ClientRpc]
	public void RpcWaitForVisitorSave(GameControlScript.Players player)
	{
		this.PostNotification(WaitForVisitorSave, player);
	}

	public void NetRefuseVisitorSave(GameControlScript.Players player)
	{
		if (isServer)
			RpcRefuseVisitorSave(player);
		else
			CmdRefuseVisitorSave(player);
	}
	[Command]
	public void CmdRefuseVisitorSave(GameControlScript.Players player)
	{
		RpcRefuseVisitorSave(player);
	}
	[ClientRpc]
	public void RpcRefuseVisitorSave(GameControlScript.Players player)
	{
		this.PostNotification(RefuseVisitorSave, player);
	}

	/// <summary>
	/// The cardId names the on-deck card used. The deck variant below sends no card id.
	/// </summary>
	public void NetVisitorSaveFromOnDeck(GameControlScript.Players player, int cardId)
	{
		if (isServer)
			RpcVisitorSaveFromOnDeck(player, cardId);
		else
			CmdVisitorSaveFromOnDeck(player, cardId);
	}
	[Command]
	public void CmdVisitorSaveFromOnDeck(GameControlScript.Players player, int cardId)
	{
		RpcVisitorSaveFromOnDeck(player, cardId);
	}
	[ClientRpc]
	public void RpcVisitorSaveFromOnDeck(GameControlScript.Players player, int cardId)
	{
		Hashtable data = new Hashtable(2);
		data.Add("player", ( int ) player);
		data.Add("cardId", cardId);
		this.PostNotification(VisitorSaveFromOnDeck, data);
	}

	public void NetVisitorSaveFromDeck(GameControlScript.Players player)
	{
		if (isServer)
			RpcVisitorSaveFromDeck(player);
		else
			CmdVisitorSaveFromDeck(player);
	}
	[Command]
	public void CmdVisitorSaveFromDeck(GameControlScript.Players player)
	{
		RpcVisitorSaveFromDeck(player);
	}
	[ClientRpc]
	public void RpcVisitorSaveFromDeck(GameControlScript.Players player)
	{
		this.PostNotification(VisitorSaveFromDeck, player);
	}

	/// <summary>
	/// Pinch-hit flow mirrors the visitor save: PlayForPinchHit and PinchHitFromOnDeck send a card
	/// id, while PinchHitFromDeck sends only the player.
	/// </summary>
	public void NetPlayForPinchHit(GameControlScript.Players player, int cardId)
	{
		if (isServer)
			RpcPlayForPinchHit(player, cardId);
		else
			CmdPlayForPinchHit(player, cardId);
	}
	[Command]
	public void CmdPlayForPinchHit(GameControlScript.Players player, int cardId)
	{
		RpcPlayForPinchHit(player, cardId);
	}
	[ClientRpc]
	public void RpcPlayForPinchHit(GameControlScript.Players player, int cardId)
	{
		Hashtable data = new Hashtable(2);
		data.Add("player", ( int ) player);
		data.Add("cardId", cardId);
		this.PostNotification(PlayForPinchHit, data);
	}

	public void NetPinchHitFromOnDeck(GameControlScript.Players player, int cardId)
	{
		if (isServer)
			RpcPinchHitFromOnDeck(player, cardId);
		else
			CmdPinchHitFromOnDeck(player, cardId);
	}
	[Command]
	public void CmdPinchHitFromOnDeck(GameControlScript.Players player, int cardId)
	{
		RpcPinchHitFromOnDeck(player, cardId);
	}
	[ClientRpc]
	public void RpcPinchHitFromOnDeck(GameControlScript.Players player, int cardId)
	{
		Hashtable data = new Hashtable(2);
		data.Add("player", ( int ) player);
		data.Add("cardId", cardId);
		this.PostNotification(PinchHitFromOnDeck, data);
	}

	public void NetPinchHitFromDeck(GameControlScript.Players player)
	{
		if (isServer)
			RpcPinchHitFromDeck(player);
		else
			CmdPinchHitFromDeck(player);
	}
	[Command]
	public void CmdPinchHitFromDeck(GameControlScript.Players player)
	{
		RpcPinchHitFromDeck(player);
	}
	[ClientRpc]
	public void RpcPinchHitFromDeck(GameControlScript.Players player)
	{
		this.PostNotification(PinchHitFromDeck, player);
	}

	/// <summary>
	/// Discard flow: a wait notice followed by either DiscardOnDeckToDeck or DiscardOnDeckToDugout,
	/// each carrying only the player.
	/// </summary>
	public void NetWaitForDiscardOnDeckCard(GameControlScript.Players player)
	{
		if (isServer)
			RpcWaitForDiscardOnDeckCard(player);
		else
			CmdWaitForDiscardOnDeckCard(player);
	}
	[Command]
	public void CmdWaitForDiscardOnDeckCard(GameControlScript.Players player)
	{
		RpcWaitForDiscardOnDeckCard(player);
	}
	[ClientRpc]
	public void RpcWaitForDiscardOnDeckCard(GameControlScript.Players player)
	{
		this.PostNotification(WaitForDiscardOnDeckCard, player);
	}

	public void NetDiscardOnDeckToDeck(GameControlScript.Players player)
	{
		if (isServer)
			RpcDiscardOnDeckToDeck(player);
		else
			CmdDiscardOnDeckToDeck(player);
	}
	[Command]
	public void CmdDiscardOnDeckToDeck(GameControlScript.Players player)
	{
		RpcDiscardOnDeckToDeck(player);
	}
	[ClientRpc]
	public void RpcDiscardOnDeckToDeck(GameControlScript.Players player)
	{
		this.PostNotification(DiscardOnDeckToDeck, player);
	}

	public void NetDiscardOnDeckToDugout(GameControlScript.Players player)
	{
		if (isServer)
			RpcDiscardOnDeckToDugout(player);
		else
			CmdDiscardOnDeckToDugout(player);
	}
	[Command]
	public void CmdDiscardOnDeckToDugout(GameControlScript.Players player)
	{
		RpcDiscardOnDeckToDugout(player);
	}
	[ClientRpc]
	public void RpcDiscardOnDeckToDugout(GameControlScript.Players player)
	{
		this.PostNotification(DiscardOnDeckToDugout, player);
	}

	/// <summary>
	/// Posts the WaitForCardBuy constant, singular, even though the method name is plural.
	/// </summary>
	public void NetWaitForCardBuys(GameControlScript.Players player)
	{
		if (isServer)
			RpcWaitForCardBuys(player);
		else
			CmdWaitForCardBuys(player);
	}
	[Command]
	public void CmdWaitForCardBuys(GameControlScript.Players player)
	{
		RpcWaitForCardBuys(player);
	}
	[ClientRpc]
	public void RpcWaitForCardBuys(GameControlScript.Players player)
	{
		this.PostNotification(WaitForCardBuy, player);
	}

	/// <summary>
	/// Same shape as the cardId payloads, but the id key is purchasedCardId, so a listener that
	/// reads cardId finds nothing.
	/// </summary>
	public void NetPurchasedFreeAgent(GameControlScript.Players player, int purchasedCardId)
	{
		if (isServer)
			RpcPurchasedFreeAgent(player, purchasedCardId);
		else
			CmdPurchasedFreeAgent(player, purchasedCardId);
	}
	[Command]
	public void CmdPurchasedFreeAgent(GameControlScript.Players player, int purchasedCardId)
	{
		RpcPurchasedFreeAgent(player, purchasedCardId);
	}
	[ClientRpc]
	public void RpcPurchasedFreeAgent(GameControlScript.Players player, int purchasedCardId)
	{
		Hashtable data = new Hashtable(2);
		data.Add("player", ( int ) player);
		data.Add("purchasedCardId", purchasedCardId);
		this.PostNotification(PurchasedFreeAgent, data);
	}

	/// <summary>
	/// Pass and refuse are separate notifications with identical payloads, so only the name tells
	/// them apart.
	/// </summary>
	public void NetPassCardBuy(GameControlScript.Players player)
	{
		if (isServer)
			RpcPassCardBuy(player);
		else
			CmdPassCardBuy(player);
	}
	[Command]
	public void CmdPassCardBuy(GameControlScript.Players player)
	{
		RpcPassCardBuy(player);
	}
	[ClientRpc]
	public void RpcPassCardBuy(GameControlScript.Players player)
	{
		this.PostNotification(PassCardBuy, player);
	}

	public void NetRefuseCardBuy(GameControlScript.Players player)
	{
		if (isServer)
			RpcRefuseCardBuy(player);
		else
			CmdRefuseCardBuy(player);
	}
	[Command]
	public void CmdRefuseCardBuy(GameControlScript.Players player)
	{
		RpcRefuseCardBuy(player);
	}
	[ClientRpc]
	public void RpcRefuseCardBuy(GameControlScript.Players player)
	{
		this.PostNotification(RefuseCardBuy, player);
	}

	/// <summary>
	/// Minor-league flow: a wait notice, then SentToMinors with the card id, and finally
	/// AllBuysComplete with no payload.
	/// </summary>
	public void NetWaitForSendToMinors(GameControlScript.Players player)
	{
		if (isServer)
			RpcWaitForSendToMinors(player);
		else
			CmdWaitForSendToMinors(player);
	}
	[Command]
	public void CmdWaitForSendToMinors(GameControlScript.Players player)
	{
		RpcWaitForSendToMinors(player);
	}
	[ClientRpc]
	public void RpcWaitForSendToMinors(GameControlScript.Players player)
	{
		this.PostNotification(WaitForSendToMinors, player);
	}

	public void NetSentToMinors(GameControlScript.Players player, int cardId)
	{
		if (isServer)
			RpcSentToMinors(player, cardId);
		else
			CmdSentToMinors(player, cardId);
	}
	[Command]
	public void CmdSentToMinors(GameControlScript.Players player, int cardId)
	{
		RpcSentToMinors(player, cardId);
	}
	[ClientRpc]
	public void RpcSentToMinors(GameControlScript.Players player, int cardId)
	{
		Hashtable data = new Hashtable(2);
		data.Add("player", ( int ) player);
		data.Add("cardId", cardId);
		this.PostNotification(SentToMinors, data);
	}

	public void NetAllBuysComplete()
	{
		if (isServer)
			RpcAllBuysComplete();
		else
			CmdAllBuysComplete();
	}
	[Command]
	public void CmdAllBuysComplete()
	{
		RpcAllBuysComplete();
	}
	[ClientRpc]
	public void RpcAllBuysComplete()
	{
		this.PostNotification(AllBuysComplete);
	}

	/// <summary>
	/// Sends one player's whole deck as an int array; the ClientRpc flattens it into numbered keys.
	/// </summary>
	public void NetSyncDeck(GameControlScript.Players player, int[] deckCardIds)
	{
		if (isServer)
			RpcSyncDeck(player, deckCardIds);
		else
			CmdSyncDeck(player, deckCardIds);
	}
	[Command]
	public void CmdSyncDeck(GameControlScript.Players player, int[] deckCardIds)
	{
		RpcSyncDeck(player, deckCardIds);
	}
	[ClientRpc]
	public void RpcSyncDeck(GameControlScript.Players player, int[] deckCardIds)
	{
		// For example, deck {4, 9, 2} gives player plus deckCardId0=4, deckCardId1=9 and
		// deckCardId2=2. An empty deck leaves only the player key.
		Hashtable data = new Hashtable(2);
		data.Add("player", ( int ) player);
		for (int i = 0; i < deckCardIds.Length; i++) {
			data.Add("deckCardId" + i, deckCardIds[i]);
		}
		this.PostNotification(SyncDeck, data);
	}
	/// <summary>
	/// Carries just the player, announcing that a deck sync for that player is expected.
	/// </summary>
	public void NetWaitToSyncDeck(GameControlScript.Players player)
	{
		if (isServer)
			RpcWaitToSyncDeck(player);
		else
			CmdWaitToSyncDeck(player);
	}
	[Command]
	public void CmdWaitToSyncDeck(GameControlScript.Players player)
	{
		RpcWaitToSyncDeck(player);
	}
	[ClientRpc]
	public void RpcWaitToSyncDeck(GameControlScript.Players player)
	{
		this.PostNotification(WaitToSyncDeck, player);
	}

	/// <summary>
	/// Carries just the player and posts the payload-free wait notice for the free-agent buys.
	/// </summary>
	public void NetWaitToStartFreeAgentBuys(GameControlScript.Players player)
	{
		if (isServer)
			RpcWaitToStartFreeAgentBuys(player);
		else
			CmdWaitToStartFreeAgentBuys(player);
	}
	[Command]
	public void CmdWaitToStartFreeAgentBuys(GameControlScript.Players player)
	{
		RpcWaitToStartFreeAgentBuys(player);
	}
	[ClientRpc]
	public void RpcWaitToStartFreeAgentBuys(GameControlScript.Players player)
	{
		this.PostNotification(WaitToStartFreeAgentBuys, player);
	}

	/// <summary>
	/// Sends the host's team. The ClientRpc posts it as the boxed Teams enum, not as an int, unlike
	/// ClientTeamSelected and SyncTeams.
	/// </summary>
	public void NetRequestClientTeam(CardController.Teams hostTeam)
	{
		if (isServer)
			RpcRequestClientTeam(hostTeam);
		else
			CmdRequestClientTeam(hostTeam);
	}
	[Command]
	public void CmdRequestClientTeam(CardController.Teams hostTeam)
	{
		RpcRequestClientTeam(hostTeam);
	}
	[ClientRpc]
	public void RpcRequestClientTeam(CardController.Teams hostTeam)
	{
		this.PostNotification(RequestClientTeam, hostTeam);
	}

	/// <summary>
	/// Carries the selected team plus the preseason and expansion flags in one message.
	/// </summary>
	public void NetClientTeamSelected(CardController.Teams team, bool preseason, bool useExpansions, bool hasExpansion1, bool hasExpansion2, bool hasExpansion3)
	{
		if (isServer)
			RpcClientTeamSelected(team, preseason, useExpansions, hasExpansion1, hasExpansion2, hasExpansion3);
		else
			CmdClientTeamSelected(team, preseason, useExpansions, hasExpansion1, hasExpansion2, hasExpansion3);
	}
	[Command]
	public void CmdClientTeamSelected(CardController.Teams team, bool preseason, bool useExpansions, bool hasExpansion1, bool hasExpansion2, bool hasExpansion3)
	{
		RpcClientTeamSelected(team, preseason, useExpansions, hasExpansion1, hasExpansion2, hasExpansion3);
	}
	[ClientRpc]
	public void RpcClientTeamSelected(CardController.Teams team, bool preseason, bool useExpansions, bool hasExpansion1, bool hasExpansion2, bool hasExpansion3)
	{
		// Six entries go into a table sized for two; it grows as needed. Team is an int and the
		// flags are boxed bools.
		Hashtable data = new Hashtable(2);
		data.Add("team", ( int ) team);
		data.Add("preseason", preseason);
		data.Add("useExpansions", useExpansions);
		data.Add("hasExpansion1", hasExpansion1);
		data.Add("hasExpansion2", hasExpansion2);
		data.Add("hasExpansion3", hasExpansion3);
		this.PostNotification(ClientTeamSelected, data);
	}

	/// <summary>
	/// The message string is relayed unchanged, and every client, including the author, receives
	/// ChatSent.
	/// </summary>
	public void NetSendChat(GameControlScript.Players player, string message)
	{
		if (isServer)
			RpcSendChat(player, message);
		else
			CmdSendChat(player, message);
	}
	[Command]
	public void CmdSendChat(GameControlScript.Players player, string message)
	{
		RpcSendChat(player, message);
	}
	[ClientRpc]
	public void RpcSendChat(GameControlScript.Players player, string message)
	{
		// Player is stored as the enum itself under player, not cast to int as in the card
		// payloads.
		Hashtable data = new Hashtable(2);
		data.Add("player", player);
		data.Add("message", message);
		this.PostNotification(ChatSent, data);
	}

	/// <summary>
	/// quitPlayer is stored under the generic player key next to gameComplete, and it keeps its
	/// enum type.
	/// </summary>
	public void NetGameEnd(GameControlScript.Players quitPlayer, bool gameComplete)
	{
		if (isServer)
			RpcGameEnd(quitPlayer, gameComplete);
		else
			CmdGameEnd(quitPlayer, gameComplete);
	}
	[Command]
	public void CmdGameEnd(GameControlScript.Players quitPlayer, bool gameComplete)
	{
		RpcGameEnd(quitPlayer, gameComplete);
	}
	[ClientRpc]
	public void RpcGameEnd(GameControlScript.Players quitPlayer, bool gameComplete)
	{
		Hashtable data = new Hashtable(2);
		data.Add("player", quitPlayer);
		data.Add("gameComplete", gameComplete);
		this.PostNotification(GameEnd, data);
	}

	/// <summary>
	/// Typing start and stop are separate payload-free-shaped notices carrying only the typing
	/// player's enum.
	/// </summary>
	public void NetPlayerTyping(GameControlScript.Players typingPlayer)
	{
		if (isServer)
			RpcPlayerTyping(typingPlayer);
		else
			CmdPlayerTyping(typingPlayer);
	}
	[Command]
	public void CmdPlayerTyping(GameControlScript.Players typingPlayer)
	{
		RpcPlayerTyping(typingPlayer);
	}
	[ClientRpc]
	public void RpcPlayerTyping(GameControlScript.Players typingPlayer)
	{
		this.PostNotification(PlayerTyping, typingPlayer);
	}

	public void NetPlayerStoppedTyping(GameControlScript.Players typingPlayer)
	{
		if (isServer)
			RpcPlayerStoppedTyping(typingPlayer);
		else
			CmdPlayerStoppedTyping(typingPlayer);
	}
	[Command]
	public void CmdPlayerStoppedTyping(GameControlScript.Players typingPlayer)
	{
		RpcPlayerStoppedTyping(typingPlayer);
	}
	[ClientRpc]
	public void RpcPlayerStoppedTyping(GameControlScript.Players typingPlayer)
	{
		this.PostNotification(PlayerStoppedTyping, typingPlayer);
	}

	/// <summary>
	/// Asks for details about the given player; the reply goes out through NetPlayerInfo.
	/// </summary>
	public void NetRequestPlayerInfo(GameControlScript.Players player)
	{
		if (isServer)
			RpcRequestPlayerInfo(player);
		else
			CmdRequestPlayerInfo(player);
	}
	[Command]
	public void CmdRequestPlayerInfo(GameControlScript.Players player)
	{
		RpcRequestPlayerInfo(player);
	}
	[ClientRpc]
	public void RpcRequestPlayerInfo(GameControlScript.Players player)
	{
		this.PostNotification(RequestPlayerInfo, player);
	}

	/// <summary>
	/// Here playerHandle, playerRecord and netPlayVersion are the parameters, not this object's
	/// fields, which these methods neither read nor write.
	/// </summary>
	public void NetPlayerInfo(GameControlScript.Players player, string playerHandle, string playerRecord, int netPlayVersion)
	{
		if (isServer)
			RpcPlayerInfo(player, playerHandle, playerRecord, netPlayVersion);
		else
			CmdPlayerInfo(player, playerHandle, playerRecord, netPlayVersion);
	}
	[Command]
	public void CmdPlayerInfo(GameControlScript.Players player, string playerHandle, string playerRecord, int netPlayVersion)
	{
		RpcPlayerInfo(player, playerHandle, playerRecord, netPlayVersion);
	}
	[ClientRpc]
	public void RpcPlayerInfo(GameControlScript.Players player, string playerHandle, string playerRecord, int netPlayVersion)
	{
		// The version is published under playerNetPlayVersion, not netPlayVersion, and player
		// keeps its enum type.
		Hashtable data = new Hashtable(2);
		data.Add("player", player);
		data.Add("playerHandle", playerHandle);
		data.Add("playerRecord", playerRecord);
		data.Add("playerNetPlayVersion", netPlayVersion);
		this.PostNotification(PlayerInfo, data);
	}

	/// <summary>
	/// Carries only the player, posted as a boxed enum.
	/// </summary>
	public void NetSeriesComplete(GameControlScript.Players player)
	{
		if (isServer)
			RpcSeriesComplete(player);
		else
			CmdSeriesComplete(player);
	}
	[Command]
	public void CmdSeriesComplete(GameControlScript.Players player)
	{
		RpcSeriesComplete(player);
	}
	[ClientRpc]
	public void RpcSeriesComplete(GameControlScript.Players player)
	{
		this.PostNotification(SeriesComplete, player);
	}

	/// <summary>
	/// Clone and minor-league card ids each use a wait notice that carries only the player,
	/// followed by a player/cardId Hashtable.
	/// </summary>
	public void NetWaitForCloneCardId(GameControlScript.Players player)
	{
		if (isServer)
			RpcWaitForCloneCardId(player);
		else
			CmdWaitForCloneCardId(player);
	}
	[Command]
	public void CmdWaitForCloneCardId(GameControlScript.Players player)
	{
		RpcWaitForCloneCardId(player);
	}
	[ClientRpc]
	public void RpcWaitForCloneCardId(GameControlScript.Players player)
	{
		this.PostNotification(WaitForCloneCardId, player);
	}

	public void NetCloneCardId(GameControlScript.Players player, int cardId)
	{
		if (isServer)
			RpcCloneCardId(player, cardId);
		else
			CmdCloneCardId(player, cardId);
	}
	[Command]
	public void CmdCloneCardId(GameControlScript.Players player, int cardId)
	{
		RpcCloneCardId(player, cardId);
	}
	[ClientRpc]
	public void RpcCloneCardId(GameControlScript.Players player, int cardId)
	{
		// Player is cast to int, matching the other cardId payloads.
		Hashtable data = new Hashtable(2);
		data.Add("player", ( int ) player);
		data.Add("cardId", cardId);
		this.PostNotification(CloneCardId, data);
	}

	public void NetWaitForMinorLeagueCardId(GameControlScript.Players player)
	{
		if (isServer)
			RpcWaitForMinorLeagueCardId(player);
		else
			CmdWaitForMinorLeagueCardId(player);
	}
	[Command]
	public void CmdWaitForMinorLeagueCardId(GameControlScript.Players player)
	{
		RpcWaitForMinorLeagueCardId(player);
	}
	[ClientRpc]
	public void RpcWaitForMinorLeagueCardId(GameControlScript.Players player)
	{
		this.PostNotification(WaitForMinorLeagueCardId, player);
	}

	public void NetMinorLeagueCardId(GameControlScript.Players player, int cardId)
	{
		if (isServer)
			RpcMinorLeagueCardId(player, cardId);
		else
			CmdMinorLeagueCardId(player, cardId);
	}
	[Command]
	public void CmdMinorLeagueCardId(GameControlScript.Players player, int cardId)
	{
		RpcMinorLeagueCardId(player, cardId);
	}
	[ClientRpc]
	public void RpcMinorLeagueCardId(GameControlScript.Players player, int cardId)
	{
		// Same two keys as CloneCardId; only the notification name differs.
		Hashtable data = new Hashtable(2);
		data.Add("player", ( int ) player);
		data.Add("cardId", cardId);
		this.PostNotification(MinorLeagueCardId, data);
	}
}
