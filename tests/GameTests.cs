// One test a job of shared/jobs.md, then the rules the jobs rest on. Each loads the scenes through example/'s
// code and plays with the typed commands' calls. The game keeps static state, so the tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Loads day `day` by writing it into OpenLevel before the Game scene loads; the later label
	/// checks rely on this, such as Day(4) showing Thursday. The step and the one-second wait let
	/// the scene start before a test acts.
	/// </summary>
	static void Day(int day)
	{
		Scenes.Start();
		PlayerPrefs.SetInt("OpenLevel", day);
		Application.LoadLevel("Game");
		Engine.Step();
		Commands.Wait(1);
	}

	/// <summary>
	/// A path counts as shown when Commands.Find gives non-null. Label and Sprite do the same
	/// lookup and read its Text or Image, so they fail on a missing path.
	/// </summary>
	static bool Shown(string path)
	{
		return Commands.Find(path) != null;
	}

	static string Label(string path)
	{
		return Commands.Find(path).GetComponent<Text>().text;
	}

	static string Sprite(string path)
	{
		return Commands.Find(path).GetComponent<Image>().sprite.name;
	}

	/// <summary>
	/// Captures everything written to the console while play runs, such as the "sound: NAME" lines
	/// from AudioSource and the ad lines, so that tests can look for them.
	/// </summary>
	static string Output(Action play)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			play();
		}
		finally
		{
			// Restored in finally so that a failing play does not leave later tests writing into
			// this writer.
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>
	/// Taps a grill to start an item, lets it cook, and returns the item's first child through its
	/// Sausage component. The Onions grill also returns a Sausage, which the onion test reads
	/// currentStatus from.
	/// </summary>
	static Sausage Cook(string grill, float seconds)
	{
		Commands.Tap("Canvas/Table/" + grill);
		Commands.Wait(seconds);
		return Commands.Find("Canvas/Table/" + grill).transform.GetChild(0).GetComponent<Sausage>();
	}

	/// <summary>Day 1: a sausage grilled for the given time goes on a bun, and the bun to the first customer.</summary>
	static Character ServeFirstCustomer(float cooking)
	{
		Day(1);
		Cook("Sausages", cooking);
		// Taken before the serve so that later asserts keep following this same customer.
		Character customer = GameObject.Find("Character(Clone)").GetComponent<Character>();
		Commands.Tap("Canvas/Table/Baguettes");
		Commands.Drag("Canvas/Table/Sausages/Sausage", "Canvas/Table/Baguettes/Baguette");
		// The bun is made by the tap, filled by the first drag and handed over by the second.
		Commands.Drag("Canvas/Table/Baguettes/Baguette", "Character(Clone)");
		return customer;
	}

	[Fact]
	public void MainMenuOpensTheLevelSelectAndTurnsSoundOffAndOn()
	{
		Scenes.Start();
		Commands.Tap("Sound");
		Commands.Tap("Sound");
		// Two taps leave sound off: the preference is 0, the main camera's AudioListener is
		// disabled and the Off child shows. A third tap enables the listener again.
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
		Assert.True(Shown("Sound/Off"));
		Commands.Tap("Sound");
		Assert.True(Camera.main.GetComponent<AudioListener>().enabled);
		Assert.Contains("ad: interstitial requested", Output(() => Commands.Tap("Play")));
		Assert.True(Shown("Canvas/Pages/Level1"));
	}

	[Fact]
	public void LevelSelectShowsStarsLocksWeeksSwipesAndOpensADay()
	{
		Scenes.Start();
		// With preference "1" at 5, day 1 shows its third star, day 6 is unlocked and day 11 stays
		// locked.
		PlayerPrefs.SetInt("1", 5);
		Commands.Tap("Play");
		Commands.Wait(0.1f);
		Assert.True(Shown("Level1/Stars/Star3"));
		Assert.False(Shown("Level6/Lock"));
		Assert.True(Shown("Level11/Lock"));
		// Tapping a locked day leaves the level select open.
		Commands.Tap("Level11");
		Assert.True(Shown("Canvas/Pages"));
		Commands.Drag("Canvas/Pages", "Canvas/Pages/Level1");
		Commands.Wait(1);
		Assert.Equal("point_on", Sprite("Points/Point2"));
		Assert.Equal(0, Commands.Find("Pages").transform.localPosition.x);
		Commands.Tap("Level6");
		Commands.Wait(0.1f);
		Assert.Equal(6, Main._Instance.CurrentLevel);
	}

	[Fact]
	public void ADayStartsWithItsGoalDishesCurtainAndLabels()
	{
		Day(2);
		Assert.Equal("You need to make: $50", Label("MenuPlay/NeededPlay"));
		Assert.True(Shown("NewIngredient"));
		Assert.True(Shown("Drinks/Cola"));
		Assert.False(Shown("Table/Burgers"));
		// With Day's one second added, four seconds in, the menu, the new-dish popup and the
		// curtain have all gone.
		Commands.Wait(3);
		Assert.False(Shown("MenuPlay"));
		Assert.False(Shown("NewIngredient"));
		Assert.False(Shown("Curtain"));
		Assert.Equal("Week 1 - Tuesday!", Label("DayNumber"));
		Assert.Equal("Goal: $50", Label("Goal"));
		Assert.Equal("$0", Label("Earn"));
		Assert.Equal("01:57", Label("Timer"));
		Assert.Equal("background0", Sprite("Background"));
	}

	[Fact]
	public void CustomersOrderGetAngryAndLeaveWithoutPaying()
	{
		Day(1);
		// Mood goes from mood1 at 10 s to mood3 at 22 s, with the angry sound and a GasLeak child.
		// At 28.5 s the bubble is hidden, and by 34.5 s the customer is gone without leaving a
		// coin.
		Commands.Wait(4);
		GameObject customer = GameObject.Find("Character(Clone)");
		Transform bubble = customer.transform.GetChild(0).Find("Bubble");
		Assert.True(bubble.gameObject.activeSelf);
		Assert.True(bubble.Find("Baguette").Find("Sausage").gameObject.activeSelf);
		Image mood = customer.transform.GetChild(0).Find("Mood").GetComponent<Image>();
		Commands.Wait(6);
		Assert.Equal("mood1", mood.sprite.name);
		string sounds = Output(() => Commands.Wait(12));
		Assert.Equal("mood3", mood.sprite.name);
		Assert.Contains("sound: angry", sounds);
		Assert.NotNull(customer.transform.Find("GasLeak(Clone)"));
		Commands.Wait(6.5f);
		Assert.False(bubble.gameObject.activeSelf);
		Commands.Wait(6);
		// Compared with == rather than Assert.Null, which checks only the reference; any equality
		// operator defined for the engine's objects applies only through ==.
		Assert.True(customer == null);
		Assert.Null(GameObject.Find("Tips"));
	}

	[Fact]
	public void GrillCooksToReadyThenBurnsAndTheFryerTurnsOutFries()
	{
		Day(3);
		// Traced: 4.5 s gives status 1; at 8.5 s the done sound plays, the status is 2 and the
		// ready light is on; at 16.5 s the status is 3, the sprite is sausage3 and the light is
		// off.
		Sausage sausage = Cook("Sausages", 4.5f);
		Assert.Equal(1, sausage.currentStatus);
		Assert.Contains("sound: done", Output(() => Commands.Wait(4)));
		Assert.Equal(2, sausage.currentStatus);
		Assert.True(sausage.readylight.activeSelf);
		Commands.Wait(8);
		Assert.Equal(3, sausage.currentStatus);
		Assert.Equal("sausage3", sausage.GetComponent<Image>().sprite.name);
		Assert.False(sausage.readylight.activeSelf);
		Commands.Tap("Table/Potatos");
		Assert.True(Shown("Potatos/CookingPotato"));
		Commands.Wait(5);
		Assert.False(Shown("Potatos/CookingPotato"));
		// The fryer's five seconds give three draggable items, so trashing one portion elsewhere
		// still leaves fries shown.
		Assert.Equal(3, Commands.Find("Table/Potatos").GetComponentsInChildren<DragMe>(false).Length);
	}

	[Fact]
	public void BunsTakeFillingsByTapThenTapDragAndDoubleTap()
	{
		Day(6);
		Cook("Sausages", 8);
		Commands.Tap("Baguettes");
		// Tap the sausage, then tap the bun. The sauce and the half-done onion (status 1) go on by
		// drag.
		Commands.Tap("Sausages/Sausage");
		Commands.Tap("Baguettes/Baguette");
		Commands.Drag("Sauce", "Baguettes/Baguette");
		Sausage onion = Cook("Onions", 4.5f);
		Assert.Equal(1, onion.currentStatus);
		Commands.Drag("Onions/Onion", "Baguettes/Baguette");
		Commands.Wait(0.1f);
		Transform bun = Commands.Find("Baguettes/Baguette").transform;
		Assert.Equal(2, bun.Find("Sausage").GetComponent<Sausage>().currentStatus);
		Assert.Equal("sauce", bun.Find("BaguetteSause").GetComponent<Image>().sprite.name);
		Assert.Equal(1, bun.Find("Onion").GetComponent<Onion>().currentStatus);
		Assert.False(Shown("Sausages/Sausage"));
		Assert.False(Shown("Onions/Onion"));

		Cook("Cutletes", 8);
		Commands.Tap("Burgers");
		// Double taps: each second tap puts the cutlet, and then the onion, on the burger.
		Commands.Tap("Cutletes/Cutlete");
		Commands.Tap("Cutletes/Cutlete");
		Cook("Onions", 0.1f);
		Commands.Tap("Onions/Onion");
		Commands.Tap("Onions/Onion");
		Transform burger = Commands.Find("Burgers/Burger").transform;
		Assert.Equal(2, burger.Find("Sausage").GetComponent<Sausage>().currentStatus);
		Assert.True(burger.Find("Onion").gameObject.activeSelf);
	}

	[Fact]
	public void AFullOrderLeavesATipAndTheCustomerWalksOff()
	{
		Character customer = ServeFirstCustomer(8);
		int smile = customer.Smile;
		Commands.Wait(0.5f);
		Assert.False(customer.transform.GetChild(0).Find("Bubble").gameObject.activeSelf);
		Assert.False(Shown("Baguettes/Baguette"));
		// A full order on an 8-second sausage pays a coin of 14 to 24. The customer is still there
		// 6 s later, and Smile stays as it was.
		Assert.InRange(Commands.Find("Tips/Coin").GetComponent<Tips>().amount, 14, 24);
		Commands.Wait(6);
		Assert.True(customer != null);
		Commands.Wait(14);
		Assert.Equal(smile, customer.Smile);
	}

	[Fact]
	public void TappingTheCoinShowsItsAmountAndAddsItToEarn()
	{
		ServeFirstCustomer(8);
		int amount = Commands.Find("Tips/Coin").GetComponent<Tips>().amount;
		Commands.Tap("Coin");
		// The popup shows the coin's amount; half a second later that amount is in earn and the
		// Tips object has gone.
		Assert.Equal("$" + amount, Label("PopupScores(Clone)/Text"));
		Commands.Wait(0.5f);
		Assert.Equal(amount, Main._Instance.earn);
		Assert.False(Shown("Tips"));
	}

	[Fact]
	public void TrashCostsThreeForABunTwoForAFillingAndNothingForDrinksAndFries()
	{
		Day(3);
		Commands.Tap("Baguettes");
		// Trash costs: a bun costs 3 and a sausage 2, while fries and cola cost nothing, giving -5
		// in all.
		Commands.Drag("Baguettes/Baguette", "Trash");
		Assert.Equal("-$3", Label("PopupScores(Clone)/Text"));
		Cook("Sausages", 0.1f);
		Commands.Drag("Sausages/Sausage", "Trash");
		Cook("Potatos", 5);
		Commands.Drag("Potatos/Fries", "Trash");
		Commands.Drag("Drinks/Cola", "Trash");
		Assert.Equal(-5, Main._Instance.earn);
		Assert.False(Shown("Baguettes/Baguette"));
		Assert.True(Shown("Potatos/Fries"));
	}

	[Fact]
	public void AWonFridaySavesTheNextDayStarsAndTotalAndALossSaysAgain()
	{
		Day(5);
		Commands.Key(KeyCode.Q);
		string output = Output(() =>
		{
			// Key W ends the day as won and L as lost, going by the menus asserted after each. A
			// win on day 5 moves OpenLevel to 6; a loss on day 6 keeps it at 6.
			Commands.Key(KeyCode.W);
			Commands.Wait(1.1f);
		});
		Assert.Contains("ad: interstitial requested", output);
		Assert.Equal("Earned: $160", Label("MenuComplete/Earned"));
		Assert.Equal("Needed: $80", Label("MenuComplete/Needed"));
		Assert.Equal("Total: $160", Label("MenuComplete/Total"));
		Assert.Equal("A Successful Day!", Label("MenuComplete/DescriptionWin"));
		Assert.Equal(6, PlayerPrefs.GetInt("OpenLevel"));
		Assert.Equal(2, PlayerPrefs.GetInt("1"));

		Commands.Tap("NextDay");
		Commands.Tap("Level6");
		Commands.Wait(1);
		Commands.Key(KeyCode.L);
		Commands.Wait(1.1f);
		Assert.Equal("Again", Label("MenuGameOver/NextLevelText"));
		Assert.Equal("You made not enough...", Label("MenuGameOver/DescriptionWin"));
		Assert.Equal(6, PlayerPrefs.GetInt("OpenLevel"));
	}

	[Fact]
	public void AfterTheDayComeTheNextDayTheSameDayTheLevelSelectOrTheMenu()
	{
		Day(4);
		Commands.Key(KeyCode.W);
		Commands.Wait(1.1f);
		// NextDay after a win on Thursday gives Friday; after a loss it replays Friday; after a
		// win on Friday it opens the level select.
		Commands.Tap("NextDay");
		Commands.Wait(0.1f);
		Assert.Equal("Week 1 - Friday!", Label("DayNumber"));
		Commands.Key(KeyCode.L);
		Commands.Wait(1.1f);
		Commands.Tap("NextDay");
		Commands.Wait(0.1f);
		Assert.Equal("Week 1 - Friday!", Label("DayNumber"));
		Commands.Key(KeyCode.W);
		Commands.Wait(1.1f);
		Commands.Tap("NextDay");
		Assert.True(Shown("Canvas/Pages"));
		Commands.Tap("Level1");
		Commands.Wait(1);
		Commands.Key(KeyCode.L);
		Commands.Wait(1.1f);
		// From the game-over menu, Levels opens the level select and Back leads on to the main
		// menu's Play.
		Commands.Tap("MenuGameOver/Levels");
		Assert.True(Shown("Canvas/Pages"));
		Commands.Tap("Back");
		Assert.True(Shown("Canvas/Play"));
	}

	[Fact]
	public void PauseStopsTheDayAndSoundTurnsOffInTheGame()
	{
		Day(1);
		Commands.Wait(2);
		Commands.Tap("Pause");
		Assert.True(Shown("MenuPause"));
		// Five paused seconds leave the clock at 01:58, and it moves again after Resume.
		Commands.Wait(5);
		Assert.Equal("01:58", Label("Timer"));
		Commands.Tap("Resume");
		Assert.False(Shown("MenuPause"));
		Commands.Wait(1);
		Assert.Equal("01:56", Label("Timer"));
		Commands.Tap("Canvas/Sound");
		Commands.Tap("Canvas/Sound");
		Assert.True(Shown("Canvas/Sound/Off"));
		// With sound off, tapping Pause prints nothing, not even a sound line.
		Assert.Equal("", Output(() => Commands.Tap("Canvas/Pause")));
	}

	[Fact]
	public void DishesOpenByDayWithTheirPopupAndTheDayIsNamedByWeekAndWeekday()
	{
		Day(1);
		Assert.True(Shown("Table/Baguettes"));
		Assert.False(Shown("Drinks/Cola"));
		Assert.False(Shown("NewIngredient"));
		Day(4);
		Assert.True(Shown("Table/Burgers"));
		Assert.True(Shown("Table/Cutletes"));
		Assert.True(Shown("NewIngredient"));
		Assert.False(Shown("Table/Onions"));
		Assert.Equal("Week 1 - Thursday!", Label("DayNumber"));
		Day(11);
		Assert.True(Shown("Drinks/Juce"));
		Assert.True(Shown("Sauces/Ketchup"));
		Assert.True(Shown("NewIngredient"));
		// The labels fit five days a week: day 11 is (11-1)/5 = 2 whole weeks in, so week 3, and
		// the remainder 0 makes it Monday.
		Assert.Equal("Week 3 - Monday!", Label("DayNumber"));
		Assert.Equal("background2", Sprite("Background"));
	}

	[Fact]
	public void ABunWithASausageNotYetDoneEarnsATipOfOne()
	{
		// 4.5 s leaves the sausage at status 1, and a bun with it earns a coin of just 1.
		ServeFirstCustomer(4.5f);
		Assert.Equal(1, Commands.Find("Tips/Coin").GetComponent<Tips>().amount);
	}

	[Fact]
	public void AtTimeOverTheDayWaitsForTheCoinsLeft()
	{
		ServeFirstCustomer(8);
		// 125 s runs past the two-minute clock, yet the day stays in WaitForTips until the coin
		// left on the table is tapped; only then does it reach GameOver.
		Commands.Wait(125);
		Assert.Equal("00:00", Label("Timer"));
		Assert.Equal(GameState.WaitForTips, Main.gameState);
		Commands.Tap("Coin");
		Commands.Wait(40);
		Assert.Equal(GameState.GameOver, Main.gameState);
		Assert.True(Shown("MenuGameOver"));
	}
}
