/*
 * Exercises level loading and the obstacle actors of a run, on scenes built by hand. Level makes a
 * chapter-2 level whose ZhangAi and HuDong loaders read XML rows of name and x, y, z coordinates.
 * It registers the obstacle prefabs under their chapter path and returns the GouMai shop, which
 * locks or unlocks the skill obstacles by the bought list and the level number. Run places Ren at
 * x 0 with the pieces its Parkour looks up, while Actor, Bird and Bridge add the moving obstacles.
 * Tests then step the engine a set number of frames and check velocities, animation names and
 * collider states.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ObstacleTests
{
	// A level scene: its properties, the ZhangAi/HuDong/TeShu roots and the loaders with GouMai;
	// obstacle prefabs KuaLan, XiaHua and LaoBo (holding TeShu_LaoBo beside its ShanBi); 41001 bought.
	static GouMai Level(int levelNum, string badRow = "")
	{
		Host.Start();
		// Only action 41001 is bought; the shop table also lists 41002, which stays unbought.
		Global.ActionBuyList.Add("41001");
		GameObject level = Host.Make("Level");
		Barrierproperties bp = Host.Make<Barrierproperties>("Barrierproperties", level.transform);
		bp.chapter_num = 2;
		bp.level_num = levelNum;
		// These roots are found later by GameObject.Find, so their names must match exactly.
		foreach (string root in new[] { "ZhangAi", "HuDong", "TeShu" }) Host.Make(root, level.transform);
		GameObject laoBo = EngineHost.Prefab("LaoBo");
		Host.Make("ShanBi", laoBo.transform);
		// Each skill obstacle starts locked, with its collider and both renderers off and a Suo
		// child; unlocking turns these on and hides Suo.
		foreach (GameObject skill in new[] { EngineHost.Prefab("KuaLan"), EngineHost.Prefab("XiaHua"), Host.Make("TeShu_LaoBo", laoBo.transform) })
		{
			skill.AddComponent<BoxCollider>().enabled = false;
			Host.Make<MeshRenderer>("frame", skill.transform).enabled = false;
			Host.Make<MeshRenderer>("symbol", skill.transform).enabled = false;
			Host.Make("Suo", skill.transform);
			// TeShu_LaoBo is a child of LaoBo, so LaoBo is registered for it, while the other two
			// are registered as themselves.
			GameObject prefab = skill.transform.parent == null ? skill : laoBo;
			EngineHost.Register("GameObJect/ZhangAi/2/" + prefab.name, prefab);
		}
		GameObject loader = Host.Make("Loader", level.transform);
		// badRow is placed after the first row, so a broken row can stop XiaHua and LaoBo from
		// loading.
		loader.AddComponent<ZhangAiLoading>().Text_JinBi = new TextAsset("<ROOT><table name='KuaLan' x='100' y='-10' z='0'/>" + badRow
			+ "<table name='XiaHua' x='200' y='-10' z='0'/><table name='LaoBo' x='300' y='-10' z='0'/></ROOT>");
		loader.AddComponent<HuDongLoading>().Text_JinBi = new TextAsset("<ROOT><table name='Niao2' x='150' y='20' z='0'/></ROOT>");
		GouMai shop = loader.AddComponent<GouMai>();
		shop.actions = new TextAsset("<ROOT><table id='41001' price='300'/><table id='41002' price='500'/></ROOT>");
		level.SetActive(true);
		EngineHost.Step();
		return shop;
	}

	static Transform ZhangAi(string path)
	{
		// FindChild accepts a slash path, so "LaoBo/TeShu_LaoBo" reaches a nested obstacle.
		return GameObject.Find("ZhangAi").transform.FindChild(path);
	}

	[Fact]
	public void LevelPlacesItsRowsAndUnlocksOnlyBoughtSkills()
	{
		// At level 3 only KuaLan is unlocked, matching the single bought action, while XiaHua and
		// LaoBo's TeShu_LaoBo stay locked.
		GouMai shop = Level(3);
		Transform kuaLan = ZhangAi("KuaLan"), xiaHua = ZhangAi("XiaHua");
		Assert.Equal(new Vector3(100, -10, 0), kuaLan.position);
		Assert.Equal(new Vector3(300, -10, 0), ZhangAi("LaoBo").position);
		Assert.Equal(new Vector3(150, 20, 0), GameObject.Find("HuDong").transform.FindChild("Niao2").position);
		Assert.True(kuaLan.collider.enabled && kuaLan.FindChild("frame").renderer.enabled && kuaLan.FindChild("symbol").renderer.enabled);
		Assert.False(kuaLan.FindChild("Suo").gameObject.activeSelf);
		Assert.False(xiaHua.collider.enabled || xiaHua.FindChild("frame").renderer.enabled || ZhangAi("LaoBo/TeShu_LaoBo").collider.enabled);
		Assert.True(xiaHua.FindChild("Suo").gameObject.activeSelf);
		Assert.Equal(1, shop.tesu_all);
	}

	[Fact]
	public void LevelTenUnlocksEverySkillButCountsOnlyBoughtOnes()
	{
		// At level 10 every skill obstacle is unlocked and LaoBo's ShanBi is hidden, yet tesu_all
		// still counts only the one bought action.
		GouMai shop = Level(10);
		Transform teShu = ZhangAi("LaoBo/TeShu_LaoBo");
		Assert.True(ZhangAi("XiaHua").collider.enabled && teShu.collider.enabled && teShu.FindChild("frame").renderer.enabled);
		Assert.False(ZhangAi("XiaHua/Suo").gameObject.activeSelf || ZhangAi("LaoBo/ShanBi").gameObject.activeSelf);
		Assert.Equal(1, shop.tesu_all);
	}

	[Fact]
	public void RowWithoutCoordinateStopsTheRestOfTheLevel()
	{
		// The row with no x throws once CeShen has been created, leaving only KuaLan and
		// CeShen(Clone) under ZhangAi and an exception in the log.
		GouMai shop = Level(3, "<table name='CeShen' y='0' z='0'/>");
		Transform zhangAi = GameObject.Find("ZhangAi").transform;
		Assert.Equal(new[] { "KuaLan", "CeShen(Clone)" }, Enumerable.Range(0, zhangAi.childCount).Select(i => zhangAi.GetChild(i).name));
		Assert.Contains(EngineHost.Logs, l => l.Contains("Exception"));
		Assert.Equal(1, shop.tesu_all);
	}

	// A run: Ren (skeletons Ren0..Ren3) at x 0 running right, the dodge effect, BiXue, the camera.
	static Parkour Run(float y, out Transform level)
	{
		Host.Start();
		// isOver 0 means the run is on; the 1000 timer and 700 total distance set the run's
		// length.
		Global.isOver = 0;
		Global.power = 5;
		Global.timer = 1000;
		Global.totalDistance = 700;
		level = Host.Make("Level").transform;
		Host.Make<Barrierproperties>("Barrierproperties", level).chapter_num = 3;
		Host.Make("Camera", level);
		Host.Make<MeshRenderer>("BiXue", level);
		// The dodge effect's ShanBi skeleton starts hidden.
		EffectAnimationManager effect = Host.Make<EffectAnimationManager>("AnimationItem002", level);
		effect.Item = Host.Make<SkeletonAnimation>("ShanBi", effect.transform).gameObject;
		effect.Item.SetActive(false);
		Parkour par = Host.Ren(level);
		// The y value decides the bridge case: at -10 Ren passes below the bridge, at 0 Ren is on
		// its level.
		par.transform.position = new Vector3(0, y, 0);
		return par;
	}

	static SkeletonAnimation Animal(string name, Transform parent)
	{
		SkeletonAnimation skeleton = Host.Make<SkeletonAnimation>(name, parent);
		skeleton.gameObject.AddComponent<AnimalTest>();
		return skeleton;
	}

	/// <summary>
	/// Each actor gets a collider and rigidbody so that tests can read its velocity, plus an
	/// optional skeleton child whose animation Playing reports.
	/// </summary>
	static GameObject Actor<T>(string name, float x, string skeleton, Transform level) where T : Component
	{
		GameObject go = Host.Make(name, level);
		go.transform.position = new Vector3(x, 0, 0);
		go.AddComponent<BoxCollider>();
		go.AddComponent<Rigidbody>();
		go.AddComponent<T>();
		if (skeleton != null) Animal(skeleton, go.transform);
		return go;
	}

	static HuDong Bird(float velocity, Transform level)
	{
		HuDong bird = Actor<HuDong>("Niao2", 150, null, level).GetComponent<HuDong>();
		bird.gameObject.AddComponent<SkeletonAnimation>();
		bird.gameObject.AddComponent<AnimalTest>();
		bird.Anim_Name = "fei";
		bird.Velocity_X = velocity;
		return bird;
	}

	static GameObject Bridge(Transform level)
	{
		GameObject bridge = Host.Make("TianQiao", level);
		// QiaoXia sits at x 60; Ding and Ti are the colliders that the bridge switches.
		Host.Make("QiaoXia", bridge.transform).transform.position = new Vector3(60, 0, 0);
		Host.Make<BoxCollider>("Ding", bridge.transform);
		Host.Make<BoxCollider>("Ti", bridge.transform);
		bridge.AddComponent<TianQiao>();
		return bridge;
	}

	static string Playing(GameObject actor, string skeleton)
	{
		return actor.transform.FindChild(skeleton).GetComponent<SkeletonAnimation>().animationName;
	}

	[Fact]
	public void ObstaclesPatrolChaseAndReactToRen()
	{
		Transform level;
		// Ren starts below the bridge, and every actor is placed ahead at a fixed x.
		Parkour ren = Run(-10, out level);
		GameObject[] walkers = { Actor<NPC>("NPC", 500, "Animal", level), Actor<LaoBo>("LaoBo", 500, "LiuGou", level), Actor<LingDao>("LingDao", 500, "LingDao_P", level) };
		walkers[0].transform.FindChild("Animal").localScale = new Vector3(-3, 3, 1);
		GameObject siJi = Actor<SiJi>("SiJi", 300, "s002", level);
		HuDong bird = Bird(20, level);
		GameObject bridge = Bridge(level);
		GameObject miShu = Actor<MiShu>("MiShu", 700, "ren2", level), niLu = Actor<NiLu>("NiLu", 700, "s005", level), sheShui = Actor<SheShui>("SheShui", 700, "s006", level);
		Host.Make("MiShu_P", miShu.transform);
		level.gameObject.SetActive(true);

		// After 40 steps Ding is still on; by 90 steps, with Ren below, both bridge colliders are
		// off.
		EngineHost.Step(40);
		Assert.True(bridge.transform.FindChild("Ding").collider.enabled);
		EngineHost.Step(50);
		Assert.False(bridge.transform.FindChild("Ding").collider.enabled || bridge.transform.FindChild("Ti").collider.enabled);
		// SiJi and the bird stay still until Ren comes near.
		Assert.Equal(Vector3.zero, siJi.rigidbody.velocity);
		Assert.Equal(Vector3.zero, bird.rigidbody.velocity);
		// By 200 steps SiJi drives at -50 playing "go" with both sounds on, and the bird flies at
		// its own 20.
		EngineHost.Step(110);
		Assert.Equal(new Vector3(-50, 0, 0), siJi.rigidbody.velocity);
		Assert.Equal("go", Playing(siJi, "s002"));
		Assert.True(AudioController.IsPlaying("22001") && AudioController.IsPlaying("23001"));
		Assert.Equal(new Vector3(20, 0, 0), bird.rigidbody.velocity);
		Assert.Equal("fei", bird.GetComponent<SkeletonAnimation>().animationName);
		// The walkers patrol toward Ren at -10, and the NPC's flipped x scale of -3 is turned to
		// +3.
		Assert.All(walkers, w => Assert.Equal(-10, w.rigidbody.velocity.x));
		Assert.Equal(new Vector3(3, 3, 1), walkers[0].transform.FindChild("Animal").localScale);
		// While the run is on, MiShu does not react to Ren staying in its trigger.
		miShu.SendMessage("OnTriggerStay", ren.collider);
		Assert.Null(Playing(miShu, "ren2"));
		// After 690 steps in all, the walkers turn and move at +10.
		EngineHost.Step(490);
		Assert.All(walkers, w => Assert.Equal(10, w.rigidbody.velocity.x));

		// Twenty more steps end the run (isOver 1); only after that do the trigger reactions below
		// play.
		EngineHost.Step(20);
		Assert.Equal(1, Global.isOver);
		miShu.SendMessage("OnTriggerStay", ren.collider);
		niLu.SendMessage("OnTriggerStay", ren.collider);
		sheShui.SendMessage("OnTriggerEnter", ren.collider);
		Assert.Equal("104", Playing(miShu, "ren2"));
		Assert.Equal("go", Playing(niLu, "s005"));
		Assert.Equal("go", Playing(sheShui, "s006"));
		niLu.SendMessage("OnTriggerExit", ren.collider);
		Assert.Equal("go0", Playing(niLu, "s005"));

		GameObject[] knocked = walkers.Concat(new[] { siJi }).ToArray();
		foreach (GameObject actor in knocked)
		{
			// HuDun is set before each hit so that every actor is met with the shield on.
			ren.HuDun = true;
			ren.gameObject.SendMessage("OnTriggerEnter", actor.collider);
		}
		EngineHost.Step();
		float[] at = knocked.Select(a => a.transform.position.x).ToArray();
		// Knocked actors stop: their positions stay the same over 30 steps and their velocity is
		// zero.
		EngineHost.Step(30);
		Assert.Equal(at, knocked.Select(a => a.transform.position.x));
		Assert.All(knocked, a => Assert.Equal(Vector3.zero, a.rigidbody.velocity));
		Assert.Null(Playing(siJi, "s002"));
		Assert.DoesNotContain(EngineHost.Logs, l => l.Contains("Exception"));
	}

	[Fact]
	public void BridgeHoldsRenAboveAndTestRunIsSilent()
	{
		Transform level;
		Parkour ren = Run(0, out level);
		// The test flag keeps the run silent: SiJi still drives at -50, but neither sound plays.
		ren.test = true;
		GameObject bridge = Bridge(level);
		GameObject siJi = Actor<SiJi>("SiJi", 250, "s002", level);
		HuDong bird = Bird(0, level);
		level.gameObject.SetActive(true);
		EngineHost.Step(150);
		// With Ren at y 0, both bridge colliders stay on after 150 steps.
		Assert.True(bridge.transform.FindChild("Ding").collider.enabled && bridge.transform.FindChild("Ti").collider.enabled);
		Assert.Equal("fei", bird.GetComponent<SkeletonAnimation>().animationName);
		Assert.Equal(Vector3.zero, bird.rigidbody.velocity);
		Assert.Equal(-50, siJi.rigidbody.velocity.x);
		Assert.False(AudioController.IsPlaying("22001") || AudioController.IsPlaying("23001"));
	}
}
