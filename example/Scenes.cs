// Plays the host's part: builds, in code, the scenes the engine would load from its scene files, with
// blank placeholder art, and registers them by name (scene 0 is Logo).
using UnityEngine;

/// <summary>
/// Builds every scene in code and adds it by name. Host.Start calls Register before loading level
/// 0, so each name is known before the first load. Each builder makes its objects from scratch
/// whenever its scene loads, and no state is kept between builders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Layer numbers. Each must match its entry's position in the names array in Register (8 is
	/// "hitbox" … 17 is "RollSides"), and each must stay below 32 for Meets and for masks such as 1
	/// &lt;&lt; Hitbox.
	/// </summary>
	public const int Hitbox = 8, Crash = 9, Ground = 10, Cloud = 11, Landing = 12, Runway = 13, Projectile = 14, Reticle = 15, PathNode = 16, RollSides = 17;

	/// <summary>Where the Player stands on the runway at the start of every map, facing +Z.</summary>
	public static readonly Vector3 start = new Vector3(0, 3, 0);

	public static void Register()
	{
		// Eighteen names fill layers 0 to 17. The empty strings at 3, 6 and 7 leave those layers
		// unnamed.
		string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "hitbox", "Crash", "Ground", "Cloud", "Landing", "Runway", "Projectile", "Reticle", "PathNode", "RollSides" };
		for (int i = 0; i < names.Length; i++) Engine.layerNames[i] = names[i];
		// Which layers meet: each special layer meets only those named beside it.
		Meets(Crash, Ground);
		// The Player's CloudSensor and the CloudBank cloud are both on Cloud, so this one pair
		// lets them meet.
		Meets(Cloud, Cloud);
		// Each call rewrites every pair that contains its first layer. This call turns off
		// Runway's pairs except Landing, and the next call restates the same pair from Runway's
		// side.
		Meets(Landing, Runway);
		Meets(Runway, Landing);
		// Projectiles meet only hit boxes and the ground. Because each call turns off all unlisted
		// pairs of its first layer, bullets and missiles pass through the Crash, Cloud, Landing
		// and Runway sensors.
		Meets(Projectile, Hitbox, Ground);
		Meets(Reticle, Hitbox);
		Meets(PathNode, Hitbox);
		// With no others, IndexOf returns -1 for every layer, so RollSides meets nothing, itself
		// included.
		Meets(RollSides);

		// Logo and Cinematic share the one splash builder and differ only in the object's name.
		Engine.AddScene("Logo", () => Splash("Logo"));
		Engine.AddScene("Menu", Menu);
		Engine.AddScene("GameOver", GameOver);
		Engine.AddScene("Cinematic", () => Splash("Cinematic"));
		for (int n = 1; n <= 9; n++)
		{
			// A copy for each pass. A C# for loop shares n across passes, so a lambda that
			// captured n would see 10 when the scene loads rather than its own map number.
			int map = n;
			Engine.AddScene("Map_" + n, () => Campaign(map));
		}
		Engine.AddScene("Map_Practice", Practice);
		for (int n = 1; n <= 3; n++)
		{
			int map = n;
			// These names have no underscore before the number: Map_Endurance1 to Map_Endurance3.
			Engine.AddScene("Map_Endurance" + n, () => Survival(map));
		}
		for (int n = 1; n <= 7; n++)
		{
			int map = n;
			Engine.AddScene("Map_Rings_Time" + n, () => RingsTime(map));
		}
		for (int n = 1; n <= 2; n++)
		{
			int map = n;
			Engine.AddScene("Map_Rings_Endur" + n, () => RingsEndurance(map));
		}
	}

	/// <summary>
	/// Sets one layer's whole row of the collision matrix. For Meets(Landing, Runway), other = 13
	/// is found at index 0, so the pair is not ignored. Every other value gets -1 from IndexOf and
	/// is ignored.
	/// </summary>
	static void Meets(int layer, params int[] others)
	{
		for (int other = 0; other < 32; other++)
			Physics.IgnoreLayerCollision(layer, other, System.Array.IndexOf(others, other) < 0);
	}

	// ------------------------------------------------------------------ building blocks

	static Texture2D Tex(string name, int width = 64, int height = 64) { return new Texture2D(width, height) { name = name }; }

	/// <summary>
	/// The parent is set before the position. With a parent, the position is local, so LeftGun at
	/// (-3, 0, 12) sits 3 left of and 12 ahead of its owner. Without one, the position is in world
	/// space.
	/// </summary>
	static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = "Untagged", int layer = 0)
	{
		GameObject go = new GameObject(name) { tag = tag, layer = layer };
		go.transform.parent = parent;
		if (parent != null) go.transform.localPosition = position;
		else go.transform.position = position;
		return go;
	}

	/// <summary>
	/// The center defaults to the zero vector, so the box sits on the object's origin unless an
	/// offset is given.
	/// </summary>
	static BoxCollider Box(GameObject go, Vector3 size, bool trigger, Vector3 center = default(Vector3))
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.center = center;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// The MainCamera tag lets Camera.main find it. The far clip of 15000 replaces the default of
	/// 1000, so objects thousands of units away, such as the objective at z 5200, can still count
	/// as visible.
	/// </summary>
	static GameObject Camera(string name, Vector3 position)
	{
		GameObject go = Make(name, position, null, "MainCamera");
		go.AddComponent<Camera>().farClipPlane = 15000;
		return go;
	}

	/// <summary>The six jet models, in the order AirplaneMesh numbers them.</summary>
	static GameObject[] Models(GameObject owner)
	{
		// The order must stay as it is, because the array index is the model's number.
		string[] names = { "F15", "F22", "F35", "J20", "PAK", "SU47" };
		GameObject[] models = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// Each model is a child at the owner's origin and carries its own renderer, particle
			// emitter and animation.
			models[i] = Make(names[i], Vector3.zero, owner.transform);
			models[i].AddComponent<MeshRenderer>();
			models[i].AddComponent<ParticleEmitter>();
			models[i].AddComponent<Animation>();
		}
		return models;
	}

	static HealthBehaviour Health(GameObject go, int health, GameObject deathEffect, HealthBehaviour.TargetDisplayPriority priority, string marker)
	{
		HealthBehaviour hb = go.AddComponent<HealthBehaviour>();
		hb.health = health;
		hb.deathEffect = deathEffect;
		hb.priority = priority;
		// A null marker leaves targetTexture null. The Player passes null.
		hb.targetTexture = marker == null ? null : Tex(marker, 48, 48);
		hb.healthBarBG = Tex("healthBarBG", 32, 6);
		hb.healthBarImg = Tex("healthBarImg", 32, 4);
		return hb;
	}

	/// <summary>The object every menu and map keeps: CoCGameState and MenuManager.</summary>
	static GameObject GameState(string name, int toDestroy, int toDefend)
	{
		// One loading-screen prefab is shared by CoCGameState and MenuManager on the same object.
		GameObject loader = Engine.Prefab(Make("LoadingScreen", Vector3.zero));
		LoadingScreen screen = loader.AddComponent<LoadingScreen>();
		screen.useScreenSize = true;
		screen.loadingScreen = Tex("loadingScreen", 800, 480);

		// The name is the caller's. The ring maps pass their score key here, while the tag is
		// always GameState.
		GameObject go = Make(name, Vector3.zero, null, "GameState");
		CoCGameState state = go.AddComponent<CoCGameState>();
		// The campaign passes 1 and 1, matching its one Objective and one DefenseObjective. Menus
		// and the other modes pass 0 and 0.
		state.ObjectivesToDestroy = toDestroy;
		state.ObjectivesToDefend = toDefend;
		state.loadingScreenObject = loader;
		MenuManager menu = go.AddComponent<MenuManager>();
		menu.loadingScreenObject = loader;
		menu.font16 = new Font { name = "font16" };
		menu.font22 = new Font { name = "font22" };
		menu.font28 = new Font { name = "font28" };
		menu.background = Tex("background", 800, 480);
		menu.gameOver1 = Tex("gameOver1", 800, 480);
		menu.objectiveScanBar = Tex("objectiveScanBar", 800, 10);
		menu.menuBackgroundBlue = Tex("menuBackgroundBlue", 800, 480);
		menu.menuBackgroundGreen = Tex("menuBackgroundGreen", 800, 480);
		menu.menuBackgroundOrange = Tex("menuBackgroundOrange", 800, 480);
		menu.menuBackgroundPurple = Tex("menuBackgroundPurple", 800, 480);
		menu.menuBackgroundRed = Tex("menuBackgroundRed", 800, 480);
		menu.menuBackgroundTeal = Tex("menuBackgroundTeal", 800, 480);
		menu.menuBackgroundYellow = Tex("menuBackgroundYellow", 800, 480);
		return go;
	}

	// ------------------------------------------------------------------ menus

	static void Splash(string name)
	{
		Make(name, Vector3.zero).AddComponent<TalrotecLogoTimer>();
		// Ten units behind the origin, looking along +Z at the splash object.
		Camera("Main Camera", new Vector3(0, 0, -10));
	}

	static void Menu()
	{
		GameState("GameState", 0, 0);
		// The showcase jet is 20 units ahead of the camera at the origin.
		GameObject jet = Make("Airplane", new Vector3(0, 0, 20));
		jet.AddComponent<AirplaneMeshManager>().airplanes = Models(jet);
		Camera("Main Camera", Vector3.zero).AddComponent<camRotation>();
	}

	static void GameOver()
	{
		GameState("GameState", 0, 0);
		// Game over has only the shared state object and a plain camera.
		Camera("Main Camera", Vector3.zero);
	}

	// ------------------------------------------------------------------ maps

	/// <summary>The prefabs every map's weapons use.</summary>
	class Kit { public GameObject explosion, wreckage, bullet, missile, jet; }

	/// <summary>
	/// Builds a fresh kit for each map. The order matters: explosion comes first because wreckage
	/// and missile refer to it, and the jet comes last because EnemyJet takes the bullet, missile
	/// and wreckage from the kit.
	/// </summary>
	static Kit Weapons()
	{
		Kit kit = new Kit();
		kit.explosion = Engine.Prefab(Make("Explosion", Vector3.zero, null, "Explosion"));
		ParticleEmitter smoke = kit.explosion.AddComponent<ParticleEmitter>();
		smoke.minEmission = 20;
		smoke.maxEmission = 40;
		kit.explosion.AddComponent<ParticleEmissionQualityControl>();

		kit.wreckage = Engine.Prefab(Make("Wreckage", Vector3.zero, null, "Wreckage"));
		TimedExplosion timed = kit.wreckage.AddComponent<TimedExplosion>();
		timed.explosion = kit.explosion;
		timed.time = 2;

		// Tagged Missile like the real missile, and on the Projectile layer, so it meets only hit
		// boxes and ground.
		kit.bullet = Engine.Prefab(Make("Bullet", Vector3.zero, null, "Missile", Projectile));
		BulletObject bullet = kit.bullet.AddComponent<BulletObject>();
		bullet.speed = 600;
		bullet.damage = 1;
		Box(kit.bullet, new Vector3(2, 2, 8), true);

		kit.missile = Engine.Prefab(Make("Missile", Vector3.zero, null, "Missile", Projectile));
		MissileObject missile = kit.missile.AddComponent<MissileObject>();
		missile.lifeSpan = 6;
		missile.heatSeekDelayDistance = 30;
		missile.explosionEffect = kit.explosion;
		Box(kit.missile, new Vector3(2, 2, 8), true);

		kit.jet = Engine.Prefab(EnemyJet(kit));
		return kit;
	}

	static GunManager Guns(GameObject go, Kit kit)
	{
		// Reuses a GunManager already on the object, so a second call doesn't add another one.
		GunManager guns = go.GetComponent<GunManager>() ?? go.AddComponent<GunManager>();
		guns.Bullet = kit.bullet;
		guns.Missile = kit.missile;
		guns.bulletSound = new AudioClip("bulletSound", 1f);
		guns.missileSound = new AudioClip("missileSound", 2f);
		return guns;
	}

	/// <summary>An enemy jet: a trigger box, and a child that banks it with side boxes on layer 17.</summary>
	static GameObject EnemyJet(Kit kit)
	{
		GameObject jet = Make("Enemy Jet", Vector3.zero, null, "Enemy");
		jet.AddComponent<AudioSource>().clip = new AudioClip("jetPass", 3f);
		GunManager guns = Guns(jet, kit);
		// The gun points are 3 to each side and 12 ahead in the jet's own space.
		guns.LeftGunPos = Make("LeftGun", new Vector3(-3, 0, 12), jet.transform).transform;
		guns.RightGunPos = Make("RightGun", new Vector3(3, 0, 12), jet.transform).transform;
		AirUnitAI ai = jet.AddComponent<AirUnitAI>();
		ai.hp = Health(jet, 20, kit.wreckage, HealthBehaviour.TargetDisplayPriority.LOW, "enemyMarker");
		ai.gunManager = guns;
		// A trigger box of 14 × 6 × 16 on the default layer.
		Box(jet, new Vector3(14, 6, 16), true);
		jet.AddComponent<AirplaneMeshManager>().airplanes = Models(jet);

		GameObject body = Make("Body", Vector3.zero, jet.transform);
		Roll roll = body.AddComponent<Roll>();
		roll.parent = ai;
		roll.maxRoll = 45;
		// The nose is 9 ahead inside Body. The five side boxes sit 6 from it in each direction,
		// for example LeftSide at (-6, 0, 9). They are on RollSides, which meets no layer.
		roll.nose = Make("Nose", new Vector3(0, 0, 9), body.transform).transform;
		string[] sides = { "LeftSide", "RightSide", "TopSide", "BottomSide", "FrontSide" };
		Vector3[] offsets = { Vector3.right * -6, Vector3.right * 6, Vector3.up * 6, Vector3.down * 6, Vector3.forward * 6 };
		for (int i = 0; i < sides.Length; i++)
			Box(Make(sides[i], new Vector3(0, 0, 9) + offsets[i], body.transform, "Untagged", RollSides), new Vector3(6, 6, 6), true);
		return jet;
	}

	/// <summary>A boat with a turret on deck that holds its own course and height.</summary>
	static GameObject Boat(Kit kit, string name, Vector3 position)
	{
		GameObject boat = Make(name, position, null, "Enemy");
		Rigidbody body = boat.AddComponent<Rigidbody>();
		body.useGravity = false;
		// No gravity, and every axis of motion and rotation is frozen for the body.
		body.constraints = RigidbodyConstraints.FreezeAll;
		boat.AddComponent<ChangeRigidbodyInChildren>();
		BoatAI ai = boat.AddComponent<BoatAI>();
		ai.hb = Health(boat, 25, kit.explosion, HealthBehaviour.TargetDisplayPriority.LOW, "enemyMarker");
		Box(boat, new Vector3(12, 8, 40), false);
		// The turret is a child on deck, 6 up and 10 forward, and is tagged Enemy like the boat.
		Turret(kit, Make("Deck Turret", new Vector3(0, 6, 10), boat.transform, "Enemy"));
		return boat;
	}

	static TurretAI Turret(Kit kit, GameObject go)
	{
		TurretAI turret = go.AddComponent<TurretAI>();
		GunManager guns = Guns(go, kit);
		// Turrets override the shared gun settings with a 3 second lock-on and a 5 second reload.
		guns.lockonTime = 3;
		guns.reloadTime = 5;
		turret.hb = Health(go, 10, kit.explosion, HealthBehaviour.TargetDisplayPriority.LOW, "turretMarker");
		Box(go, new Vector3(8, 8, 8), false);
		return turret;
	}

	static Transform GroundAndRunway()
	{
		// The ground box is 100 thick, centred at y -50, so its top face lies at y 0.
		Box(Make("Ground", Vector3.zero, null, "Untagged", Ground), new Vector3(40000, 100, 40000), false, new Vector3(0, -50, 0));
		GameObject runway = Make("Runway", new Vector3(0, 0, 1500), null, "landing", Runway);
		// The runway spans z -500 to 3500, x -30 to 30 and y -2 to 2. The Player's start at (0, 3,
		// 0) is above it.
		Box(runway, new Vector3(60, 4, 4000), true);
		return runway.transform;
	}

	/// <summary>The Player on the runway, and Main Camera following it with the target pointer and the reticle.</summary>
	static GameObject Player(Kit kit, Transform target, Transform landing)
	{
		GameObject p = Make("Player", start);
		AudioSource audio = p.AddComponent<AudioSource>();
		MoveAirplane move = p.AddComponent<MoveAirplane>();
		// One clip serves as both the AudioSource's clip and MoveAirplane's flightSound.
		move.flightSound = audio.clip = new AudioClip("flightSound", 4f);
		move.BulletHit = new AudioClip("bulletHit", 0.5f);
		Throttle throttle = p.AddComponent<Throttle>();
		throttle.throttleSkin = new GUISkin();
		throttle.boostMeter = Tex("boostMeter", 16, 240);
		GunManager guns = Guns(p, kit);
		guns.LeftGunPos = Make("LeftGun", new Vector3(-3, 0, 12), p.transform).transform;
		guns.RightGunPos = Make("RightGun", new Vector3(3, 0, 12), p.transform).transform;
		guns.LeftMissilePos = Make("LeftPod", new Vector3(-5, -1, 10), p.transform).transform;
		guns.RightMissilePos = Make("RightPod", new Vector3(5, -1, 10), p.transform).transform;
		HUDWeapons hud = p.AddComponent<HUDWeapons>();
		hud.gunManager = guns;
		hud.HUDLightOn = Tex("HUDLightOn", 800, 480);
		hud.HUDLightOff = Tex("HUDLightOff", 800, 480);
		hud.pauseButton = Tex("pauseButton");
		// The Player gets 100 health at HIGH priority with no marker texture.
		Health(p, 100, kit.explosion, HealthBehaviour.TargetDisplayPriority.HIGH, null);
		HealthBar bar = p.AddComponent<HealthBar>();
		bar.healthTexture = Tex("healthTexture", 400, 60);
		bar.drainingTexture = Tex("drainingTexture", 400, 60);
		p.AddComponent<MissileIncoming>().notifySound = new AudioClip("missileWarning", 1f);
		p.AddComponent<AltiCompass>();
		p.AddComponent<AirplaneMeshManager>().airplanes = Models(p);
		Box(p, new Vector3(12, 4, 16), false);
		Rigidbody body = p.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.constraints = RigidbodyConstraints.FreezeAll;

		// At the start, the sensor's centre is at y 3 - 2 = 1 and its box covers 0.5 to 1.5,
		// inside the runway's -2 to 2. The CrashSensor covers y 2 to 4, above the ground's top at
		// 0.
		Box(Make("LandingSensor", new Vector3(0, -2, 0), p.transform, "Untagged", Landing), new Vector3(2, 1, 2), true).gameObject.AddComponent<LandingSensor>();
		Box(Make("CrashSensor", Vector3.zero, p.transform, "Untagged", Crash), new Vector3(2, 2, 2), true).gameObject.AddComponent<CrashSensor>();
		GameObject cloudSensor = Make("CloudSensor", Vector3.zero, p.transform, "Untagged", Cloud);
		Box(cloudSensor, new Vector3(2, 2, 2), true);
		cloudSensor.AddComponent<CloudSensor>();
		Make("Mist", Vector3.zero, cloudSensor.transform).AddComponent<ParticleEmitter>();

		// Placed 30 behind and 4 above the Player, the same numbers as the follow distance and
		// height set below. At the start this is (0, 7, -30).
		GameObject cam = Camera("Main Camera", p.transform.TransformPoint(0, 4, -30));
		CameraCustom follow = cam.AddComponent<CameraCustom>();
		follow.target = p;
		follow.distance = 30;
		follow.height = 4;
		TargetLocator locator = cam.AddComponent<TargetLocator>();
		locator.Target = target;
		locator.landing = landing;
		locator.markerLeft = Tex("markerLeft");
		locator.markerRight = Tex("markerRight");
		locator.markerUp = Tex("markerUp");
		locator.markerDown = Tex("markerDown");
		GameObject reticle = Make("ReticleCollider", Vector3.zero, cam.transform, "Untagged", Reticle);
		MissileLock lockOn = reticle.AddComponent<MissileLock>();
		lockOn.gunManager = guns;
		lockOn.reticle = Tex("reticle");
		lockOn.lockonRed = Tex("lockonRed");
		lockOn.lockonGreen = Tex("lockonGreen");
		// Hitbox and Ground give (1 << 8) | (1 << 10) = 256 + 1024 = 1280.
		lockOn.mask = (1 << Hitbox) | (1 << Ground);
		lockOn.lockOnTime = 1;
		// A 600-unit cube centred 350 ahead of the camera, covering 50 to 650 in front of it. It
		// is on Reticle, which meets only hit boxes.
		Box(reticle, new Vector3(600, 600, 600), true, new Vector3(0, 0, 350));
		return p;
	}

	static void CloudBank()
	{
		// To the left of the runway's line at height 300. It is on Cloud, so only the Player's
		// CloudSensor meets it.
		GameObject cloud = Make("Cloud", new Vector3(-600, 300, 2500), null, "Untagged", Cloud);
		cloud.AddComponent<CloudMovement>();
		Box(cloud, new Vector3(300, 150, 300), true);
	}

	static EnemySpawner Spawner(string name, Vector3 position, string tag, EnemyType type, GameObject[] prefabs, GameObject primary, GameObject secondary, int max, int total)
	{
		GameObject go = Make(name, position, null, tag);
		EnemySpawner spawner = go.AddComponent<EnemySpawner>();
		spawner.enemyType = type;
		spawner.prefabs = prefabs;
		// A single spawn point, a child at the spawner's own position.
		spawner.spawners = new[] { Make("SpawnPoint", Vector3.zero, go.transform).transform };
		spawner.primaryTarget = primary;
		spawner.secondaryTarget = secondary;
		spawner.maxEnemies = max;
		spawner.totalEnemies = total;
		return spawner;
	}

	/// <summary>
	/// Map_1 to Map_9: an objective ahead on the runway's heading, the carrier to defend beside the
	/// runway, turrets round the objective, enemy jets, and a cloud; Map_2 adds attacking boats and
	/// Map_8 the convoy.
	/// </summary>
	static void Campaign(int map)
	{
		Kit kit = Weapons();
		GameState("GameState", 1, 1);
		Transform runway = GroundAndRunway();
		// The objective is straight ahead on the runway's heading. Its 80 × 600 × 80 box, centred
		// at y 300, reaches from the ground at 0 to 600.
		GameObject objective = Make("Supply Depot", new Vector3(0, 300, 5200), null, "Enemy");
		Health(objective, 20, kit.explosion, HealthBehaviour.TargetDisplayPriority.HIGH, "destroyMarker");
		objective.AddComponent<Objective>();
		Box(objective, new Vector3(80, 600, 80), false);
		// The carrier lies beside the runway, whose edge is at x 30, starting near the runway's
		// start.
		GameObject carrier = Make("Carrier", new Vector3(150, 10, 200), null, "Friend");
		Health(carrier, 60, kit.explosion, HealthBehaviour.TargetDisplayPriority.HIGH, "defendMarker");
		carrier.AddComponent<DefenseObjective>();
		Box(carrier, new Vector3(40, 20, 300), false);
		// The Player's target pointer aims at the objective, and the runway serves as its landing.
		GameObject player = Player(kit, objective.transform, runway);

		// The turret group sits under the objective on the ground. Its two turrets are 150 to each
		// side.
		GameObject battery = Make("Turrets", new Vector3(0, 0, 5200));
		battery.AddComponent<SetTurretsTarget>().Target = player;
		Turret(kit, Make("Turret", new Vector3(-150, 5, 0), battery.transform, "Enemy"));
		Turret(kit, Make("Turret", new Vector3(150, 5, 0), battery.transform, "Enemy"));

		// At most 2 enemy jets at once, 6 in all. The Player is the primary target and the carrier
		// the secondary.
		EnemySpawner spawner = Spawner("EnemySpawner", new Vector3(3000, 600, 6000), "Respawn", EnemyType.airplane, new[] { kit.jet }, player, carrier, 2, 6);
		spawner.guardPoint = Make("GuardPoint", new Vector3(0, 500, 5000)).transform;
		CloudBank();

		if (map == 2)
		{
			GameObject boat = Boat(kit, "Pirate Boat", new Vector3(1500, 4, 2500));
			// The boat is sent at the carrier rather than at the Player.
			boat.GetComponent<BoatAI>().target = carrier;
		}
		if (map == 8)
		{
			GameObject road = Make("Road", Vector3.zero);
			Path path = road.AddComponent<Path>();
			// Four stops at y 2, heading along +Z on the left of the runway. The truck starts at
			// the first stop.
			Vector3[] stops = { new Vector3(-2000, 2, 1000), new Vector3(-2000, 2, 2000), new Vector3(-1500, 2, 2800), new Vector3(-1500, 2, 3800) };
			path.Postions = new Transform[stops.Length];
			for (int i = 0; i < stops.Length; i++)
			{
				// Nodes are on PathNode, which meets only hit boxes, and their trigger boxes are
				// 20 units on each side.
				GameObject node = Make("Node" + i, stops[i], road.transform, "Untagged", PathNode);
				node.AddComponent<MeshRenderer>();
				node.AddComponent<TurnOffMeshInChildren>();
				Box(node, new Vector3(20, 20, 20), true);
				path.Postions[i] = node.transform;
			}
			GameObject truck = Make("Convoy Truck", stops[0], null, "Enemy");
			Health(truck, 10, kit.explosion, HealthBehaviour.TargetDisplayPriority.LOW, "destroyMarker");
			Box(truck, new Vector3(4, 4, 10), false);
			truck.AddComponent<GroundUnit>().path = path;
		}
	}

	static void Practice()
	{
		Kit kit = Weapons();
		GameState("GameState", 0, 0);
		// There is no objective, so the target pointer gets null, and the counts given to
		// GameState are 0 and 0.
		Player(kit, null, GroundAndRunway());
		CloudBank();
	}

	/// <summary>Survival: air and sea spawners fed by EnduranceSpawner, and a boss that circles its spawn point.</summary>
	static void Survival(int map)
	{
		Kit kit = Weapons();
		// The map number is part of the state object's name, so each survival map has its own.
		GameObject state = GameState("GameState_Endurance" + map, 0, 0);
		EnduranceSpawner rounds = state.AddComponent<EnduranceSpawner>();
		GameObject player = Player(kit, null, GroundAndRunway());

		// This is the kit's jet prefab itself, not a copy, so EnduranceObjective is added to the
		// object the air spawner is given.
		GameObject jet = kit.jet;
		jet.AddComponent<EnduranceObjective>().isAirTarget = true;
		GameObject[] boats = new GameObject[4];
		for (int i = 0; i < boats.Length; i++)
		{
			// Four boat prefabs, each made at the origin and turned into a prefab before it gets
			// its EnduranceObjective.
			boats[i] = Engine.Prefab(Boat(kit, "Boat" + i, Vector3.zero));
			boats[i].AddComponent<EnduranceObjective>();
		}
		// Air: at most 4 at once and 10 in all. Sea, below: at most 2 and 5. Both spawners aim at
		// the Player only.
		rounds.airplaneSpawner = Spawner("AirSpawner", new Vector3(3000, 600, 6000), "Untagged", EnemyType.airplane, new[] { jet }, player, player, 4, 10);
		rounds.airplaneSpawner.guardPoint = Make("GuardPoint", new Vector3(0, 500, 4000)).transform;
		rounds.boatSpawner = Spawner("BoatSpawner", new Vector3(-3000, 4, 5000), "Untagged", EnemyType.boat, boats, player, player, 2, 5);

		// The boss is a prefab tagged Enemy, with 50 health and HIGH priority.
		GameObject boss = Engine.Prefab(Make("Boss", Vector3.zero, null, "Enemy"));
		boss.AddComponent<CircleAroundPoint>();
		boss.AddComponent<EnduranceBoss>();
		Health(boss, 50, kit.explosion, HealthBehaviour.TargetDisplayPriority.HIGH, "destroyMarker");
		Box(boss, new Vector3(30, 10, 40), false);
		rounds.possibleBosses = new[] { boss };
		rounds.bossSpawnLocation = Make("BossSpawn", new Vector3(0, 800, 4000)).transform;
		// Throttle is taken from the Player that Player built, so the Player must exist before
		// this line.
		rounds.sliderBarRef = player.GetComponent<Throttle>();
		rounds.reportStyle = new GUIStyle();
		rounds.buttonStyle = new GUIStyle();
	}

	static GameObject Ring(Vector3 position)
	{
		GameObject ring = Make("Ring", position);
		RingBehaviour rb = ring.AddComponent<RingBehaviour>();
		rb.currentTexture = Tex("ringCurrent");
		rb.leftTexture = Tex("arrowLeft");
		rb.rightTexture = Tex("arrowRight");
		rb.upTexture = Tex("arrowUp");
		rb.downTexture = Tex("arrowDown");
		// The renderer shows ringNext, while RingBehaviour keeps the current-ring and arrow
		// textures.
		ring.AddComponent<MeshRenderer>().material.mainTexture = Tex("ringNext");
		// The trigger box starts disabled.
		Box(ring, new Vector3(80, 80, 20), true).enabled = false;
		return ring;
	}

	/// <summary>The object the ring spawners sit on, named by the key MenuManager reads their best under.</summary>
	static GameObject RingState(string key, out GameObject player)
	{
		Kit kit = Weapons();
		// The key becomes the state object's name, which the spawner added by the caller sits on.
		GameObject state = GameState(key, 0, 0);
		player = Player(kit, null, GroundAndRunway());
		return state;
	}

	/// <summary>Time trial: rings one after another on the runway's heading, climbing as the jet does after take-off.</summary>
	static void RingsTime(int map)
	{
		// The keys differ by map. Maps 1 and 2 give "GameState Map_Rings_Time1" with a space, map
		// 3 gives "GameState_Map_Rings_Time3", and maps 4 to 7 give "GameState_Rings_Time4" and so
		// on.
		string key = map <= 2 ? "GameState Map_Rings_Time" + map : map == 3 ? "GameState_Map_Rings_Time3" : "GameState_Rings_Time" + map;
		GameObject state = RingState(key, out GameObject player);
		RingSpawnerTime spawner = state.AddComponent<RingSpawnerTime>();
		spawner.ringObject = Engine.Prefab(Ring(Vector3.zero));
		// The first ring is at z 1200, height 78. Each later location adds 800 in z and 56 in
		// height: 134 at 2000, 190 at 2800, 246 at 3600.
		spawner.firstRing = Ring(new Vector3(0, 78, 1200));
		spawner.firstRing.GetComponent<RingBehaviour>().ringSpawner = spawner;
		spawner.ringLocations = new[] { new Vector3(0, 134, 2000), new Vector3(0, 190, 2800), new Vector3(0, 246, 3600) };
		spawner.sliderBarRef = player.GetComponent<Throttle>();
		spawner.reportStyle = new GUIStyle();
		spawner.buttonStyle = new GUIStyle();
	}

	/// <summary>Ring endurance: each pass adds time and spawns the next ring at random inside the box.</summary>
	static void RingsEndurance(int map)
	{
		GameObject state = RingState("GameState Map_Rings_Endur" + map, out GameObject player);
		RingSpawnerEndurance spawner = state.AddComponent<RingSpawnerEndurance>();
		spawner.ringObject = Engine.Prefab(Ring(Vector3.zero));
		spawner.firstRing = Ring(new Vector3(0, 78, 1200));
		spawner.firstRing.GetComponent<RingBehaviour>().ringSpawner = spawner;
		spawner.sliderBarRef = player.GetComponent<Throttle>();
		// The run starts with 30 seconds on the clock.
		spawner.timeAtStart = 30;
		// Each new ring is placed between these offsets from the last one, kept between heights
		// 100 and 600 and within -3000 to 3000 on the flat axes.
		spawner.minDistanceFromLast = new Vector3(100, 20, 200);
		spawner.maxDistanceFromLast = new Vector3(300, 80, 400);
		spawner.spawnCeiling = 600;
		spawner.spawnFloor = 100;
		spawner.spawnBoxMax = 3000;
		spawner.spawnBoxMin = -3000;
		spawner.timerStyle = new GUIStyle();
		spawner.buttonStyle = new GUIStyle();
	}
}
