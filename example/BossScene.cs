using UnityEngine;
using UnityEngine.AI;

public static partial class Scenes
{
	// "unreal" (level 1) and "unreal2".."unreal5": the boss arena. The floor's top is at y = -1,
	// walls at x = +-21; the hero drops in at the left (Stet puts it at x 0), the boss and all its
	// move points stand to the hero's right, so shots fired along the hero's facing (+x) reach it.
	public static void Boss(int level)
	{
		Stet();
		GameObject floor = Floor("floor", new Vector3(0f, -1.5f, 0f), new Vector2(44f, 1f));
		floor.AddComponent<BoxCollider>().size = new Vector3(44f, 1f, 20f); // the boss's 3D ground test
		Floor("wallL", new Vector3(-21.5f, 5f, 0f), new Vector2(1f, 14f), Layers.Wall);
		Floor("wallR", new Vector3(21.5f, 5f, 0f), new Vector2(1f, 14f), Layers.Wall);

		GameObject hero = Hero(new Vector3(-10f, 5f, 0f));
		Hero h = hero.GetComponent<Hero>();
		GameObject cam = HeroCamera(hero);
		Hud(hero);

		// the boss: BossEnemy on "boss", its hit box bosscl on "bosscl" (tag BOSS) that follows it
		Vector3 bp = new Vector3(10f, 0f, 0f);
		GameObject boss = Obj("boss", bp);
		boss.layer = Layers.Boss;
		boss.AddComponent<NavMeshAgent>();
		boss.AddComponent<AudioSource>();
		BossEnemy be = boss.AddComponent<BossEnemy>();
		be.stge = (BossEnemy.StageLevel)(level - 1);
		be.ground = 1 << Layers.Ground;
		be.hero = 1 << Layers.Hero;
		be.item = 1 << Layers.Item;
		be.heroGO = hero;
		be.camer = cam;
		be.anim = boss.AddComponent<Animator>();
		be.sund2 = Obj("walkse", bp, boss.transform).AddComponent<AudioSource>();
		be.gunpo = Obj("gunpo", bp + new Vector3(1f, -0.5f, 0f), boss.transform);
		be.guntama = h.guntama;
		be.guntama2 = h.guntama2;
		be.guntama3 = h.guntama3;
		be.wrokEF = Obj("walkfx", bp, boss.transform);
		be.LaserModel = Obj("LaserModel", bp, boss.transform);
		be.StunModel = Obj("StunModel", bp, boss.transform);
		be.SingleShotModel = Obj("SingleShotModel", bp, boss.transform);
		be.SpreadModel = Obj("SpreadModel", bp, boss.transform);
		be.PiercingModel = Obj("PiercingModel", bp, boss.transform);
		be.LongLaserModel = Obj("LongLaserModel", bp, boss.transform);
		be.UnarmedModel = Obj("UnarmedModel", bp, boss.transform);
		foreach (GameObject m in new[] { be.LaserModel, be.StunModel, be.SingleShotModel, be.SpreadModel, be.PiercingModel, be.LongLaserModel, be.UnarmedModel })
		{
			m.transform.localPosition = new Vector3(1f, 0f, 0f); // held in front, turning with the boss
			WeaponHit(m, boss, true);
		}
		SkinnedMeshRenderer skin = Obj("bossbody", bp, boss.transform).AddComponent<SkinnedMeshRenderer>();
		be.LowerLeftPoint = Obj("LowerLeftPoint", new Vector3(3f, 0f, 0f));
		be.LowerRightPoint = Obj("LowerRightPoint", new Vector3(18f, 0f, 0f));
		be.sita2 = Obj("sita2", new Vector3(5f, 0f, 0f));
		be.sita1 = Obj("sita1", new Vector3(16f, 0f, 0f));
		be.mannaka = Obj("mannaka", new Vector3(10f, 0f, 0f));
		be.target = new GameObject[4];
		for (int i = 0; i < 4; i++)
			be.target[i] = Obj("target" + i, new Vector3(4f + 4f * i, 0f, 0f));
		be.JumpSound = Clip("bossjump");
		be.DeathSound = Clip("bossvoice");
		be.wrke = Clip("bosswalk");
		be.jpoff = Clip("bossland");
		be.DamageSound = Clip("bossdamage");
		be.dedb = Clip("bossblast");
		be.bukiad = new AudioClip[9];
		for (int i = 0; i < 9; i++)
			be.bukiad[i] = Clip("bossshot" + i);
		be.ExploadObj = ExplosionPrefab("bossBlast", Explosion.ShotKind.Explosive, false);
		be.deadob = DeathPrefab("bossDead");

		GameObject hit = Obj("bosscl", bp);
		hit.tag = "BOSS";
		hit.layer = Layers.Boss;
		hit.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		BoxCollider2D box = hit.AddComponent<BoxCollider2D>();
		box.size = new Vector2(2f, 3f);
		box.isTrigger = true;
		hit.AddComponent<AudioSource>();
		bosscl bc = hit.AddComponent<bosscl>();
		bc.BossObject = boss;
		bc.hitClip = Clip("bosshit");
		bc.skinR = new SkinnedMeshRenderer[] { skin };
		be.BossObject = hit;

		// boss camera switches (the camera follows the hero's double, player2, once the boss is down)
		heroC hc = cam.GetComponent<heroC>();
		hc.BossObject = boss;
		hc.BossCamera = Obj("BossCamera", new Vector3(10f, 3f, -15f)).AddComponent<Camera>();
		hc.ChaseCamera = Obj("ChaseCamera", new Vector3(-10f, 3f, -15f)).AddComponent<Camera>();

		// backdrop that the hero's exit (Hero.OPen) moves to its first target
		GameObject back = Obj("haikei", new Vector3(0f, 5f, 20f));
		busbot bb = back.AddComponent<busbot>();
		bb.FirstTarget = Obj("haikei1", new Vector3(0f, 30f, 20f));
		bb.SecondTarget = Obj("haikei2", new Vector3(0f, 5f, 20f));
		h.Background = back;

		// pickups that come back after their delay: life, ammo and one of each weapon, on the hero's
		// way in and among the boss's targets (x 3..18), so the boss walks over them too
		BossPickup("life", DropItem.PickupKind.PU, new Vector3(-16f, -0.5f, 0f));
		BossPickup("ammo", DropItem.PickupKind.TT, new Vector3(0f, -0.5f, 0f));
		DropItem.PickupKind[] kinds = { DropItem.PickupKind.bz, DropItem.PickupKind.pz, DropItem.PickupKind.lz, DropItem.PickupKind.fb,
			DropItem.PickupKind.ll, DropItem.PickupKind.bb, DropItem.PickupKind.sb, DropItem.PickupKind.lt };
		float[] at = { -12f, -6f, 2.5f, 4.5f, 6.5f, 13f, 15f, 17f }; // none under the boss's box at its start (x 9..11)
		for (int i = 0; i < kinds.Length; i++)
			BossPickup("weapon" + kinds[i], kinds[i], new Vector3(at[i], -0.5f, 0f));
	}

	// a DropItem pickup of the boss stage (boss = true)
	public static GameObject BossPickup(string name, DropItem.PickupKind kind, Vector3 pos)
	{
		DropItem d = Pickup(name, pos);
		d.Kind = kind;
		d.boss = true;
		return d.gameObject;
	}

	// a DropItem pickup with its models, materials and sounds
	public static DropItem Pickup(string name, Vector3 pos)
	{
		GameObject go = Obj(name, pos);
		go.layer = Layers.Item;
		go.AddComponent<CircleCollider2D>().isTrigger = true;
		go.AddComponent<AudioSource>();
		DropItem d = go.AddComponent<DropItem>();
		d.LifeModel = Child("LifeModel", go.transform);
		d.CylinderModel = Child("CylinderModel", go.transform);
		d.CubeModel = Child("CubeModel", go.transform);
		d.CubeModel.AddComponent<MeshRenderer>();
		d.BigBatMaterial = Mat("bb");
		d.BronzeSwordMaterial = Mat("bz");
		d.FireBallMaterial = Mat("fb");
		d.LaserLanceMaterial = Mat("ll");
		d.LightTorchMaterial = Mat("lt");
		d.LaserZapMaterial = Mat("lz");
		d.PoisonZapMaterial = Mat("pz");
		d.SpikeBallMaterial = Mat("sb");
		d.LifeClip = Clip("life");
		d.AmmoClip = Clip("ammo");
		d.WeaponClip = Clip("weapon");
		return d;
	}
}
