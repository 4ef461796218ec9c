// The scenes, built the way the scene assets would build them: the objects the scripts reach and
// the values their public fields get. Art and sound are blank placeholders.
using System;
using System.Reflection;
using EasyMotion2D;
using UnityEngine;

/// <summary>
/// Builds each scene in code. Register maps scene names to builders, and each builder creates
/// objects and wires script fields. Every builder first calls Persistent, and Fill then gives any
/// public reference still empty a placeholder.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// SoundController.m_Clips gets one blank clip per name, in this order.
	/// </summary>
	static readonly string[] Sounds = { "YX001", "YX002", "YX006", "YX016", "YX026", "btn_click", "explore" };
	/// <summary>
	/// DailyLoginPlugin.m_ItemPics gets one sprite per name, in this order.
	/// </summary>
	static readonly string[] DailyPics = { "Pic_Gold_200", "Pic_Gold_400", "Pic_Gold_500", "Pic_Gem_5", "Pic_Gem_10", "Pic_Gem_15",
		"Pic_Bomb", "Pic_Ice", "Pic_Awake", "Pic_Scarecrow", "Pic_Vaccine", "Pic_Wind" };

	public static void Register()
	{
		Engine.Scenes["Logo"] = Logo;
		Engine.Scenes["Story"] = Story;
		Engine.Scenes["LoaderScene"] = Loader;
		Engine.Scenes["MainMenu"] = MainMenu;
		Engine.Scenes["Manual"] = Manual;
		// Shop and Demo build the same normal level; only Survive passes true.
		Engine.Scenes["Shop"] = () => Level(false);
		Engine.Scenes["Demo"] = () => Level(false);
		Engine.Scenes["Survive"] = () => Level(true);
		Engine.Scenes["IABTest"] = IABTest;
	}

	// ---- helpers ----
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
	{
		// The object is parented before its position is set, so x and y land where given, with z
		// always 0.
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, 0);
		if (tag != null) go.tag = tag;
		// A child of an inactive parent starts inactive whatever active says. For example,
		// ItemSuperBomb under the inactive SceneRoot starts inactive.
		go.active = active && (parent == null || parent.active);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	static GameObject Box(GameObject go, float w, float h)
	{
		// The box is w by h on screen, with a fixed depth of 10.
		Add<BoxCollider>(go).size = new Vector3(w, h, 10);
		return go;
	}

	static SpriteAnimation Anim(GameObject go, string first, bool auto, params object[] clips)
	{
		// An existing animation and renderer are reused, so a second call on the same object adds
		// clips instead of components.
		SpriteAnimation a = go.GetComponent<SpriteAnimation>() ?? Add<SpriteAnimation>(go);
		if (go.GetComponent<EasyMotion2D.SpriteRenderer>() == null) Add<EasyMotion2D.SpriteRenderer>(go);
		// Clips come in name-and-length pairs, and a trailing odd item is ignored. Clips added
		// this way carry no events.
		for (int i = 0; i + 1 < clips.Length; i += 2) a.AddClip((string)clips[i], (float)clips[i + 1]);
		// first must name a clip. In the animation stub, an unknown name gets a looping one-second
		// clip made up on the spot.
		if (first != null) a.clip = a[first].clip;
		a.playAutomatically = auto;
		return a;
	}

	static T[] Many<T>(string prefix, int count, GameObject parent) where T : Component
	{
		T[] list = new T[count];
		// Children are named prefix plus index, for example Tab0 to Tab3.
		for (int i = 0; i < count; i++) list[i] = Add<T>(Obj(prefix + i, parent));
		return list;
	}

	static GameObject[] Objs(string prefix, int count, GameObject parent)
	{
		GameObject[] list = new GameObject[count];
		for (int i = 0; i < count; i++) list[i] = Obj(prefix + i, parent);
		return list;
	}

	/// <summary>Fills each public field still empty with a placeholder object, as a scene would.</summary>
	static T Fill<T>(T c) where T : Component
	{
		// Walks the component's own type up to, but not including, MonoBehaviour, so base-class
		// fields get placeholders too.
		for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				// Fields already assigned are kept, so explicit wiring must come before Fill.
				// Value-type fields are never null and are always skipped.
				if (f.GetValue(c) != null) continue;
				Type ft = f.FieldType;
				// Each placeholder is a child named after the field under the component's object,
				// so it starts inactive if that object is inactive. Fields of other types, such as
				// arrays and strings, stay null.
				if (ft == typeof(GameObject)) { GameObject go = Obj(f.Name, c.gameObject); Add<EasyMotion2D.SpriteRenderer>(go); f.SetValue(c, go); }
				else if (ft == typeof(Transform)) f.SetValue(c, Obj(f.Name, c.gameObject).transform);
				else if (typeof(Component).IsAssignableFrom(ft)) f.SetValue(c, Obj(f.Name, c.gameObject).AddComponent(ft));
				else if (ft == typeof(EasyMotion2D.Sprite)) f.SetValue(c, new EasyMotion2D.Sprite(f.Name));
				else if (ft == typeof(Texture2D)) f.SetValue(c, new Texture2D(64, 64) { name = f.Name });
			}
		return c;
	}

	static EasyMotion2D.Sprite[] Sprites(params string[] names)
	{
		return Array.ConvertAll(names, n => new EasyMotion2D.Sprite(n));
	}

	/// <summary>What the first scene holds and every later scene keeps.</summary>
	static void Persistent()
	{
		// Returns at once while GameRunningData.m_pIns is non-null, so this set of objects is
		// built only when that is unset.
		if (GameRunningData.m_pIns != null) return;
		GameObject data = Obj("GameRunningData");
		Add<GameRunningData>(data);
		Add<ProfileManager>(data);
		Add<AudioManager>(Obj("AudioManager"));
		GameObject music = Obj("MusicController");
		// Each music clip gets its own AudioSource child, in the order Original, Win, Lose.
		Add<MusicController>(music).m_Musics = Array.ConvertAll(new[] { "Music_Original", "Music_Win", "Music_Lose" },
			n => { AudioSource s = Add<AudioSource>(Obj(n, music)); s.clip = new AudioClip(n); return s; });
		GameObject sound = Obj("SoundController");
		Add<AudioSource>(sound);
		Add<SoundController>(sound).m_Clips = Array.ConvertAll(Sounds, n => new AudioClip(n));
		Add<IABAndroidManager>(Obj("IABAndroidManager")).m_bOpenIABPlugin = true;
		// An unset DAILY_TIME_URL gives an empty string rather than null.
		Add<DailyTime>(Obj("DailyTime")).m_TimeUrl = Environment.GetEnvironmentVariable("DAILY_TIME_URL") ?? string.Empty;
	}

	// ---- scenes ----
	static void Logo()
	{
		Persistent();
		GameObject logo = Obj("Logo");
		Add<GUITexture>(logo).texture = new Texture2D(512, 256) { name = "LogoStart" };
		LogoController c = Add<LogoController>(logo);
		c.m_Logos = new[] { new Texture2D(512, 256) { name = "Logo1" }, new Texture2D(512, 256) { name = "Logo2" } };
		// The "Black" object gets its own GUITexture, as well as the logo's texture.
		c.m_HidenObject = Obj("Black");
		Add<GUITexture>(c.m_HidenObject);
	}

	static void Story()
	{
		Persistent();
		GameObject story = Box(Obj("Story"), 960, 640);
		// No clips are passed here, so "Story" starts as the stub's made-up clip. The AddClip
		// calls below replace it.
		SpriteAnimation a = Anim(story, "Story", true);
		// Each 8-second clip fires AnimtionOver at its very end.
		a.AddClip("Story", 8f, "AnimtionOver", 8f);
		a.AddClip("Story2", 8f, "AnimtionOver", 8f);
		// The default clip has to be pointed again at the replacement "Story" clip, which carries
		// the event.
		a.clip = a["Story"].clip;
		Add<Story>(story);
	}

	static void Loader()
	{
		Persistent();
		Fill(Add<LoaderSceneUIController>(Obj("LoaderSceneUIController")));
		Add<LoaderSceneTest>(Obj("LoaderSceneTest"));
	}

	static void MainMenu()
	{
		Persistent();
		GameObject menu = Obj("MainMenuUIController");
		MainMenuUIController c = Add<MainMenuUIController>(menu);
		// The two avatars sit 200 either side of the centre, each with a 200 by 200 hit box. The
		// idle clip starts by itself and the click clip lasts half a second.
		c.AvatarObj = Box(Obj("AvatarObj", menu, -200, 0), 200, 200);
		Anim(c.AvatarObj, "MainPlay_Idle", true, "MainPlay_Idle", 2f, "MainPlay_Click", 0.5f);
		c.avatarObjSurvive = Box(Obj("avatarObjSurvive", menu, 200, 0), 200, 200);
		Anim(c.avatarObjSurvive, "Survive_Idle", true, "Survive_Idle", 2f, "Survive_Click", 0.5f);
		c.bombEffectPrefab = Obj("BombEffect", null, 0, 0, "Effect");
		c.bombEffectPrefab.MarkPrefab();
		Add<EffectBase>(c.bombEffectPrefab).m_EffectType = EFFECT_TYPE.Effect_BigBomb;
		Anim(c.bombEffectPrefab, null, false);
		// This collider covers the whole 960 by 640 screen.
		c.gameQuitCollider = Box(Obj("gameQuitCollider", menu), 960, 640);
		c.creditsPanel = Obj("creditsPanel", menu, 0, 0, null, false);
		Add<EasyMotion2D.SpriteRenderer>(c.creditsPanel);
		// Fill comes after the explicit fields, so only the fields left over get placeholders.
		Fill(c);
		Add<UIController>(Obj("UIController"));
		GameObject daily = Obj("DailyLoginPlugin");
		DailyLoginPlugin d = Fill(Add<DailyLoginPlugin>(daily));
		// Fill leaves arrays alone, so the pictures are set here, after it.
		d.m_ItemPics = Sprites(DailyPics);
		GameObject round = Obj("RoundAnimation");
		Add<MeshFilter>(round);
		RoundAnimation r = Add<RoundAnimation>(round);
		// A 100 by 100 square made of two triangles, 0-1-2 and 0-2-3.
		r.newVertices = new[] { new Vector3(0, 0, 0), new Vector3(0, 100, 0), new Vector3(100, 100, 0), new Vector3(100, 0, 0) };
		r.newUV = new[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) };
		r.newTriangles = new[] { 0, 1, 2, 0, 2, 3 };
	}

	static void Manual()
	{
		Persistent();
		ManualUIController c = Add<ManualUIController>(Obj("ManualUIController"));
		GameObject image = Obj("CharactorImage");
		Add<EasyMotion2D.SpriteRenderer>(image);
		c.CharactorImage = Add<ManualImages>(image);
		// One picture per TEACH_PIC_TYPE name, in the order Enum.GetNames gives.
		c.CharactorImage.m_Pictures = Sprites(Enum.GetNames(typeof(TEACH_PIC_TYPE)));
		Fill(c);
	}

	static void IABTest()
	{
		Persistent();
		Add<IABUIManager>(Obj("IABUIManager"));
	}

	static GameObject ShopItemObj<T>(string name, GameObject parent, float x, float y) where T : Component
	{
		// Every shop item is tagged OnSellItem, has an 80 by 80 box and an animation with no
		// clips.
		GameObject go = Box(Obj(name, parent, x, y, "OnSellItem"), 80, 80);
		Anim(go, null, false);
		Add<T>(go);
		return go;
	}

	/// <summary>The shop and the level, normal (Shop, Demo) or survival (Survive).</summary>
	static void Level(bool survive)
	{
		Persistent();
		// MusicController is the object made by Persistent.
		GameObject music = GameObject.Find("MusicController");

		// shop
		GameObject shopRoot = Obj("ShopUIRoot");
		string[] names = { "ZombieBomb", "ZombieIce", "ZombieAwake", "ZombieScarecrow", "ZombieVaccine", "ZombieWind", "ZombieChest", "ZombieRemoveAD" };
		GameObject[] items = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// Eight items sit in a row at y 150, from x -400 to 300, 100 apart. Index 7 is
			// ZombieRemoveAD.
			items[i] = ShopItemObj<ShopItem>(names[i], shopRoot, -400 + i * 100, 150);
			items[i].GetComponent<ShopItem>().OnsellItemName = names[i];
		}
		// Every item's tempTeach is items[5], ZombieWind.
		foreach (GameObject item in items) item.GetComponent<ShopItem>().tempTeach = items[5];
		string[] packs = { "NewGem1", "NewGem2", "NewGem3", "Gold1", "Gold2", "Gold3" };
		GameObject[] iap = new GameObject[packs.Length];
		for (int i = 0; i < packs.Length; i++)
		{
			// Six packs sit in a row at y -50, from x -400 to 100.
			iap[i] = ShopItemObj<IAPGem>(packs[i], shopRoot, -400 + i * 100, -50);
			iap[i].GetComponent<IAPGem>().OnsellItemName = packs[i];
			iap[i].GetComponent<IAPGem>().tempTeach = items[5];
		}
		GameObject fenceItem = ShopItemObj<ShopItemFence>("ZombieFence", shopRoot, -400, 50);
		GameObject launcherItem = ShopItemObj<ShopItemLaucher>("Launcher", shopRoot, -300, 50);

		GameObject statusRoot = Obj("StatusBarUIRoot");
		GameObject statusBar = Obj("StatusTopBar", statusRoot, 0, 280);
		StatusTopBarControler status = Add<StatusTopBarControler>(statusBar);
		status.addGold = Box(Obj("addGold", statusBar), 100, 40);
		status.statusBarUIRoot = statusRoot;

		GameObject shopObj = Obj("ShopUIController", null, 0, 0, "ShopUIController");
		GameObject panelObj = Obj("PanelUIController");
		// The animation goes on panelObj before the shop refers to it. PanelUIController is added
		// to the same object later.
		Anim(panelObj, null, false, "NoNPCAnim", 1f);
		ShopUIController shop = Add<ShopUIController>(shopObj);
		shop.OnSellItem = Obj("OnSellItem", shopObj);
		Add<EasyMotion2D.SpriteRenderer>(shop.OnSellItem);
		shop.ChasherAnim = Obj("ChasherAnim", shopObj);
		Anim(shop.ChasherAnim, null, false, "UseGold", 1f, "UseGem", 1f);
		shop.SellDialog = Obj("SellDialog", shopObj);
		Add<EasyMotion2D.SpriteRenderer>(shop.SellDialog);
		shop.LauncherItem = launcherItem;
		shop.FenceItem = fenceItem;
		shop.RemoveADItem = items[7];
		shop.statusBar = statusBar;
		shop.panelUIController = panelObj;
		Fill(shop);
		// m_IAPMask can only be hidden after Fill, which made it if it was empty.
		shop.m_IAPMask.active = false;

		PanelUIController panel = Add<PanelUIController>(panelObj);
		panel.shopUIControler = shopObj;
		panel.OnSellIAP = iap;
		panel.OnSellItems = items;
		panel.OnSellItemsFence = fenceItem;
		panel.tabButtonList = Many<UIStateToggleBtn>("Tab", 4, panelObj);
		panel.icon = Many<UIStateToggleBtn>("Icon", 4, panelObj);
		panel.locked = Objs("Locked", 10, panelObj);
		foreach (GameObject lockObj in panel.locked) Add<EasyMotion2D.SpriteRenderer>(lockObj);
		panel.equipUIPanel = Obj("EquipUIPanel", panelObj);
		Add<EquipUIController>(panel.equipUIPanel).m_EquipSlots = Many<SpriteText>("EquipSlot", 3, panel.equipUIPanel);
		panel.talentUIControler = Obj("TalentUIControler", panelObj);
		// Eleven talent level texts, TalentLevel0 to TalentLevel10.
		Add<TalentUIControler>(panel.talentUIControler).m_LevelTexts = Many<SpriteText>("TalentLevel", 11, panel.talentUIControler);
		Fill(panel);

		// the field
		GameObject sceneRoot = Obj("SceneRoot", null, 0, 0, null, false);
		GameObject mainPanel = Obj("MainPanel", null, 0, 0, null, false);
		GameObject fence = Obj("Fence", null, 0, -250, "Fence", false);
		Add<Fence>(fence);
		GameObject teach = Obj("TeachManager");
		Anim(teach, null, false);
		Add<TeachManager>(teach);
		// With its renderer disabled, the teach object is listed as "hidden".
		teach.GetComponent<EasyMotion2D.SpriteRenderer>().enabled = false;
		GameObject npcObj = Obj("NPCManager");
		Add<NPCManager>(npcObj).m_IsSurviveMode = survive;
		GameObject enemyObj = Obj("EnemyManager");
		EnemyManager enemies = Add<EnemyManager>(enemyObj);
		enemies.m_Fence = fence;
		// Enemies are copied from this prefab, tagged Enemy with a 60 by 60 box. Three spawn
		// points follow.
		enemies.m_EnemyPrefab = Box(Obj("EnemyPrefab", null, 0, 0, "Enemy"), 60, 60);
		enemies.m_EnemyPrefab.MarkPrefab();
		Add<Enemy>(enemies.m_EnemyPrefab);
		enemies.m_EnemyPositions = new[] { new Vector3(-200, 200, 0), new Vector3(0, 250, 0), new Vector3(200, 200, 0) };
		GameObject itemObj = Obj("ItemManager");
		ItemManager itemManager = Add<ItemManager>(itemObj);
		itemManager.m_GemPrefab = Box(Obj("GemPrefab", null, 0, 0, "Item"), 60, 60);
		itemManager.m_GemPrefab.MarkPrefab();
		Add<ItemGem>(itemManager.m_GemPrefab);
		itemManager.m_ItemBagNums = Objs("ItemBagNum", 3, itemObj);
		EffectFactory effects = Add<EffectFactory>(Obj("EffectFactory"));
		effects.m_EffectPrefab = Obj("EffectPrefab", null, 0, 0, "Effect");
		effects.m_EffectPrefab.MarkPrefab();
		Add<EffectBase>(effects.m_EffectPrefab);
		Anim(effects.m_EffectPrefab, null, false, "Effect_Vaccine", 1f, "Effect_FireBomb", 1f, "Effect_FireGroundBIG", 1f);
		// Made under the inactive SceneRoot, so it starts inactive.
		GameObject bomb = Box(Obj("ItemSuperBomb", sceneRoot, 400, -250), 80, 80);
		Add<EasyMotion2D.SpriteRenderer>(bomb);
		Fill(Add<ItemSuperBomb>(bomb));
		GameObject vaccine = Box(Obj("ItemVaccine", sceneRoot, 300, -250), 60, 60);
		Add<ItemVaccine>(vaccine);

		GameObject uiObj;
		if (survive)
		{
			uiObj = Obj("SurviveUIController");
			SurviveUIController ui = Add<SurviveUIController>(uiObj);
			ui.enemyManager = enemyObj;
			ui.statusBar = statusRoot;
			ui.optionBtnAnim = Obj("optionBtnAnim", uiObj);
			Anim(ui.optionBtnAnim, null, false, "NormalGameZombie", 1f, "PauseGameZombie", 1f, "ResumeGameZombie", 1f);
			ui.m_pUIPanelManager = Add<UIPanelManager>(Obj("SurvivePanels", uiObj));
			Fill(ui);
			// These panels come from Fill, so they are hidden only after it.
			foreach (GameObject hidden in new[] { ui.optionFailed, ui.m_Mask, ui.buyingPanel, ui.buyingPanelSuccess, ui.buyingPanelFailed, ui.buyingPanelTimeOut })
				hidden.active = false;
			MenuSurviveController menu = Add<MenuSurviveController>(Obj("MenuSurviveController"));
			menu.managerNPC = npcObj;
			menu.managerEnemy = enemyObj;
			menu.surviveSceneRoot = sceneRoot;
			menu.statusBarUIRoot = statusRoot;
			menu.surviveUIController = uiObj;
			menu.talentUIController = panel.talentUIControler;
			menu.fence = fence;
			menu.mainPanle = mainPanel;
			menu.shopUIRoot = shopRoot;
			menu.panelUIController = panelObj;
			menu.musicController = music;
			Fill(menu);
		}
		else
		{
			uiObj = Obj("GameUIController");
			GameUIController ui = Add<GameUIController>(uiObj);
			ui.enemyManager = enemyObj;
			ui.statusBar = statusRoot;
			ui.teachManager = teach;
			ui.optionBtnAnim = Obj("optionBtnAnim", uiObj);
			Anim(ui.optionBtnAnim, null, false, "NormalGameZombie", 1f, "PauseGameZombie", 1f, "ResumeGameZombie", 1f);
			ui.m_pUIPanelManager = Add<UIPanelManager>(Obj("GamePanels", uiObj));
			// As a child named FinishPanel of the panel manager, this object is shown or hidden by
			// BringIn("FinishPanel").
			GameObject finishPanel = Obj("FinishPanel", ui.m_pUIPanelManager.gameObject);
			ui.optionFinish = Obj("optionFinish", finishPanel);
			Add<EasyMotion2D.SpriteRenderer>(ui.optionFinish);
			ui.WinGoldText = Add<SpriteText>(Obj("WinGoldText", ui.optionFinish));
			ui.WinGemText = Add<SpriteText>(Obj("WinGemText", ui.optionFinish));
			ui.WinHitRateText = Add<SpriteText>(Obj("WinHitRateText", ui.optionFinish));
			ui.WinStars = Objs("WinStar", 3, ui.optionFinish);
			// With a Renderer and an Animation, each star is reported by Show as hidden or as
			// playing.
			foreach (GameObject star in ui.WinStars) { Add<Renderer>(star); Add<Animation>(star); }
			ui.pauseOptionTeachLevel1 = Objs("PauseOptionTeach", 2, uiObj);
			// ItemDragPanel starts at the same place as ItemSlot1, and Show prints its position.
			ui.m_pItemDragPanel = Obj("ItemDragPanel", uiObj, -400, 0);
			ui.m_Items = new[] { Obj("ItemSlot0", uiObj, -500, 0), Obj("ItemSlot1", uiObj, -400, 0), Obj("ItemSlot2", uiObj, -300, 0) };
			ui.m_Item_Objects = Objs("ItemObject", 3, uiObj);
			GameObject timer = Obj("GameTimer", mainPanel);
			// GameTimer is made under the inactive MainPanel, so it starts inactive.
			Fill(Add<GameTimer>(timer));
			ui.timeCounter = timer;
			Fill(ui);
			// Hides FinishPanel and everything built beneath it: the finish option, its texts and
			// the stars.
			finishPanel.SetActiveRecursively(false);
			foreach (GameObject hidden in new[] { ui.optionFailed, ui.optionFailedLevel1, ui.m_LastSuccessPanel, ui.mask, ui.m_Mask,
				ui.buyingPanel, ui.buyingPanelSuccess, ui.buyingPanelFailed, ui.buyingPanelTimeOut, ui.successPanel, ui.m_HelpPanelBackButton })
				hidden.active = false;
			// A 400 by 500 card tagged NPCCard. Its start and end clips each fire an event at
			// their end.
			GameObject card = Box(Obj("NPCActiveManager", null, 0, 0, "NPCCard"), 400, 500);
			Anim(card, null, false).AddClip("NPCActiveStart", 1f, "StartAnimtionOver", 1f);
			card.GetComponent<SpriteAnimation>().AddClip("NPCActiveEnd", 1f, "EndAnimtionOver", 1f);
			// Eight card sprites, in this order.
			Add<NPCActiveManager>(card).NPCCard_Sprite = Sprites("Card_Bear", "Card_Turtle", "Card_Chili", "Card_Peas", "Card_Skunk", "Card_Rhino", "Card_Hedgehog", "Card_Chestnut");
			MenuDemoController menu = Add<MenuDemoController>(Obj("MenuDemoController"));
			menu.managerNPC = npcObj;
			menu.managerEnemy = enemyObj;
			menu.demoSceneRoot = sceneRoot;
			menu.statusBarUIRoot = statusRoot;
			menu.gameUIController = uiObj;
			menu.talentUIController = panel.talentUIControler;
			menu.fence = fence;
			menu.mainPanle = mainPanel;
			menu.shopUIRoot = shopRoot;
			menu.panelUIController = panelObj;
			menu.musicController = music;
		}
		// Done after the branch because uiObj is the survival or the normal controller's object.
		enemies.m_UIController = uiObj;
		status.surviveUIController = uiObj;
		// Fill comes last, so surviveUIController is already set and stays as given.
		Fill(status);
	}
}
