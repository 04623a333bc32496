// The host's part, in place of Unity's scene files: builds the scenes Main, Select and Game and the Resources
// prefabs with the objects, components and field values that src/ looks up. Art is named blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Holds one Sprite per art name, so every request for a name yields the same object; Start
	/// empties it so a restart makes fresh sprites.
	/// </summary>
	static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
	/// <summary>
	/// The first level of each of the seven week buttons, five levels apart.
	/// </summary>
	static readonly int[] weeks = { 1, 6, 11, 16, 21, 26, 31 };
	/// <summary>
	/// The x offset of each week button within Pages, matched to weeks by index.
	/// </summary>
	static readonly int[] weekPositions = { -1700, -1300, -900, -400, 0, 400, 1300 };

	/// <summary>Starts afresh in scene Main, with no saved progress.</summary>
	public static void Start()
	{
		// Reset also empties Engine.Scenes and PlayerPrefs, so the registrations below must come
		// after it.
		Engine.Reset();
		sprites.Clear();
		Engine.Scenes["Main"] = BuildMain;
		Engine.Scenes["Select"] = BuildSelect;
		Engine.Scenes["Game"] = BuildGame;
		// BuildOnce is not registered as a scene, so it runs once per Start; the prefabs it passes
		// to AddPrefab leave the root list, so no scene load kills them.
		Engine.Build(BuildOnce);
		Engine.Build(BuildMain);
	}

	static Sprite Art(string name)
	{
		Sprite sprite;
		if (!sprites.TryGetValue(name, out sprite)) sprites[name] = sprite = new Sprite(name);
		return sprite;
	}

	static Sprite[] Arts(string prefix, int count)
	{
		// For example, Arts("onion", 4) gives onion0 to onion3.
		return Enumerable.Range(0, count).Select(i => Art(prefix + i)).ToArray();
	}

	static GameObject Go(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		// With worldPositionStays false the local position stays at zero; a null parent leaves the
		// object a scene root.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	static GameObject Pic(string name, GameObject parent, string sprite = null, bool active = true)
	{
		GameObject go = Go(name, parent, active);
		// Without a sprite name the object's name is lower-cased, so Pic("Coin", …) shows the art
		// coin.
		go.AddComponent<Image>().sprite = Art(sprite ?? name.ToLower());
		return go;
	}

	static GameObject Drag(string name, GameObject parent, string sprite = null, bool active = true)
	{
		GameObject go = Pic(name, parent, sprite, active);
		go.AddComponent<DragMe>();
		return go;
	}

	static GameObject Btn(string name, GameObject parent, Action click)
	{
		GameObject go = Pic(name, parent);
		// onClick is assigned a plain delegate, which Commands.Tap invokes directly.
		go.AddComponent<Button>().onClick = click;
		return go;
	}

	static void Target(GameObject go)
	{
		DropMe drop = go.AddComponent<DropMe>();
		// Call this only after the object has an Image, or both fields get null.
		drop.containerImage = drop.receivingImage = go.GetComponent<Image>();
	}

	static void Label(string name, GameObject parent, string text = "")
	{
		GameObject go = Go(name, parent);
		go.AddComponent<Text>().text = text;
		go.AddComponent<Counter>();
	}

	static void Clips(GameObject go, bool playsFirst, params AnimationClip[] clips)
	{
		Animation animation = go.AddComponent<Animation>();
		animation.clips.AddRange(clips);
		// When playsFirst is false, the Animation has no default clip.
		if (playsFirst) animation.clip = clips[0];
	}

	static void BuildOnce()
	{
		SoundBase sound = new GameObject("SoundBase").AddComponent<SoundBase>();
		// Every public SoundBase field typed AudioClip gets a clip named after the field, and
		// every AudioClip[] field gets two numbered clips, or three for angry (angry0 to angry2).
		foreach (FieldInfo f in typeof(SoundBase).GetFields())
		{
			if (f.FieldType == typeof(AudioClip)) f.SetValue(sound, new AudioClip(f.Name));
			if (f.FieldType == typeof(AudioClip[])) f.SetValue(sound, Enumerable.Range(0, f.Name == "angry" ? 3 : 2).Select(i => new AudioClip(f.Name + i)).ToArray());
		}
		GameObject tips = Go("Tips", null);
		// The Tips prefab is a root Tips holding a Coin image that carries the Tips component.
		Pic("Coin", tips).AddComponent<Tips>();
		Engine.AddPrefab("Tips", tips);
		GameObject popup = Go("PopupScores", null);
		Go("Text", popup).AddComponent<Text>();
		Engine.AddPrefab("Particles/PopupScores", popup);
		GameObject gas = Go("GasLeak", null);
		gas.AddComponent<ParticleSystem>();
		gas.AddComponent<Renderer>();
		gas.AddComponent<ParticleSorting>();
		Engine.AddPrefab("Particles/GasLeak", gas);
	}

	static void AddCamera()
	{
		GameObject camera = Go("Main Camera", null);
		camera.AddComponent<Camera>();
		// This AudioListener is what EventButton.Sound switches and what Engine.Sound checks
		// before printing a sound.
		camera.AddComponent<AudioListener>();
	}

	static EventButton AddCanvas()
	{
		GameObject canvas = Go("Canvas", null);
		canvas.AddComponent<Canvas>();
		return canvas.AddComponent<EventButton>();
	}

	static void SoundButton(EventButton eventButton)
	{
		GameObject off = null;
		// The lambda captures the variable off, which is assigned once Pic returns, so a later
		// click passes the Off stripe; Off starts hidden.
		off = Pic("Off", Btn("Sound", eventButton.gameObject, () => eventButton.Sound(off)), null, false);
	}

	static void BuildMain()
	{
		AddCamera();
		EventButton eventButton = AddCanvas();
		Btn("Play", eventButton.gameObject, eventButton.SelectLevels);
		SoundButton(eventButton);
	}

	static void BuildSelect()
	{
		AddCamera();
		EventButton eventButton = AddCanvas();
		GameObject pages = Go("Pages", eventButton.gameObject);
		pages.transform.localPosition = new Vector3(1300, 0, 0);
		List<Level> levels = new List<Level>();
		for (int i = 0; i < weeks.Length; i++)
		{
			// Copying weeks[i] into num gives each click lambda its own value; capturing i would
			// make every button see its final value 7.
			int num = weeks[i];
			GameObject button = Btn("Level" + num, pages, () => eventButton.OpenLevel(num));
			button.transform.localPosition = new Vector3(weekPositions[i], 0, 0);
			GameObject stars = Go("Stars", button);
			for (int s = 1; s <= 3; s++) Pic("Star" + s, stars, "star", false);
			Pic("Lock", button, null, false);
			levels.Add(button.AddComponent<Level>());
			levels[i].num = num;
			// Each Level links to the one after it; the last one's nextLevel is left unset.
			if (i > 0) levels[i - 1].nextLevel = levels[i];
		}
		Scrolling scrolling = pages.AddComponent<Scrolling>();
		GameObject points = Go("Points", eventButton.gameObject);
		// Three nav points, with only the first lit; pointStatuses lists off before on.
		scrolling.navPoints = Enumerable.Range(1, 3).Select(i => Pic("Point" + i, points, i == 1 ? "point_on" : "point_off")).ToArray();
		scrolling.pointStatuses = new[] { Art("point_off"), Art("point_on") };
		Btn("Back", eventButton.gameObject, eventButton.MainMenu);
	}

	static GameObject Buns(EventButton eventButton, GameObject table, string name, string bun, string filling, bool animated)
	{
		GameObject buns = null;
		// As in SoundButton, the lambda reads buns only when clicked, after it has been assigned.
		buns = Btn(name, table, () => eventButton.AddBaguette(buns.transform));
		buns.AddComponent<Baguettes>();
		// Three visible bun slots, each both a drop target and draggable, with hidden sausage,
		// sauce and onion toppings whose art arrays have four, two and four entries.
		for (int i = 0; i < 3; i++)
		{
			GameObject go = Pic(bun, buns);
			if (animated) Clips(go, true, new AnimationClip("baguette", 1, false, null));
			go.AddComponent<Baguette>();
			Target(go);
			go.AddComponent<DragMe>();
			Pic("Sausage", go, filling + "0", false).AddComponent<Sausage>().stats = Arts(filling, 4);
			Pic("BaguetteSause", go, "sauce", false).AddComponent<Sauces>().sauces = new[] { Art("sauce"), Art("ketchup") };
			Pic("Onion", go, "onion0", false).AddComponent<Onion>().onionStatus = Arts("onion", 4);
		}
		return buns;
	}

	static GameObject Grill(GameObject table, string name, string piece, string art, Action<Transform> add)
	{
		GameObject grill = null;
		// The pieces start hidden, so each press of the grill reveals the next one through
		// AddSausage or AddOnion until all three show.
		grill = Btn(name, table, () => add(grill.transform));
		for (int i = 0; i < 3; i++)
		{
			GameObject go = Pic(piece, grill, art + "0", false);
			Sausage sausage = go.AddComponent<Sausage>();
			sausage.stats = Arts(art, 4);
			sausage.readylight = Pic("Ready", go, null, false);
			go.AddComponent<DragMe>();
		}
		return grill;
	}

	static GameObject Body(string name, GameObject parent)
	{
		GameObject body = Go(name, parent);
		// The head art is named after the body, e.g. student.
		Pic("Head", body, name);
		Pic("Mood", body, "mood0");
		Pic("Eyebrows", body).AddComponent<Animator>();
		Target(Pic("Bubble", body, null, false));
		return body;
	}

	static GameObject EndMenu(EventButton eventButton, string name)
	{
		GameObject menu = Go(name, eventButton.gameObject, false);
		foreach (string label in new[] { "Earned", "Needed", "Total", "DescriptionWin" }) Label(label, menu);
		Label("NextLevelText", menu, "Next Day");
		Btn("NextDay", menu, eventButton.StartNextDay);
		Btn("Levels", menu, eventButton.SelectLevels);
		Btn("Menu", menu, eventButton.MainMenu);
		return menu;
	}

	static void BuildGame()
	{
		AddCamera();
		// Every field set below is in place before any Awake or OnEnable runs, because
		// Engine.Build holds those calls back until the build returns.
		Main main = Go("Main", null).AddComponent<Main>();
		EventButton eventButton = AddCanvas();
		GameObject canvas = eventButton.gameObject;
		Pic("Background", canvas).AddComponent<BackGrounds>().images = Arts("background", 9);
		GameObject ambient = Go("Ambient", canvas);
		ambient.AddComponent<AudioSource>();
		ambient.AddComponent<Ambient>();

		GameObject table = Go("Table", canvas);
		GameObject baguettes = Buns(eventButton, table, "Baguettes", "Baguette", "sausage", true);
		GameObject burgers = Buns(eventButton, table, "Burgers", "Burger", "cutlete", false);
		Grill(table, "Sausages", "Sausage", "sausage", eventButton.AddSausage);
		// Cutletes uses AddSausage too; of the two sausage grills, only cutletes is kept, for
		// dishes.
		GameObject cutletes = Grill(table, "Cutletes", "Cutlete", "cutlete", eventButton.AddSausage);
		GameObject onions = Grill(table, "Onions", "Onion", "onion", eventButton.AddOnion);
		GameObject potatos = null;
		potatos = Btn("Potatos", table, () => eventButton.AddPotato(potatos.transform));
		Potatos fryer = Pic("CookingPotato", potatos).AddComponent<Potatos>();
		// The three Fries are draggable children of Potatos itself, beside CookingPotato, and the
		// customer template shares the same array.
		fryer.potatos = Enumerable.Range(0, 3).Select(i => Drag("Fries", potatos)).ToArray();
		GameObject sauces = Go("Sauces", table);
		Drag("Sauce", sauces);
		GameObject ketchup = Drag("Ketchup", sauces);
		GameObject drinks = Go("Drinks", canvas);
		GameObject cola = Drag("Cola", drinks);
		cola.GetComponent<DragMe>().icon = Art("cola_icon");
		GameObject juce = Drag("Juce", drinks);
		juce.GetComponent<DragMe>().icon = Art("juce_icon");
		Target(Pic("Trash", canvas));

		GameObject positions = Go("Positions", canvas);
		GameObject[] spots = Enumerable.Range(1, 3).Select(i => Go("Spot" + i, positions)).ToArray();
		// The spots sit at x −300, 0 and 300.
		for (int i = 0; i < 3; i++) spots[i].transform.localPosition = new Vector3(300 * i - 300, 6, 0);
		Go("Tips_Container", canvas);

		// Templates starts inactive, so the character and bodies built under it get no Awake,
		// Start or Update until they are copied or shown.
		GameObject templates = Go("Templates", canvas, false);
		GameObject character = Go("Character", templates);
		Character customer = character.AddComponent<Character>();
		// The template's DropMe starts disabled; Engine.Clone copies that enabled flag to each
		// copy.
		character.AddComponent<DropMe>().enabled = false;
		Clips(character, false, new AnimationClip("moving", 0.5f, true, "PlayStepSound"));
		customer.bodies = new[] { "homeless", "student", "worker", "lady", "grandpa" }.Select(n => Body(n, templates)).ToArray();
		// Customers are given the first slot of each bun stack.
		customer.burgers = new[] { baguettes.transform.GetChild(0).gameObject, burgers.transform.GetChild(0).gameObject };
		customer.drinks = new[] { cola, juce };
		customer.potato = fryer.potatos;
		customer.smiles = Arts("mood", 4);
		customer.colaIcon = Art("cola_icon");
		customer.juiceIcon = Art("juce_icon");

		Label("Timer", canvas, "02:00");
		foreach (string label in new[] { "Earn", "Goal", "DayNumber" }) Label(label, canvas);
		Btn("Pause", canvas, eventButton.Pause);
		SoundButton(eventButton);
		GameObject menuPause = Go("MenuPause", canvas, false);
		Btn("Resume", menuPause, eventButton.Pause);
		Btn("Menu", menuPause, eventButton.MainMenu);
		main.menuPlay = Go("MenuPlay", canvas);
		Label("NeededPlay", main.menuPlay);
		main.menuComplete = EndMenu(eventButton, "MenuComplete");
		main.menuGameOver = EndMenu(eventButton, "MenuGameOver");
		main.NewIngredient = Pic("NewIngredient", canvas, null, false);
		main.tipsAlert = Pic("TipsAlert", canvas);
		main.curtain = Pic("Curtain", canvas, null, false);
		main.curtain.AddComponent<Curtain>();
		// The open clip plays first; the strings opened and closed name Curtain's methods.
		Clips(main.curtain, true, new AnimationClip("curtain_open", 1, false, "opened"), new AnimationClip("curtain_close", 1, false, "closed"));

		main.characterPositions = spots;
		main.characterPrefab = character;
		main.dishes = new[] { baguettes, burgers, cutletes, cola, potatos, juce, onions, ketchup };
		main.levelsNames = Enumerable.Range(1, 7).Select(i => "Week " + i).ToArray();
		// One target per day index 0 to 45: the goal is 30 + 10 × day, so day 0 needs 30 and day
		// 45 needs 480; angryspeed is 6 throughout.
		main.targets = Enumerable.Range(0, 46).Select(day => new TargetLevel { goal = 30 + 10 * day, angryspeed = 6 }).ToArray();
	}
}
