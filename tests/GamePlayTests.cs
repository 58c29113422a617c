// The game scene: a vs-AI game built by the host starts with the human's first free-agent buy round.
using System.Linq;
using UnityEngine;
using Xunit;
using Players = GameControlScript.Players;

public class GamePlayTests : SceneTest
{
	[Fact]
	public void VsAIGameWaitsForTheHumansFirstFreeAgentBuy()
	{
		NewGame(GameTypeButton.GameTypes.SoloAI, 1, 6, true);

		var game = Find<GameControlScript>();
		Assert.Equal(GameControlScript.GameStates.FreeAgentBuy1, game.gameState);
		Assert.Equal((Players.Player1, Players.Player1, Players.Player2), (game.activeTeam, game.visitingTeam, game.homeTeam));
		Assert.Equal(CameraController.Display.FreeAgent, Obj("mainCamera").GetComponent<CameraController>().displayShown);
		int[] Ids(string zone) => Obj(zone).GetComponentsInChildren<MonoBehaviour>()
			.Select(b => b.GetType().GetField("cardId")?.GetValue(b)).OfType<int>().ToArray();
		var boston = Ids("player1TeamDeck").Concat(Ids("freeAgentBuyDeck")).OrderBy(id => id);
		Assert.Equal(Enumerable.Range(31, 15), boston);   // six of the human's cards dealt to the buy deck
		Assert.Equal(6, Ids("freeAgentBuyDeck").Length);
		Assert.Equal(Enumerable.Range(46, 15), Ids("player2TeamDeck").OrderBy(id => id));   // the computer's deck untouched
		Assert.All(Ids("freeAgentHand"), id => Assert.InRange(id, 61, 120));
		Assert.Equal(6, Ids("freeAgentHand").Length);
		var dictionary = Find<CardDictionaryController>();
		int points = Ids("freeAgentBuyDeck").Sum(dictionary.GetValue);
		Assert.Equal(points, Find<FreeAgentBuyPointPromptController>().pointsToSpend);
		Assert.Contains($"freeAgentBuyPointPromptText: You have {points} buy points left to spend.", Screen());
		Assert.Contains("  home/visitor indicator player1HomeVisIndicator: bostonVisitor", Screen());
		Assert.False(Obj("testPanel").activeSelf);   // the AI checks only with AI_TEST_PANEL set

		// The human buys the cheapest free agent by dragging it onto the purchased deck.
		int cheapest = Ids("freeAgentHand").OrderBy(dictionary.GetCost).First();
		Do($"drag {Obj("freeAgentHand").GetComponent<FreeAgentHandController>().GetCard(cheapest).name} purchasedPlayerDeck");
		Assert.Equal(new[] { cheapest }, Ids("purchasedPlayerDeck"));
		Assert.Equal(points - dictionary.GetCost(cheapest), Find<FreeAgentBuyPointPromptController>().pointsToSpend);
		Assert.Empty(Runtime.Errors);
	}
}
