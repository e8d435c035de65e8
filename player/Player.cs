// The start: the host's part of the Unity player. It loads the scenes with their scripts, runs the
// frames and passes typed commands in; the screen is printed as text.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Player
{
	// The scripts each scene holds on its UI Root, as the scenes were saved, the scene's own first.
	public static readonly Dictionary<string, Type[]> Scenes = new Dictionary<string, Type[]>
	{
		["SceneSplash"] = new[] { typeof(SplashScene) },
		["SceneLogin"] = new[] { typeof(LoginScene) },
		["SceneGames"] = new[] { typeof(GamesScene) },
		["SceneTables"] = new[] { typeof(TablesScene) },
		["SceneSlotRoom"] = new[] { typeof(SlotRoomSene) },
		["SceneSlotMachine"] = new[] { typeof(GameSlotMachine), typeof(GroupLineDemo) },
		["SceneSlotMachineCandyCrush"] = new[] { typeof(SlotMachineCandy), typeof(GroupLineDemo) },
		["SceneNews"] = new[] { typeof(NewsScene) },
		["SceneNewsDetail"] = new[] { typeof(NewsDetailScene) },
		// The table scenes: GameScriptFactory adds or enables the table script of the game code.
		["SceneGame4"] = new[] { typeof(GameScriptFactory) },
		["ScenePokerGame9"] = new[] { typeof(GameScriptFactory), typeof(GameXito), typeof(GamePoker9) },
		["SceneGame3CayChuong"] = new[] { typeof(GameBacayChuong), typeof(GameScriptFactory) },
		["SceneGameBlackjack"] = new[] { typeof(GameBlackjack), typeof(GameScriptFactory) },
		["SceneGameSpinBlackjack"] = new[] { typeof(GameSpinBlackjack), typeof(GameScriptFactory) },
		["SceneGameRoulette"] = new[] { typeof(RouletteScene), typeof(GameScriptFactory) },
		["SceneGameXocdia"] = new[] { typeof(GameXocdia), typeof(GameScriptFactory) },
	};

	// Scripts saved disabled, which the code enables.
	static readonly Type[] SavedDisabled = { typeof(GameXito), typeof(GamePoker9) };

	// The objects of the table scenes that the scripts find by name.
	static readonly string[] Table = { "GameBottomMenu", "GameBottomDefaultChat", "LabelTableInfo", "GameTopMenu", "PanelPopup/AnchorLeft", "PanelPopup/AnchorRight" };
	static readonly string[] Table4 = Table.Concat(new[] { "Avatar6h", "Avatar3h", "Avatar12h", "Avatar9h", "CardLeft3h", "CardLeft12h", "CardLeft9h",
		"Point3H", "Point12H", "Point9H", "Point6H", "CardPhomLeft", "Hu" }).ToArray();
	static string[] Table9(int seats) => Table.Concat(Enumerable.Range(0, seats).Select(i => "Avatar" + i)).ToArray();
	// The gates of a betting board (BetActionScript on goGrpBet), in order.
	static IEnumerable<string> Gates(int n) => Enumerable.Range(0, n).Select(i => "goGrpBet/Gate" + i);

	// Objects of the saved scenes, under UI Root, that the scripts find by name.
	public static readonly Dictionary<string, string[]> SceneObjects = new Dictionary<string, string[]>
	{
		["SceneSplash"] = new[] { "AnchorTopLeft/LabelPhones", "AnchorTopLeft/LabelVersion" },
		["SceneGames"] = new[] { "Scroll View", "SpriteAvatar" },
		["SceneTables"] = new[] { "Label Game", "Scroll View" },
		["SceneGame4"] = Table4,
		["ScenePokerGame9"] = Table.Append("PanelAvatar").ToArray(),
		["SceneGame3CayChuong"] = Table9(9).Concat(Enumerable.Range(1, 8).Select(i => "BoxPrivateBet" + i)).ToArray(),
		["SceneGameBlackjack"] = Table9(3),
		["SceneGameSpinBlackjack"] = Table9(3),
		["SceneGameRoulette"] = Table9(5).Concat(Gates(23)).ToArray(),
		["SceneGameXocdia"] = Table9(9).Concat(Gates(6)).ToArray(),
		["SceneSlotRoom"] = new[] { "SlotMachine1", "SlotMachine2", "SlotMachine3" },
		["SceneSlotMachine"] = Names("BtnLine", 20).Concat(Names("Reel", 5)).ToArray(),
		["SceneSlotMachineCandyCrush"] = new[] { "GroupX/X1", "GroupX/X2", "GroupX/X3", "GroupX/X5", "PanelHUD" }.Concat(Names("BtnLine", 20)).Concat(Names("Reel", 5)).ToArray(),
	};

	// Saved lists of a scene script's fields: the objects under UI Root they hold, in order.
	public static readonly Dictionary<string, (string field, string[] names)[]> SceneLists = new Dictionary<string, (string, string[])[]>
	{
		["SceneSlotMachine"] = new[] { ("lstGoSlot", Names("Reel", 5)) },
		["SceneSlotMachineCandyCrush"] = new[] { ("lstGoSlot", Names("Reel", 5)) },
	};

	// Saved paths of the objects behind scripts' fields (below the script's object), where the scripts
	// also find them by name or the prefab holds them elsewhere.
	public static readonly (Type script, string field, string path)[] FieldPaths =
	{
		(typeof(LoginScene), "goUsername", "TextFieldUsername"), (typeof(LoginScene), "goPassword", "TextFieldPassword"),
		(typeof(PanelTopUp), "goInputId", "Box/MainTransfer/GroupTransfer/InputIdReceive"), (typeof(PanelTopUp), "goInputReId", "Box/MainTransfer/GroupTransfer/InputReIdReceive"),
		(typeof(PanelTopUp), "goCardCodeXu", "goGroupXu/InputCardCode/Label"), (typeof(PanelTopUp), "goCardSeriesXu", "goGroupXu/InputCardSeries/Label"),
		(typeof(PanelTopUp), "goCardGiftcode", "goGroupGiftcode/InputGiftcode/Label"),
		(typeof(SymbolSpinScript), "goSymbol", "Symbol"),
		(typeof(HomeMessageScript), "goText", "PanelClip/LabelText"),
	};

	// Prefab roots whose script the code does not add itself (it reaches them through a base class).
	public static readonly Dictionary<string, Type> Prefabs = new Dictionary<string, Type>
	{
		["PanelMyInfo"] = typeof(PanelMyInfoScript),
		["PanelMessage"] = typeof(PanelMessageScript),
		["VQMM/PanelVQMM"] = typeof(VQMMScript),
		["PanelRecoverPwd"] = typeof(PanelRecoverPwd),
		["SlotMachine/PanelVinhdanh"] = typeof(PanelVinhdanh),
		["SlotMachine/PanelListLeague"] = typeof(PanelListAllLeague),
		["SlotMachine/PanelListTicket"] = typeof(PanelListTicket),
		["Candy/PanelCandyVinhdanh"] = typeof(PanelVinhdanh),
		["Popup/PanelTop100"] = typeof(PanelTop100),
		["PanelChangePwd"] = typeof(PanelChangePwd),
		["PanelMission"] = typeof(PanelMission),
		["PanelFeedback"] = typeof(PanelFeedback),
		["PanelUpdatePhone"] = typeof(PanelUpdatePhone),
	};

	// Prefab children that hold scripts, as the prefabs were saved (hidden ones start hidden).
	public static readonly (string prefab, string path, bool hidden, Type[] scripts)[] PrefabChildren =
	{
		("MiniGame/PanelButtonMiniGame", "ButtonMiniGame", false, new[] { typeof(ButtonMiniGameScript), typeof(DragButtonMiniGame) }),
		("MiniGame/PanelButtonMiniGame", "PanelSelectMiniGame", true, new[] { typeof(PanelSelectMiniGame) }),
	};

	// Objects of prefabs that the scripts find by path with GameObject.Find.
	public static readonly Dictionary<string, string[]> PrefabObjects = new Dictionary<string, string[]>
	{
		["PanelTaiXiu"] = new[] { "LabelTotalMoneyTai", "LabelTotalMoneyXiu", "LabelTotalPeopleTai", "LabelTotalPeopleXiu", "LabelMyMoneyTai", "LabelMyMoneyXiu",
			"LabelPercentTai", "LabelPercentXiu", "LabelSession", "BoxHistory", "PanelMoney" }.Select(n => "GameTaiXiu/Box/" + n).ToArray(),
		["PanelMiniPoker"] = new[] { "Box/PanelMoney" },
		["PanelBaucua"] = new[] { "Box/PanelMoney" },
		["PanelConfirmBox"] = new[] { "Box/LabelTitle", "Box/LabelContent" },
	};

	// The fade a popup's ClosePopup plays, where it is not its Box's ("" = the popup's own).
	static readonly Dictionary<Type, string> Fades = new Dictionary<Type, string>
	{
		[typeof(PanelTaiXiu)] = "GameTaiXiu/Box",
		[typeof(TaixiuHistoryBoard)] = "",
	};

	// Name1 .. NameN.
	static string[] Names(string name, int n) => Enumerable.Range(1, n).Select(i => name + i).ToArray();

	public const string FirstScene = "SceneSplash";
	static string scene = "";
	static GameObject root;

	// Fills the engine's asset table and its folders; call once before the first scene.
	public static void Setup(string dataPath, string assetsPath)
	{
		Application.persistentDataPath = dataPath;
		Application.streamingAssetsPath = assetsPath;
		AssetTable.Scenes.Clear();
		AssetTable.Prefabs.Clear();
		AssetTable.Parts.Clear();
		AssetTable.Fields.Clear();
		foreach (var (script, field, path) in FieldPaths) AssetTable.Fields[(script.GetField(field).DeclaringType, field)] = path;
		foreach (var s in Scenes) foreach (var t in s.Value) AssetTable.Scene(s.Key, "UI Root", t, !SavedDisabled.Contains(t));
		foreach (var s in SceneObjects) foreach (var path in s.Value) AssetTable.Scene(s.Key, "UI Root/" + path, null);
		foreach (var p in Prefabs) AssetTable.Prefab(p.Key, p.Value);
		foreach (var c in PrefabChildren) AssetTable.Part(c.prefab, c.path, c.hidden, c.scripts);
		foreach (var p in PrefabObjects) foreach (var path in p.Value) AssetTable.Part(p.Key, path, false);
	}

	// Prefabs saved with a tag.
	static readonly (string prefab, string tag)[] Tags = { ("PopChat6H", "CHAT"), ("PopChat9H", "CHAT"), ("PopChat12H", "CHAT"), ("PopChat3H", "CHAT") };

	static void Link(List<EventDelegate> list, EventDelegate.Callback call) { if (list.Count == 0) list.Add(new EventDelegate(call)); }

	// Saved links: a poker seat's PanelSit sits down (hidden seats too); the fade a popup prefab's
	// ClosePopup plays tells the popup when it is done; the table's top menu tells GameScriptFactory when
	// its slide is done; the xoc dia bowl's move tells XocdiaVIew; the lobby's home line's label and the
	// banner's tween call their OnMoveDone.
	static void Wire()
	{
		foreach (var r in UnityHost.Roots)
			foreach (var b in r.GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (b is AvatarPokerScript seat) { Link(seat.transform.Find("PanelSit").GetComponent<UIButton>().onClick, seat.ClickSitDown); continue; }
				if (!b.gameObject.activeInHierarchy) continue;
				switch (b)
				{
					case PopupBase popup: Link(popup.transform.Find(Fades.TryGetValue(popup.GetType(), out var path) ? path : "Box").GetComponent<TweenAlpha>().onFinished, popup.OnAlphaDone); break;
					case GameScriptFactory factory: Link(factory.goMenu.GetComponent<TweenPosition>().onFinished, factory.OnMenuMonveDone); break;
					case GameXocdia table: var bowl = table.goXocdia.GetComponent<XocdiaVIew>(); Link(bowl.GetComponent<TweenPosition>().onFinished, bowl.onTranslateDone); break;
					case HomeMessageScript line: Link(line.goText.GetComponent<TweenPosition>().onFinished, line.OnMoveDone); break;
					case PanelMarqueeText banner: Link(banner.GetComponent<TweenPosition>().onFinished, banner.OnMoveDone); break;
				}
			}
	}

	public static void Start(string name = FirstScene)
	{
		UnityHost.Reset();
		foreach (var t in Tags) ((GameObject)Resources.Load(t.prefab)).tag = t.tag;
		Load(name);
	}

	static void Load(string name)
	{
		UnityHost.LoadScene(name);
		Loaded();
	}

	// A scene that has just been built (or built again), before its scripts start.
	static void Loaded()
	{
		scene = Application.loadedLevelName;
		root = UnityHost.Roots.FirstOrDefault(r => r.name == "UI Root");
		if (!AssetTable.Scenes.ContainsKey(scene))
		{
			Console.WriteLine("[scene] " + scene + " has no scripts in this build: it loads empty");
			return;
		}
		Console.WriteLine("[scene] " + scene);
		if (SceneLists.TryGetValue(scene, out var lists))
			foreach (var l in lists) foreach (var n in l.names) ((System.Collections.IList)Scenes[scene][0].GetField(l.field).GetValue(root.GetComponent(Scenes[scene][0]))).Add(root.transform.Find(n).gameObject);
		// The lobby's poker button (in GamesScene's goGame) carries its saved id, BUTTON_GAME_POKER.
		if (scene == "SceneGames") root.GetComponent<GamesScene>().goGame.transform.Find("PanelAllGame/ScrollGames/ButtonPoker").GetComponent<ButtonBaseScript>().buttonId = 9;
	}

	// One frame; reports a scene that the scripts loaded.
	public static void Frame(float dt = -1)
	{
		UnityHost.Frame(dt);
		Wire();
		if (Application.loadedLevelName != scene || !ReferenceEquals(root, UnityHost.Roots.FirstOrDefault(r => r.name == "UI Root"))) Loaded();
	}

	// Runs frames for the given seconds of real time, about 30 a second.
	public static void Run(double seconds)
	{
		var clock = Stopwatch.StartNew();
		do
		{
			Frame();
			Thread.Sleep(33);
		} while (clock.Elapsed.TotalSeconds < seconds && !UnityHost.QuitRequested);
	}

	// A live object by its path: the first part may stand anywhere, each next one is a child of the
	// one before; "Name#2" is the second object so named.
	public static GameObject Find(string path)
	{
		var at = UnityHost.Roots.Where(r => r.activeSelf).SelectMany(r => r.GetComponentsInChildren<Transform>()).Select(t => t.gameObject);
		GameObject go = null;
		foreach (var part in path.Split('/'))
		{
			go = Nth(at, part, g => g.name);
			if (go == null) return null;
			at = go.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf);
		}
		return go;
	}

	// The item so named, or by "Name#n" the n-th of them.
	static T Nth<T>(IEnumerable<T> items, string word, Func<T, string> name)
	{
		int i = word.LastIndexOf('#'), n;
		if (i < 0 || !int.TryParse(word.Substring(i + 1), out n)) { n = 1; i = word.Length; }
		return items.Where(x => name(x) == word.Substring(0, i)).Skip(n - 1).FirstOrDefault();
	}

	// A text field by its path: the part of the path below a live object stands as the prefab holds it.
	static GameObject Field(string path)
	{
		var parts = path.Split('/');
		for (int n = parts.Length; n > 0; n--)
		{
			var go = Find(string.Join("/", parts.Take(n)));
			if (go != null) return n == parts.Length ? go : go.transform.Find(string.Join("/", parts.Skip(n))).gameObject;
		}
		return null;
	}

	// Runs one typed command; false when the player should stop. `wait` returns its seconds.
	public static bool Exec(string line, TextWriter o, out double wait)
	{
		wait = 0;
		var a = Split(line);
		if (a.Count == 0) return true;
		switch (a[0])
		{
			case "quit": return false;
			case "wait": wait = a.Count > 1 ? double.Parse(a[1], System.Globalization.CultureInfo.InvariantCulture) : 1; break;
			case "key":
				if (a.Count > 1 && Enum.TryParse(a[1], true, out KeyCode k)) UnityHost.KeyDown(k); else o.WriteLine("unknown key");
				break;
			case "dump":
				if (a.Count > 1) { var go = Find(a[1]); if (go == null) o.WriteLine("no object " + a[1]); else Dump(go, 0, o); }
				else foreach (var r in UnityHost.Roots) if (r.activeSelf) Dump(r, 0, o);
				break;
			case "click":
			{
				var go = a.Count > 1 ? Find(a[1]) : null;
				if (go == null) o.WriteLine("no object " + (a.Count > 1 ? a[1] : ""));
				else UICamera.Notify(go, "OnClick", null);
				break;
			}
			case "input":
			{
				// A text field takes the text; a slider is moved to the value (0 to 1).
				var go = a.Count > 2 ? Field(a[1]) : null;
				var slider = go == null ? null : go.GetComponents<UIProgressBar>().FirstOrDefault();
				var input = go == null || slider != null ? null : go.GetComponent<UIInput>();
				if (slider != null) slider.value = float.Parse(a[2], System.Globalization.CultureInfo.InvariantCulture);
				else if (input != null) input.value = string.Join(" ", a.Skip(2));
				else o.WriteLine("no input " + (a.Count > 1 ? a[1] : ""));
				break;
			}
			case "drag":
			{
				// As NGUI delivers a drag: a press on the first object, a drag by the screen distance
				// to the second, the release.
				var from = a.Count > 2 ? Find(a[1]) : null;
				var to = a.Count > 2 ? Find(a[2]) : null;
				if (from == null || to == null) o.WriteLine("no object " + (from == null ? (a.Count > 1 ? a[1] : "") : a[2]));
				else
				{
					UICamera.Notify(from, "OnPress", true);
					UICamera.Notify(from, "OnDrag", (Vector2)((At(to.transform).at - At(from.transform).at) * (UnityEngine.Screen.height / 720f)));
					UICamera.Notify(from, "OnPress", false);
				}
				break;
			}
			case "call": o.WriteLine(Call(a.Skip(1).ToList())); break;
			default: o.WriteLine("commands: dump [path] | click <path> | drag <path> <path> | input <path> <text> | call <Component>.<Method> [args] | key escape | wait <seconds> | quit"); break;
		}
		return true;
	}

	// Where an object stands on its root's screen, 720 high (the root being the screen), and its scale there.
	static (Vector3 at, Vector3 scale) At(Transform t)
	{
		if (t.parent == null) return (Vector3.zero, Vector3.one);
		var (at, s) = At(t.parent);
		return (at + new Vector3(t.localPosition.x * s.x, t.localPosition.y * s.y, 0), new Vector3(s.x * t.localScale.x, s.y * t.localScale.y, 1));
	}

	// Invokes a scene script's public method as a button's saved onClick would; "Type#2" is the second active one.
	static string Call(List<string> a)
	{
		if (a.Count == 0 || a[0].IndexOf('.') < 0) return "call <Component>.<Method> [args]";
		string type = a[0].Substring(0, a[0].LastIndexOf('.')), name = a[0].Substring(a[0].LastIndexOf('.') + 1);
		var target = Nth(UnityHost.Roots.Where(r => r.activeSelf).SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>())
			.Where(b => b.gameObject.activeInHierarchy), type, b => b.GetType().Name);
		if (target == null) return "no active " + type;
		var m = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == a.Count - 1);
		if (m == null) return "no method " + name + " with " + (a.Count - 1) + " arguments";
		var args = m.GetParameters().Select((p, i) => Convert(a[i + 1], p.ParameterType)).ToArray();
		try { m.Invoke(target, args); }
		catch (TargetInvocationException e) { return "error: " + e.InnerException; }
		return "ok";
	}

	static object Convert(string s, Type t)
	{
		if (t == typeof(GameObject)) return Find(s);
		if (t.IsEnum) return Enum.Parse(t, s, true);
		return System.Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);
	}

	// The active hierarchy with each label's text, input's value and sprite's name.
	static void Dump(GameObject go, int depth, TextWriter o)
	{
		var line = new string(' ', depth * 2) + go.name;
		foreach (var l in go.GetComponents<UILabel>()) line += " [label \"" + l.text + "\"]";
		foreach (var i in go.GetComponents<UIInput>()) line += " [input \"" + i.value + "\"]";
		foreach (var s in go.GetComponents<UISprite>()) line += " [sprite " + s.spriteName + "]";
		o.WriteLine(line);
		foreach (Transform t in go.transform) if (t.gameObject.activeSelf) Dump(t.gameObject, depth + 1, o);
	}

	// Words of a command; a word with spaces stands in double quotes, and \" stands for a double quote.
	static List<string> Split(string line)
	{
		var r = new List<string>();
		var w = new System.Text.StringBuilder();
		bool quoted = false, any = false;
		var s = line.Trim();
		for (int i = 0; i < s.Length; i++)
		{
			char c = s[i];
			if (c == '\\' && i + 1 < s.Length && s[i + 1] == '"') { w.Append(s[++i]); any = true; }
			else if (c == '"') { quoted = !quoted; any = true; }
			else if (c == ' ' && !quoted) { if (any) r.Add(w.ToString()); w.Clear(); any = false; }
			else { w.Append(c); any = true; }
		}
		if (any) r.Add(w.ToString());
		return r;
	}

	static int Main(string[] args)
	{
		string data = Application.persistentDataPath;
		for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--data") data = args[i + 1];
		Directory.CreateDirectory(data);
		Setup(data, Path.Combine(AppContext.BaseDirectory, "StreamingAssets"));
		var lines = new BlockingCollection<string>();
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
		Start();
		while (!UnityHost.QuitRequested)
		{
			Run(0);
			if (lines.TryTake(out var line))
			{
				if (!Exec(line, Console.Out, out double wait)) break;
				if (wait > 0) Run(wait);
			}
			else if (lines.IsCompleted) break;
		}
		// Quitting the player ends the application with its threads (BaseScene's connection thread).
		Environment.Exit(0);
		return 0;
	}
}
