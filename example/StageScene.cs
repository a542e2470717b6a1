// The stage scene "stt". StageController lays its blocks over x 0..563.5 in rows y 5..25. Solid
// ground (top at y = 0) lies left of x 0, under the start point (-10, 1.5), and right of x 560, on
// past the goal (x 572) for the goal opening's run. Between them the floor is the signs' pieces
// (sitaab) alone: a missing piece is a hole, a loosed one falls away, and what falls in reaches
// the kill zone (dessit) below. Blocks are 3.5 x 3, so a row's neighbours touch and an enemy
// 2 above a block's centre stands on it, at the height of a hero standing there.
using UnityEngine;

public static partial class Scenes
{
	public static void Stage()
	{
		// the stage StageController will play: the kept Stet's stage, or the one after its boss
		var kept = Object.FindObjectOfType<global::Stet>();
		int n = kept == null ? 0 : (int)kept.stge2;
		int stage = n < 5 ? n + 1 : n < 9 ? n - 3 : 1;

		Stet();
		var start = Obj("start", new Vector3(-10f, 1.5f, 0f));
		var hero = Hero(start.transform.position);
		var cam = HeroCamera(hero);
		Hud(hero);
		Floor("ground", new Vector3(-20f, -0.5f, 0f), new Vector2(40f, 1f));
		Floor("ground2", new Vector3(880f, -0.5f, 0f), new Vector2(640f, 1f));

		var kill = Obj("dessit", new Vector3(580f, -20f, 0f));
		var kc = kill.AddComponent<BoxCollider2D>();
		kc.size = new Vector2(2000f, 4f);
		kc.isTrigger = true;
		kill.AddComponent<dessit>().GroundLayer = 1 << Layers.Ground;

		var ground = 1 << Layers.Ground;
		var effect = AttackEffectPrefab();
		var sc = Obj("StageController", Vector3.zero).AddComponent<StageController>();
		sc.Hero = hero;
		sc.camer = cam;
		var zako = EnemyPrefab(effect);
		sc.Aste = BlockPrefab("Aste", zako);
		sc.Bste = BlockPrefab("Bste", zako);

		// the flag: stage dressing, signs with floor pieces, bombs
		var flag = Obj("sitaAA", new Vector3(572f, 0f, 0f));
		flag.AddComponent<AudioSource>();
		var f = flag.AddComponent<sitaAA>();
		var ft = flag.transform;
		f.stage = sc.gameObject;
		f.haikei = Mat("haikei");
		f.bossMaterial = Mat("bossMaterial");
		f.rebornMaterial = Mat("rebornMaterial");
		f.goalClip = Clip("goalMusic");
		f.tenten = Child("tenten", ft);
		f.rebornOne = Child("rebornOne", ft);
		f.rebornTwo = Child("rebornTwo", ft);
		f.reru = Child("reru", ft);
		f.reru2 = Child("reru2", ft);
		f.reru3 = Child("reru3", ft);
		f.reru4 = Child("reru4", ft);
		f.bous = Child("bous", ft);
		f.bous2 = Child("bous2", ft);
		var signs = new GameObject[8];
		for (int k = 0; k < 8; k++)
		{
			var sign = Obj("sign" + (k + 1), new Vector3(k * 70f, 0f, 0f));
			var s = sign.AddComponent<sitaa>();
			var slots = new GameObject[5];
			for (int j = 0; j < 5; j++)
			{
				// thin piece whose top is the ground's top, so its centre is within reach of the hero
				var p = Floor("Slot" + j, new Vector3(k * 70f + j * 14f + 7f, -0.05f, 0f), new Vector2(14f, 0.1f), Layers.Sita);
				p.transform.parent = sign.transform;
				p.tag = "SITA";
				p.AddComponent<Rigidbody2D>();
				p.AddComponent<MeshRenderer>();
				p.AddComponent<sitaab>().helo = 1 << Layers.Hero;
				slots[j] = p;
			}
			s.Slot0 = slots[0];
			s.Slot1 = slots[1];
			s.Slot2 = slots[2];
			s.Slot3 = slots[3];
			s.Slot4 = slots[4];
			signs[k] = sign;
		}
		f.sign1 = signs[0];
		f.sign2 = signs[1];
		f.sign3 = signs[2];
		f.sign4 = signs[3];
		f.sign5 = signs[4];
		f.sign6 = signs[5];
		f.sign7 = signs[6];
		f.sign8 = signs[7];
		var bombs = new GameObject[3];
		for (int k = 0; k < 3; k++)
		{
			var b = Obj("bomb" + (k + 1), new Vector3(160f + 200f * k, 40f, 0f));
			b.AddComponent<Rigidbody2D>();
			b.AddComponent<AudioSource>();
			var bo = b.AddComponent<Bomb>();
			bo.ground = ground | (1 << Layers.Sita); // the floor pieces too, where the stage has no ground
			bo.helo = 1 << Layers.Hero;
			bo.efeded = effect;
			bo.explosionClip = Clip("bomb");
			bombs[k] = b;
		}
		f.bombOne = bombs[0];
		f.bombTwo = bombs[1];
		f.bombThree = bombs[2];

		// the five goals (bonus by tier); only the one this stage's StageController waits for is out
		var goals = new GameObject[5];
		for (int k = 0; k < 5; k++)
		{
			var g = Obj("goal" + (k + 1), new Vector3(572f, 5f, 0f));
			var gc = g.AddComponent<BoxCollider2D>();
			gc.size = new Vector2(2f, 12f);
			gc.isTrigger = true;
			g.AddComponent<AudioSource>();
			var gl = g.AddComponent<gollcl>();
			gl.Tier = (gollcl.GoalTier)k;
			gl.PlayerObject = hero;
			gl.FlagObject = flag;
			gl.goalClip = Clip("goal");
			g.SetActive(k == stage - 1);
			goals[k] = g;
		}
		sc.GollTriggerOne = goals[0];
		sc.GollTriggerTwo = goals[1];
		sc.GollTriggerThree = goals[2];
		sc.GollTriggerFour = goals[3];
		sc.GollTriggerFive = goals[4];
	}

	// a stage block: a solid ground box that spawns an enemy on top of itself
	static GameObject BlockPrefab(string name, GameObject zako)
	{
		var go = Floor(name, Vector3.zero, new Vector2(3.5f, 3f));
		go.AddComponent<SpawnController>().zako = zako;
		return Engine.Prefab(go);
	}

	// the enemy: Enemy and zakocl (its hits) on one body; gunpo sits on the far side of the
	// enemy's turn, so its shots start clear of it and fly toward the hero
	static GameObject EnemyPrefab(GameObject effect)
	{
		var go = Obj("zako", Vector3.zero);
		go.tag = "ZAKO";
		go.layer = Layers.Enemy;
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<CircleCollider2D>();
		go.AddComponent<AudioSource>();
		var e = go.AddComponent<Enemy>();
		var t = go.transform;
		e.gunpo = Child("gunpo", t, -1.3f, 0.2f);
		e.guntama = ShotPrefab("zakoTama", EnemyBullet.BulletType.Diagonal, "SS2");
		e.guntama2 = ShotPrefab("zakoTama2", EnemyBullet.BulletType.Fireball, "SS2");
		e.efeded = effect;
		e.itemob = Engine.Prefab(Pickup("item", Vector3.zero).gameObject); // the pickup an enemy drops
		e.Variant1Root = Child("Variant1Root", t, 0, 0, false);
		e.Variant2Root = Child("Variant2Root", t, 0, 0, false);
		e.Variant3Root = Child("Variant3Root", t, 0, 0, false);
		e.Variant4Root = Child("Variant4Root", t, 0, 0, false);
		e.Variant5Root = Child("Variant5Root", t, 0, 0, false);
		e.heroL = 1 << Layers.Hero;
		e.teki = 1 << Layers.Enemy;
		e.BouncyMaterial = new PhysicsMaterial2D { name = "bouncy" };
		e.ShotSound = Clip("zakoShot");
		e.ShotSound2 = Clip("zakoShot2");
		e.HurtSound = Clip("zakoHurt");
		e.JumpSound = Clip("zakoJump");
		var z = go.AddComponent<zakocl>();
		z.Target = go;
		z.HitSound = Clip("zakoHit");
		return Engine.Prefab(go);
	}

	// AttackEffect: an enemy's death effect and a bomb's blast
	static GameObject AttackEffectPrefab()
	{
		var go = Obj("zakoEffect", Vector3.zero);
		go.AddComponent<AudioSource>();
		var a = go.AddComponent<AttackEffect>();
		var t = go.transform;
		a.Effect1 = Child("Effect1", t);
		a.Effect2 = Child("Effect2", t);
		a.Effect3 = Child("Effect3", t);
		a.Effect4 = Child("Effect4", t);
		a.Effect5 = Child("Effect5", t);
		a.BombWallObject = Child("BombWallObject", t);
		a.BombEffect = Child("BombEffect", t);
		a.DeathSound = Clip("zakoDeath");
		return Engine.Prefab(go);
	}
}
