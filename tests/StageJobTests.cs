using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Jobs 6, 7, 10, 11, 12 and 16 in the stage scene "stt", then the rules they rest on: shot and blast
// damage by kind and target, enemy health by kind and stage, the drop table.
public class StageJobTests
{
	static Hero TheHero() { return GameObject.Find("hero").GetComponent<Hero>(); }
	static GameObject Zako() { return Object.FindObjectOfType<StageController>().Aste.GetComponent<SpawnController>().zako; }
	static List<T> Clones<T>() where T : Component { return Game.Made.all.FindAll(g => g != null).ConvertAll(g => g.GetComponent<T>()).FindAll(c => c != null); }

	static Enemy Spawn(Enemy.AttackKind kind, int stage, float x, float y)
	{
		Enemy e = Object.Instantiate(Zako(), new Vector3(x, y, 0), Quaternion.identity).GetComponent<Enemy>();
		e.heropo = GameObject.Find("hero");
		e.ATAC = kind;
		e.stte = stage;
		return e;
	}

	// health of an enemy by kind (Attack1..5) and stage tier (1-2, 3, 4-5)
	static readonly int[,] Life = { { 4, 6, 8 }, { 5, 8, 12 }, { 3, 4, 5 }, { 5, 8, 12 }, { 6, 8, 15 } };
	static int LifeOf(Enemy.AttackKind k, int stage) { return Life[(int)k - 1, stage <= 2 ? 0 : stage == 3 ? 1 : 2]; }

	[Fact]
	public void StageBuildsBlockRowsThatSpawnTheStagesEnemies()
	{
		Game.Enter("stt", Stet.StageId.Stage3, true);
		StageController sc = Object.FindObjectOfType<StageController>();
		sc.Aste.AddComponent<Game.Made>();
		sc.Bste.AddComponent<Game.Made>();
		Zako().AddComponent<Game.Made>();
		Engine.Run(0.06f);
		Assert.Equal(StageController.StageKind.Stage3, sc.stge);
		List<SpawnController> blocks = Clones<SpawnController>();
		List<Enemy> enemies = Clones<Enemy>();
		int[] rows = new int[6];
		HashSet<(float, float)> tops = new HashSet<(float, float)>();
		foreach (SpawnController b in blocks)
		{
			Vector3 p = b.transform.position;
			Assert.Equal(SpawnController.Stage.Stage3, b.stge);
			Assert.Same(sc.Hero, b.hero);
			Assert.Contains(p.x % 7f, new[] { 0f, 3.5f });
			Assert.InRange(p.x, 0f, 563.5f);
			rows[(int)(p.y / 5)]++;
			Assert.Equal(p.y, 5f * (int)(p.y / 5));
			tops.Add((p.x, p.y + 2));
		}
		Assert.Equal(0, rows[0]);
		Assert.True(rows[1] > rows[3] && rows[3] > rows[5] && rows[5] > 0);
		Assert.InRange(enemies.Count, blocks.Count / 4, blocks.Count / 2);
		HashSet<Enemy.AttackKind> kinds = new HashSet<Enemy.AttackKind>();
		foreach (Enemy e in enemies)
		{
			Assert.Contains((e.StartPosition.x, (float)System.Math.Round(e.StartPosition.y, 1)), tops); // dropped one frame
			Assert.Equal(3, e.stte);
			Assert.Same(sc.Hero, e.heropo);
			Assert.Equal(LifeOf(e.ATAC, 3), e.Health);
			kinds.Add(e.ATAC);
		}
		Assert.Equal(new HashSet<Enemy.AttackKind> { Enemy.AttackKind.Attack2, Enemy.AttackKind.Attack3, Enemy.AttackKind.Attack4, Enemy.AttackKind.Attack5 }, kinds);
	}

	[Fact]
	public void StageFourDressingFloorPiecesAndBombs()
	{
		Game.Enter("stt", Stet.StageId.Stage4, true);
		Engine.Run(0.06f);
		sitaAA f = Object.FindObjectOfType<sitaAA>();
		Hero h = TheHero();
		Assert.Equal(sitaAA.StageKind.s4, f.stge);
		Assert.Equal(Color.green, f.haikei.color);
		Assert.Equal(Color.red, f.bossMaterial.color);
		foreach (GameObject o in new[] { f.tenten, f.rebornOne, f.rebornTwo, f.reru, f.reru3, f.bous, f.bous2 })
			Assert.True(o.activeSelf);
		Assert.False(f.reru2.activeSelf || f.reru4.activeSelf);
		// each sign misses one piece (spawn mode 1) and has a piece that falls (boss mode 2)
		sitaab falling = null;
		foreach (GameObject sign in new[] { f.sign1, f.sign2, f.sign3, f.sign4, f.sign5, f.sign6, f.sign7, f.sign8 })
		{
			sitaa s = sign.GetComponent<sitaa>();
			Assert.Equal(1, s.spawnMode);
			Assert.Equal(2, s.bossMode);
			GameObject[] slots = { s.Slot0, s.Slot1, s.Slot2, s.Slot3, s.Slot4 };
			Assert.Single(slots, o => !o.activeSelf);
			Assert.Contains(slots, o => o.GetComponent<sitaab>().sitaon);
			falling = falling ?? System.Array.Find(slots, o => o.activeSelf && o.GetComponent<sitaab>().sitaon)?.GetComponent<sitaab>();
		}
		Rigidbody2D piece = falling.GetComponent<Rigidbody2D>();
		Assert.Equal(RigidbodyType2D.Static, piece.bodyType);
		h.transform.position = new Vector3(falling.transform.position.x, 0.5f, 0);
		Engine.Run(0.1f);
		Assert.Equal(RigidbodyType2D.Dynamic, piece.bodyType);
		Assert.Equal(1f, piece.gravityScale);
		// past x 140 the first bomb is let loose and bursts on the ground
		Assert.False(f.bombOne.activeSelf);
		f.bombOne.GetComponent<Bomb>().efeded.AddComponent<Game.Made>();
		h.transform.position = new Vector3(150, 0.5f, 0);
		Engine.Step();
		Assert.True(f.bombOne.activeSelf);
		Assert.False(f.bombTwo.activeSelf);
		GameObject bomb = f.bombOne;
		AudioClip boom = bomb.GetComponent<Bomb>().explosionClip;
		for (int i = 0; i < 200 && bomb != null; i++) Engine.Step();
		Assert.True(bomb == null);
		Assert.Same(boom, GameObject.Find("One shot audio").GetComponent<AudioSource>().lastPlayed); // heard past the bomb's end
		AttackEffect blast = Clones<AttackEffect>().Find(a => a.ATAC == AttackEffect.AttackKind.Bomber);
		Assert.NotNull(blast);
		Assert.True(blast.BombEffect.activeSelf && blast.BombWallObject.activeSelf);
		// a bomb that meets the hero kills it
		h.transform.position = new Vector3(345, 0.5f, 0);
		Engine.Step();
		Assert.True(f.bombTwo.activeSelf);
		Assert.True(h.HP > 0);
		f.bombTwo.transform.position = h.transform.position + new Vector3(0, 2.5f, 0);
		Engine.Step();
		Assert.True(f.bombTwo == null);
		Assert.Equal(0, h.HP);
		Assert.Equal(2, Clones<AttackEffect>().FindAll(a => a.ATAC == AttackEffect.AttackKind.Bomber).Count);
		// on stage 4 each sign loosens two pieces (boss mode 2); on stage 5 each misses two (spawn mode 2)
		foreach (Stet.StageId st in new[] { Stet.StageId.Stage4, Stet.StageId.Stage5 })
		{
			Game.Enter("stt", st, true);
			Engine.Run(0.4f);
			f = Object.FindObjectOfType<sitaAA>();
			foreach (GameObject sign in new[] { f.sign1, f.sign2, f.sign3, f.sign4, f.sign5, f.sign6, f.sign7, f.sign8 })
			{
				sitaa s = sign.GetComponent<sitaa>();
				GameObject[] slots = { s.Slot0, s.Slot1, s.Slot2, s.Slot3, s.Slot4 };
				if (st == Stet.StageId.Stage5)
					Assert.Equal(2, System.Array.FindAll(slots, o => !o.activeSelf).Length);
				else
					Assert.True(System.Array.FindAll(slots, o => o.activeSelf && o.GetComponent<sitaab>().sitaon).Length >= 2);
			}
		}
	}

	[Fact]
	public void EnemiesShootOrChaseTakeHitsAndDieWithEffectScoreAndDrop()
	{
		Stet stet = Game.Enter("stt", Stet.StageId.Stage1, false);
		Hero h = TheHero();
		Enemy proto = Zako().GetComponent<Enemy>();
		proto.efeded.AddComponent<Game.Made>();
		proto.itemob.AddComponent<Game.Made>();
		proto.guntama2.AddComponent<Game.Made>();
		Engine.Run(2.6f); // the hero's intro drop
		Enemy shooter = Spawn(Enemy.AttackKind.Attack2, 1, -4, 0.7f);
		Enemy walker = Spawn(Enemy.AttackKind.Attack3, 1, -19, 0.5f);
		float top = 0;
		for (int i = 0; i < 25; i++)
		{
			Engine.Step();
			top = Mathf.Max(top, walker.transform.position.y);
			if (i == 4)
			{
				EnemyBullet fire = Clones<EnemyBullet>()[0];
				Assert.True(fire.IsMinion && fire.tamaS == EnemyBullet.BulletType.Fireball);
				Assert.True(fire.transform.position.x < -5.3f);
			}
		}
		Assert.Equal(new Vector3(-4, 0.7f, 0), shooter.transform.position);
		Assert.Equal(5, shooter.Health);
		Assert.True(walker.transform.position.x > -18f);
		Assert.True(top > 2f);
		Engine.SetKey(KeyCode.Z, true);
		while (shooter.Health == 5) Engine.Step();
		Assert.Equal(2, shooter.Health); // a plain shot: 2 from the shot, 1 from zakocl
		Vector3 at = shooter.transform.position;
		for (int i = 0; i < 100 && shooter != null; i++) Engine.Step();
		Engine.SetKey(KeyCode.Z, false);
		Assert.True(shooter == null);
		Engine.Step();
		AttackEffect fx = Clones<AttackEffect>()[0];
		Assert.Equal(AttackEffect.AttackKind.Attack2, fx.ATAC);
		Assert.True(fx.Effect2.activeSelf && !fx.Effect1.activeSelf);
		Assert.Equal(220, stet.Score); // the hit's bonus 20, then the kill's 200
		// a kill in the frame that pays a pending bonus keeps both
		Enemy next = Spawn(Enemy.AttackKind.Attack2, 1, -4, 0.7f);
		Engine.Run(1.1f);
		next.Health--;
		Engine.Step();
		next.Health = 0;
		Engine.Step();
		Assert.Equal(220 + 20 + 200, stet.Score);
		DropItem item = Clones<DropItem>()[0]; // seed 1 rolls a drop
		Assert.False(item.boss);
		Assert.Equal(at, item.transform.position);
	}

	// the block rows: the hero jumps onto row 1 and on to row 2, a walker crosses a row's blocks,
	// and the hero and a shooter standing on blocks of a row hit each other
	[Fact]
	public void TheBlockRowsCanBeClimbedWalkedAndFoughtOn()
	{
		Game.Enter("stt", Stet.StageId.Stage1, false);
		Hero h = TheHero();
		GameObject block = Object.FindObjectOfType<StageController>().Aste;
		block.GetComponent<SpawnController>().enabled = false; // the test puts the enemies
		for (float x = -31.5f; x < -12; x += 3.5f)
			Object.Instantiate(block, new Vector3(x, 5, 0), Quaternion.identity);
		foreach (Vector2 at in new[] { new Vector2(-6.5f, 5), new Vector2(-3, 10), new Vector2(0.5f, 10) })
			Object.Instantiate(block, at, Quaternion.identity);
		Engine.Run(2.6f);
		// the walker's one jump brings it to 5 from the hero; a hero further on draws it on, walking
		Enemy walker = Spawn(Enemy.AttackKind.Attack3, 1, -31.5f, 7);
		h.transform.position = new Vector3(-22, 7, 0);
		Engine.Run(2.5f);
		h.transform.position = new Vector3(-17.5f, 7, 0);
		Engine.Run(1.5f);
		Assert.True(walker.transform.position.x > -23f); // over the seams at -26.25 and -22.75
		h.transform.position = new Vector3(-10, 0.5f, 0);

		void Jump(float rise, float x)
		{
			Engine.PressButton("Jump");
			Engine.Run(rise);
			Engine.SetAxis("Horizontal", 1);
			while (h.transform.position.x < x) Engine.Step();
			Engine.SetAxis("Horizontal", 0);
			Engine.Run(1.5f);
		}
		Jump(1f, -7.5f);
		Assert.Equal(7f, h.transform.position.y, 1); // on the row-1 block
		Jump(0.8f, -3.5f);
		Assert.Equal(12f, h.transform.position.y, 1); // on the row-2 block

		Enemy shooter = Spawn(Enemy.AttackKind.Attack1, 1, 0.5f, 12);
		Engine.SetKey(KeyCode.Z, true);
		Engine.Run(1f);
		Engine.SetKey(KeyCode.Z, false);
		Assert.True(shooter.Health < 4);
		Assert.True(h.HP < 100);
	}

	[Fact]
	public void ShotsFlyCasingsVanishAndADiagonalShotBurstsOnce()
	{
		Game.Enter("stt", Stet.StageId.Stage1, false);
		Hero h = TheHero();
		h.guntama.AddComponent<Game.Made>();
		h.HelperPrefab.AddComponent<Game.Made>();
		Engine.Run(2.6f);
		Engine.SetKey(KeyCode.Z, true);
		Engine.Step();
		Engine.SetKey(KeyCode.Z, false);
		EnemyBullet shot = Clones<EnemyBullet>()[0];
		PelletProjectile casing = Clones<PelletProjectile>()[0];
		Vector3 s0 = shot.transform.position, c0 = casing.transform.position;
		// an enemy's diagonal shot held beside the hero
		EnemyBullet diag = Object.Instantiate(Zako().GetComponent<Enemy>().guntama, h.transform.position + new Vector3(1.5f, 0.2f, 0), Quaternion.identity).GetComponent<EnemyBullet>();
		diag.IsMinion = true;
		diag.speed = 0;
		int hp = h.HP;
		Engine.Run(0.5f);
		Assert.True(shot.transform.position.x > s0.x + 7f);
		Assert.True(casing.transform.position.x < c0.x && casing.transform.position.y > c0.y);
		Engine.Run(1.7f);
		Assert.True(diag == null);
		// a minion's fireball ends on the ground
		EnemyBullet low = Object.Instantiate(Zako().GetComponent<Enemy>().guntama2, new Vector3(-30, -0.2f, 0), Quaternion.identity).GetComponent<EnemyBullet>();
		low.IsMinion = true;
		Engine.Step();
		Assert.True(low == null);
		Explosion blast = Object.FindObjectOfType<Explosion>();
		Assert.True(blast.IsMinionShot);
		Assert.Equal(hp - 20, h.HP);
		Engine.Run(0.9f);
		Assert.True(blast == null);
		Assert.True(casing == null); // 3 s
		Assert.True(shot != null);
		Engine.Run(1f);
		Assert.True(shot == null); // 4 s
		Assert.Equal(hp - 20, h.HP);
	}

	[Fact]
	public void PickupsGiveLifeAmmoAndWeaponsAndBossStageOnesComeBack()
	{
		Game.Enter("stt", Stet.StageId.Stage1, false);
		Hero h = TheHero();
		Engine.Run(0.6f);
		h.HP = 50;
		GameObject drop = Zako().GetComponent<Enemy>().itemob;
		DropItem Put(DropItem.PickupKind kind)
		{
			DropItem d = Object.Instantiate(drop, h.transform.position, Quaternion.identity).GetComponent<DropItem>();
			d.Kind = kind;
			Engine.Run(0.04f);
			return d;
		}
		Assert.True(Put(DropItem.PickupKind.PU) == null);
		Assert.Equal(60, h.HP);
		int shots = h.bukitama;
		Put(DropItem.PickupKind.pz);
		Assert.Equal(Hero.WeaponType.Plasma, h.buki);
		Assert.Equal(shots + 10, h.bukitama);
		Put(DropItem.PickupKind.TT);
		Assert.Equal(shots + 25, h.bukitama);
		// a boss-stage pickup stays, hidden, and comes back after its 25 s
		DropItem ammo = Scenes.BossPickup("ammo", DropItem.PickupKind.TT, h.transform.position).GetComponent<DropItem>();
		Engine.Run(0.04f);
		Assert.Equal(shots + 40, h.bukitama);
		Assert.False(ammo.CylinderModel.activeSelf);
		GameObject boss = new GameObject("bosscl") { tag = "BOSS" };
		boss.transform.position = new Vector3(-30, 0.5f, 0);
		boss.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		boss.AddComponent<BoxCollider2D>();
		bosscl bc = boss.AddComponent<bosscl>();
		bc.enabled = false;
		ammo.transform.position = boss.transform.position;
		Engine.Run(24.8f);
		Assert.Equal(0, bc.bukitama);
		Assert.False(ammo.CylinderModel.activeSelf);
		Engine.Run(0.3f);
		Assert.True(ammo.CylinderModel.activeSelf);
		// the boss takes it too
		ammo.transform.position = new Vector3(-30, 20, 0);
		Engine.Step();
		ammo.transform.position = boss.transform.position;
		Engine.Run(0.04f);
		Assert.Equal(15, bc.bukitama);
		Assert.False(ammo.CylinderModel.activeSelf);
		Assert.Equal(shots + 40, h.bukitama);
	}

	[Fact]
	public void KillZoneEndsHeroAndEnemyWithoutScoreAndHidesPieces()
	{
		Stet stet = Game.Enter("stt", Stet.StageId.Stage1, false);
		Hero h = TheHero();
		Engine.Run(2.6f);
		Zako().GetComponent<Enemy>().efeded.AddComponent<Game.Made>();
		// an enemy over a sign's missing piece falls through; a loosed piece falls away under the hero
		sitaa sign = Object.FindObjectOfType<sitaa>();
		GameObject[] slots = { sign.Slot0, sign.Slot1, sign.Slot2, sign.Slot3, sign.Slot4 };
		Enemy e = Spawn(Enemy.AttackKind.Attack3, 1, System.Array.Find(slots, o => !o.activeSelf).transform.position.x, 0.5f);
		sitaab piece = System.Array.Find(slots, o => o.activeSelf).GetComponent<sitaab>();
		piece.sitaon = true; // as sitaa sets it on stages 3-5
		h.transform.position = new Vector3(piece.transform.position.x, 0.5f, 0);
		Engine.Run(3f);
		Assert.True(e == null);
		Assert.Equal(AttackEffect.AttackKind.Attack3, Clones<AttackEffect>()[0].ATAC);
		Assert.Equal(0, stet.Score);
		Assert.Equal(0, h.HP);
		Assert.False(piece.GetComponent<MeshRenderer>().enabled);
	}

	// a target of the tag with its script off (only its health is used), its box tall enough for
	// a rising pillar shot
	static Behaviour Target(string tag, float x, float y)
	{
		GameObject go = new GameObject(tag) { tag = tag };
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<BoxCollider2D>().size = new Vector2(1, 6);
		Behaviour b = tag == "HELO" ? go.AddComponent<Hero>() : tag == "ZAKO" ? go.AddComponent<Enemy>() : go.AddComponent<bosscl>();
		b.enabled = false;
		if (b is Hero h) h.HP = 50;
		else if (b is Enemy e) e.Health = 50;
		else ((bosscl)b).HP = 50;
		return b;
	}

	// health a target has lost
	static int Lost(Behaviour b) { return 50 - (b is Hero h ? h.HP : b is Enemy e ? e.Health : ((bosscl)b).HP); }

	[Fact]
	public void ShotDamageByTypeAndTarget()
	{
		// damage on a hit: Diagonal and Shotgun never hurt on contact (one bursts, the other is heroDD's)
		int[] dmg = { 0, 2, 4, 4, 0, 5, 7, 2 };
		foreach (EnemyBullet.BulletType type in System.Enum.GetValues(typeof(EnemyBullet.BulletType)))
			for (int owner = 0; owner < 3; owner++) // the hero's, the boss's, a minion's
			{
				Engine.Reset();
				GameObject prefab = Scenes.ShotPrefab("shot", type);
				Behaviour[] t = { Target("ZAKO", 0, 0), Target("BOSS", 0, 20), Target("HELO", 0, 40) };
				foreach (Behaviour target in t)
				{
					// a minion's shot flies along -x
					Vector3 from = target.transform.position + new Vector3(owner == 2 ? 1.5f : -1.5f, 0, 0);
					EnemyBullet b = Object.Instantiate(prefab, from, Quaternion.identity).GetComponent<EnemyBullet>();
					b.heroR = true;
					b.Boss = owner == 1;
					b.IsMinion = owner == 2;
					b.MuteSound = true;
				}
				Engine.Run(0.5f);
				int d = dmg[(int)type];
				int minion = type == EnemyBullet.BulletType.Fireball ? 2 : 0;
				int[] want = owner == 0 ? new[] { d, d, 0 } : owner == 1 ? new[] { d, 0, d } : new[] { 0, 0, minion };
				Assert.Equal(want, System.Array.ConvertAll(t, b => Lost(b)));
			}
	}

	[Fact]
	public void BlastAndProjectileDamageByKindAndTarget()
	{
		foreach (Explosion.ShotKind kind in new[] { Explosion.ShotKind.Explosive, Explosion.ShotKind.Poison })
			for (int owner = 0; owner < 3; owner++) // the hero's, the boss's, a minion's
			{
				Engine.Reset();
				GameObject prefab = Scenes.ExplosionPrefab("blast", kind);
				Behaviour[] t = { Target("ZAKO", 0, 0), Target("BOSS", 0, 20), Target("HELO", 0, 40) };
				foreach (Behaviour target in t)
				{
					Explosion x = Object.Instantiate(prefab, target.transform.position, Quaternion.identity).GetComponent<Explosion>();
					x.Boss = owner == 1;
					x.IsMinionShot = owner == 2;
				}
				Engine.Run(0.1f);
				int d = kind == Explosion.ShotKind.Explosive ? 10 : 1, hero = d == 10 ? 20 : 1;
				int[] want = owner == 2 ? new[] { 0, 0, hero } : new[] { d, d, owner == 1 ? hero : 0 };
				Assert.Equal(want, System.Array.ConvertAll(t, b => Lost(b)));
			}
		// one blast over two enemies hurts one of them, once, then is gone
		Engine.Reset();
		Behaviour[] two = { Target("ZAKO", 0, 0), Target("ZAKO", 0.5f, 0) };
		GameObject blast = Object.Instantiate(Scenes.ExplosionPrefab("blast", Explosion.ShotKind.Explosive), Vector3.zero, Quaternion.identity);
		Engine.Run(0.5f);
		two[1].transform.position = new Vector3(0, 10, 0);
		Engine.Step();
		two[1].transform.position = new Vector3(0.5f, 0, 0);
		Engine.Run(0.6f);
		Assert.Equal(10, Lost(two[0]) + Lost(two[1]));
		Assert.True(blast == null);
		// Projectile, on the weapon models of the boss stage: a firing hero's (Weapon6, the plain gun's)
		// ends an enemy and takes 5 from the boss; a shooting boss's (UnarmedModel) takes 5 from the hero
		Game.Enter("unreal", Stet.StageId.Boss1);
		Hero gunner = GameObject.Find("hero").GetComponent<Hero>();
		BossEnemy boss = GameObject.Find("boss").GetComponent<BossEnemy>();
		gunner.enabled = false;
		boss.enabled = false;
		Engine.Step(); // Stet hands the hero its state
		gunner.HP = 50;
		Behaviour[] hit = { Target("ZAKO", 0, 20), Target("BOSS", 0, 40), gunner };
		Projectile[] shots = { gunner.Weapon6.GetComponent<Projectile>(), gunner.Weapon6.GetComponent<Projectile>(), boss.UnarmedModel.GetComponent<Projectile>() };
		for (int i = 0; i < 3; i++)
		{
			Projectile p = shots[i];
			if (p.IsEnemyShot) boss.IsShooting = true;
			else gunner.firing = true;
			p.transform.position = hit[i].transform.position;
			Engine.Step();
			Assert.False(p.IsEnemyShot ? boss.IsShooting : gunner.firing);
		}
		Assert.Equal(new[] { 50, 5, 5 }, System.Array.ConvertAll(hit, b => Lost(b)));
		// with its owner not firing, it does nothing
		shots[1].transform.position += new Vector3(0, 10, 0);
		Engine.Step();
		shots[1].transform.position -= new Vector3(0, 10, 0);
		Engine.Step();
		Assert.Equal(5, Lost(hit[1]));
	}

	// an enemy of its own, away from everything, that skips the scene's score
	static Enemy Plain(Enemy.AttackKind kind, int stage, float x)
	{
		GameObject go = new GameObject("zako");
		go.transform.position = new Vector3(x, 0, 0);
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<CircleCollider2D>();
		go.AddComponent<AudioSource>();
		Enemy e = go.AddComponent<Enemy>();
		e.testyou = true;
		e.ATAC = kind;
		e.stte = stage;
		e.heropo = new GameObject("far");
		e.heropo.transform.position = new Vector3(x, 1000, 0);
		e.Variant1Root = new GameObject("v1");
		e.Variant2Root = new GameObject("v2");
		e.Variant3Root = new GameObject("v3");
		e.Variant4Root = new GameObject("v4");
		e.Variant5Root = new GameObject("v5");
		foreach (GameObject v in new[] { e.Variant1Root, e.Variant2Root, e.Variant3Root, e.Variant4Root, e.Variant5Root }) v.SetActive(false);
		return e;
	}

	[Fact]
	public void EnemyHealthByKindAndStage()
	{
		Engine.Reset();
		List<Enemy> all = new List<Enemy>();
		for (int k = 0; k <= 5; k++)
			for (int stage = 0; stage <= 6; stage++)
				all.Add(Plain((Enemy.AttackKind)k, stage, all.Count * 100));
		Engine.Step();
		foreach (Enemy e in all)
		{
			// a kind of None or a stage outside 1..5 leaves the health as it was
			int want = e.ATAC == Enemy.AttackKind.None || e.stte < 1 || e.stte > 5 ? 1 : LifeOf(e.ATAC, e.stte);
			Assert.Equal(want, e.Health);
			if (want != 1) Assert.Equal(want, e.LastHealth); // set together, so not counted as a hit
			GameObject[] roots = { e.Variant1Root, e.Variant2Root, e.Variant3Root, e.Variant4Root, e.Variant5Root };
			for (int k = 1; k <= 5; k++) Assert.Equal((int)e.ATAC == k, roots[k - 1].activeSelf);
		}
	}

	[Fact]
	public void DropTableBounds()
	{
		// the rolls DropItemRoutine makes: tt in 0..9 (above 2 drops), then tt2 in 0..49 (the kind)
		(int tt, int tt2, DropItem.PickupKind? kind)[] cases =
		{
			(2, 0, null), (3, 0, DropItem.PickupKind.PU), (9, 20, DropItem.PickupKind.PU), (3, 21, DropItem.PickupKind.TT),
			(3, 30, DropItem.PickupKind.TT), (3, 31, DropItem.PickupKind.bb), (3, 34, DropItem.PickupKind.bb),
			(3, 35, DropItem.PickupKind.sb), (3, 38, DropItem.PickupKind.sb), (3, 39, DropItem.PickupKind.pz),
			(3, 42, DropItem.PickupKind.pz), (3, 43, DropItem.PickupKind.lt), (3, 45, DropItem.PickupKind.lt),
			(3, 46, DropItem.PickupKind.ll), (3, 47, DropItem.PickupKind.ll), (3, 48, DropItem.PickupKind.lz),
			(3, 49, DropItem.PickupKind.lz), (0, 49, null),
		};
		foreach ((int tt, int tt2, DropItem.PickupKind? kind) in cases)
		{
			int seed = 0;
			for (; ; seed++)
			{
				Random.InitState(seed);
				if (Random.Range(0, 10) == tt && Random.Range(0, 50) == tt2) break;
			}
			Engine.Reset();
			Game.Made.all.Clear();
			Enemy e = Plain(Enemy.AttackKind.Attack1, 1, 3);
			e.itemob = Engine.Prefab(new GameObject("item"));
			e.itemob.AddComponent<Game.Made>();
			DropItem d = e.itemob.AddComponent<DropItem>();
			d.Kind = DropItem.PickupKind.bz; // a kind the table never gives
			d.boss = true;
			for (int i = 0; i < 2; i++) // the second roll, same seed, does nothing: one roll an enemy
			{
				Random.InitState(seed);
				System.Collections.IEnumerator roll = e.DropItemRoutine();
				while (roll.MoveNext()) { }
			}
			List<DropItem> got = Clones<DropItem>();
			Assert.Equal(kind == null ? 0 : 1, got.Count);
			if (kind != null)
			{
				Assert.Equal(kind, got[0].Kind);
				Assert.False(got[0].boss);
				Assert.Equal(e.transform.position, got[0].transform.position);
			}
		}
	}
}
