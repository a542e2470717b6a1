// Shared scene pieces: blank named assets, plain objects, UI, the state object, the hero with all
// that its scripts use, its camera, the HUD and the shot/effect prefabs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Layer numbers shared by every scene builder. Masks elsewhere are built as 1 &lt;&lt; layer:
/// Ground 8 gives 256, and Ground | Sita gives 256 + 16384 = 16640.
/// </summary>
public static class Layers { public const int Default = 0, Ground = 8, Hero = 9, Enemy = 10, Wall = 11, Boss = 12, Item = 13, Sita = 14; }

public static partial class Scenes
{
	// every Text made by Label, for the host's `show`
	public static readonly List<Text> Texts = new List<Text>();

	/// <summary>
	/// Each call makes a fresh asset that carries only its name, so two calls with the same name
	/// give two distinct objects.
	/// </summary>
	public static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	public static Sprite Sprite(string name) { return new Sprite { name = name }; }
	public static Material Mat(string name) { return new Material { name = name }; }

	/// <summary>
	/// Makes count clips named name0 up to name(count-1); Clips("hero", 16) gives hero0..hero15,
	/// and a count of 0 gives an empty array.
	/// </summary>
	static AudioClip[] Clips(string name, int count)
	{
		var a = new AudioClip[count];
		for (int i = 0; i < count; i++) a[i] = Clip(name + i);
		return a;
	}

	/// <summary>
	/// The parent is set before the position, and transform.position is world space, so a child
	/// lands at pos in the world, not at pos relative to its parent.
	/// </summary>
	public static GameObject Obj(string name, Vector3 pos, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = pos;
		return go;
	}

	// a child at an offset from its parent, optionally inactive
	static GameObject Child(string name, Transform parent, float x = 0, float y = 0, bool active = true)
	{
		// The offset is added to the parent's world position, so x and y are relative while z
		// stays the parent's. For example, a hero at (-10, 1.5, 0) with an offset of (0.8, 0.2)
		// puts gunpo at (-9.2, 1.7, 0). When active is false, the object and everything under it
		// start switched off.
		var go = Obj(name, parent.position + new Vector3(x, y, 0), parent);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The layer defaults to Ground, which the hero's ground mask (Ground | Sita) and the shots'
	/// mask (Ground | Wall) both include; walls pass Layers.Wall. The box is centred on center, so
	/// size (44, 1) at y -1.5 spans y -2 to -1.
	/// </summary>
	public static GameObject Floor(string name, Vector3 center, Vector2 size, int layer = Layers.Ground)
	{
		var go = Obj(name, center);
		go.layer = layer;
		go.AddComponent<BoxCollider2D>().size = size;
		return go;
	}

	// UI object (RectTransform)
	public static GameObject UI(string name, Transform parent)
	{
		// With a null parent the UI object stays at the scene root, as the HUD and each Canvas do.
		var go = new GameObject(name);
		go.AddComponent<RectTransform>();
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// Each Label starts empty and joins Texts, which keeps growing across scenes; the host's show
	/// drops entries that have since been destroyed.
	/// </summary>
	public static Text Label(string name, Transform parent)
	{
		var t = UI(name, parent).AddComponent<Text>();
		t.text = "";
		Texts.Add(t);
		return t;
	}

	public static Image Img(string name, Transform parent)
	{
		var i = UI(name, parent).AddComponent<Image>();
		i.sprite = Sprite(name);
		return i;
	}

	// Every scene holds a "stet"; when one is kept from an earlier scene, the new one dies in Awake.
	public static GameObject Stet()
	{
		// global:: is needed here and in Hero because these builder methods share their names with
		// the component classes.
		var go = new GameObject("stet");
		go.AddComponent<global::Stet>();
		return go;
	}

	public static GameObject Hero(Vector3 pos)
	{
		var go = Obj("hero", pos);
		go.tag = "HELO";
		go.layer = Layers.Hero;
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1f); // pivot 0.5 above the floor
		go.AddComponent<AudioSource>();
		var h = go.AddComponent<global::Hero>();
		var t = go.transform;
		h.Hzigen = global::Hero.zigen.hero2D;
		h.facingRight = true;
		h.flyForce = 12; // the feet clear a block's top (y 6.5) from the ground and from a row to the next
		// Sita is included so the stage's thin floor pieces count as ground for the hero.
		h.ground = (1 << Layers.Ground) | (1 << Layers.Sita);
		h.wall = 1 << Layers.Wall;
		h.gunpo = Child("gunpo", t, 0.8f, 0.2f);
		h.bunnsin = Child("bunnsin", t);
		h.hontai = Child("hontai", t);
		h.hontai.AddComponent<Animator>();
		var skin = h.hontai.AddComponent<SkinnedMeshRenderer>();
		h.hontai2 = Child("hontai2", t);
		h.hontai2.AddComponent<Animator>();
		// wrokEF sits 0.5 below the hero's centre, which is where the feet are, and starts
		// switched off.
		h.wrokEF = Child("wrokEF", t, 0, -0.5f, false);
		// Weapon0 to Weapon5 start inactive and Weapon6 starts active, so Weapon6 is the only
		// model shown at the start.
		h.Weapon0 = Child("Weapon0", t, 0.5f, 0, false);
		h.Weapon1 = Child("Weapon1", t, 0.5f, 0, false);
		h.Weapon2 = Child("Weapon2", t, 0.5f, 0, false);
		h.Weapon3 = Child("Weapon3", t, 0.5f, 0, false);
		h.Weapon4 = Child("Weapon4", t, 0.5f, 0, false);
		h.Weapon5 = Child("Weapon5", t, 0.5f, 0, false);
		h.Weapon6 = Child("Weapon6", t, 0.5f, 0);
		// Every weapon model gets a hit box owned by the hero root, marked as not an enemy shot.
		foreach (var w in new[] { h.Weapon0, h.Weapon1, h.Weapon2, h.Weapon3, h.Weapon4, h.Weapon5, h.Weapon6 })
			WeaponHit(w, go, false);
		h.BusterSpawnA = Child("BusterSpawnA", t, -1f, 1.5f);
		h.BusterSpawnB = Child("BusterSpawnB", t, 1f, 1.5f);
		h.RespawnPoint = Child("RespawnPoint", t);
		h.sound01 = Child("sound01", t).AddComponent<AudioSource>();
		h.sound01.clip = Clip("open");
		h.sund2 = Child("sund2", t).AddComponent<AudioSource>();
		h.sund3 = Child("sund3", t).AddComponent<AudioSource>();
		h.sounds = Clips("hero", 16);
		// The boss scene copies these three shot prefabs from the hero, so any change here also
		// changes the boss's shots.
		h.guntama = ShotPrefab("tama", EnemyBullet.BulletType.Blast);
		h.guntama2 = ShotPrefab("tama2", EnemyBullet.BulletType.Diagonal, "SS2");
		h.guntama3 = ShotPrefab("tama3", EnemyBullet.BulletType.Shotgun);
		h.HelperPrefab = CasingPrefab("yakkyou");
		// hurts is false, so this blast has no collider and is only an effect.
		h.ExploadObj = ExplosionPrefab("heroBlast", Explosion.ShotKind.Explosive, false);
		h.deadob = DeathPrefab("heroDead");
		h.Bster = BusterPrefab("buster");
		// heroDD sits on a trigger hit box of its own, so enemies that walk into the hero reach it
		var hit = Child("hitbox", go.transform);
		hit.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1f);
		// This is the collider added on the line above; it matches the 0.8 x 1 size of the body
		// and is made a trigger.
		hit.GetComponent<BoxCollider2D>().isTrigger = true;
		hit.AddComponent<AudioSource>();
		var dd = hit.AddComponent<heroDD>();
		dd.Player = go;
		dd.DamageClip = Clip("damage");
		dd.HitClip = Clip("hit");
		// skinR holds the renderer made on hontai above.
		dd.skinR = new[] { skin };
		return go;
	}

	// a weapon model's small hit box: Projectile hurts what it touches while the owner fires
	public static void WeaponHit(GameObject model, GameObject owner, bool enemy)
	{
		model.AddComponent<CircleCollider2D>().isTrigger = true;
		var p = model.AddComponent<Projectile>();
		// The boss scene passes true for its weapon models and Hero passes false.
		p.IsEnemyShot = enemy;
		p.Owner = owner;
	}

	public static GameObject HeroCamera(GameObject hero)
	{
		// The camera starts 5 above the hero and at z -10; OffsetY and heroz below repeat this
		// offset.
		var go = Obj("Main Camera", hero.transform.position + new Vector3(0, 5, -10));
		go.AddComponent<Camera>();
		var c = go.AddComponent<heroC>();
		c.anim = go.AddComponent<Animator>();
		c.player = hero;
		// This reads bunnsin from the Hero component, so the camera must be built after Hero has
		// run.
		c.player2 = hero.GetComponent<global::Hero>().bunnsin;
		c.sabcame = Child("sabcame", go.transform).AddComponent<Camera>();
		c.bosc = true; // intro sweep
		c.OffsetY = 5;
		c.heroz = -10;
		// This links the camera back to the hero; scenes call HeroCamera right after Hero.
		hero.GetComponent<global::Hero>().herocame = go;
		return go;
	}

	public static GameObject Hud(GameObject hero)
	{
		var go = UI("HUD", null);
		var t = go.transform;
		var s = go.AddComponent<StageHud>();
		s.hero = hero;
		s.tama = Label("tama", t);
		s.HpText = Label("HpText", t);
		s.StageText = Label("StageText", t);
		s.KiText = Label("KiText", t);
		s.tami = Img("tami", t);
		s.bbut = Img("bbut", t).gameObject;
		s.ring1 = Img("ring1", t).gameObject;
		s.ring2 = Img("ring2", t).gameObject;
		s.ring3 = Img("ring3", t).gameObject;
		// scoa groups the score labels and the Next image, deathPanel holds Replay and clea holds
		// Next2. The host's click finds these by those exact names.
		s.scoa = UI("scoa", t);
		s.StageLabel = Label("StageLabel", s.scoa.transform);
		s.hit = Label("hit", s.scoa.transform);
		s.LifeText = Label("LifeText", s.scoa.transform);
		s.ScoreText = Label("ScoreText", s.scoa.transform);
		Img("Next", s.scoa.transform);
		s.deathPanel = UI("deathPanel", t);
		Img("Replay", s.deathPanel.transform);
		s.clea = UI("clea", t);
		Img("Next2", s.clea.transform);
		s.plainIcon = Sprite("plainIcon");
		s.bbIcon = Sprite("bbIcon");
		s.bzIcon = Sprite("bzIcon");
		s.fbIcon = Sprite("fbIcon");
		s.llIcon = Sprite("llIcon");
		s.ltIcon = Sprite("ltIcon");
		s.lzIcon = Sprite("lzIcon");
		s.pzIcon = Sprite("pzIcon");
		s.sbIcon = Sprite("sbIcon");
		return go;
	}

	// EnemyBullet prefab: kinematic body, trigger circle, laser box (off), effects, two blast prefabs
	public static GameObject ShotPrefab(string name, EnemyBullet.BulletType type, string tag = "SS")
	{
		var go = Obj(name, Vector3.zero);
		go.tag = tag;
		go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		var c = go.AddComponent<CircleCollider2D>();
		c.isTrigger = true;
		c.radius = 0.3f;
		// A second trigger, 8 x 0.5, for laser shots; it starts disabled, so only the 0.3 circle
		// hits at first.
		var box = go.AddComponent<BoxCollider2D>();
		box.isTrigger = true;
		box.size = new Vector2(8f, 0.5f);
		box.enabled = false;
		go.AddComponent<AudioSource>();
		var b = go.AddComponent<EnemyBullet>();
		b.tamaS = type;
		// The ground mask includes walls, so anything on either layer is treated as ground by the
		// shot.
		b.ground = (1 << Layers.Ground) | (1 << Layers.Wall);
		b.teki = 1 << Layers.Enemy;
		b.helo = 1 << Layers.Hero;
		b.boss = 1 << Layers.Boss;
		var t = go.transform;
		// All seven effect children start inactive.
		b.BlastEffect = Child("BlastEffect", t, 0, 0, false);
		b.ShurikenEffect = Child("ShurikenEffect", t, 0, 0, false);
		b.ShotgunEffect = Child("ShotgunEffect", t, 0, 0, false);
		b.PillarEffect = Child("PillarEffect", t, 0, 0, false);
		b.FireballEffect = Child("FireballEffect", t, 0, 0, false);
		b.LanceEffect = Child("LanceEffect", t, 0, 0, false);
		b.LaserEffect = Child("LaserEffect", t, 0, 0, false);
		// Each shot prefab gets its own two blast prefabs, named name + "Blast" and name +
		// "Blast2": one Explosive and one Poison, and both hurt.
		b.ExploadObj = ExplosionPrefab(name + "Blast", Explosion.ShotKind.Explosive);
		b.ExploadObj2 = ExplosionPrefab(name + "Blast2", Explosion.ShotKind.Poison);
		// 14 clips, from name0 to name13.
		b.Sounds = Clips(name, 14);
		return Engine.Prefab(go);
	}

	// Explosion prefab; hurts = false gives a harmless effect (no collider)
	public static GameObject ExplosionPrefab(string name, Explosion.ShotKind kind, bool hurts = true)
	{
		var go = Obj(name, Vector3.zero);
		// Without hurts there is no body and no collider, but the Explosion still gets its masks,
		// particles and sounds.
		if (hurts)
		{
			go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
			var c = go.AddComponent<CircleCollider2D>();
			c.isTrigger = true;
			c.radius = 1.5f;
		}
		go.AddComponent<AudioSource>();
		var e = go.AddComponent<Explosion>();
		e.tamaS = kind;
		e.teki = 1 << Layers.Enemy;
		e.helo = 1 << Layers.Hero;
		var t = go.transform;
		e.Sparks = Child("Sparks", t);
		e.Sparks.AddComponent<ParticleSystem>();
		e.Flash = Child("Flash", t);
		e.Flash.AddComponent<ParticleSystem>();
		e.smok = Child("smok", t);
		e.smok.AddComponent<ParticleSystem>();
		e.PoiSound = Clip("poi");
		e.BangSound = Clip("bang");
		e.PoiHitSound = Clip("poiHit");
		e.BangHitSound = Clip("bangHit");
		return Engine.Prefab(go);
	}

	// PelletProjectile prefab (the casing that flies off a shot)
	public static GameObject CasingPrefab(string name)
	{
		var go = Obj(name, Vector3.zero);
		go.AddComponent<MeshRenderer>();
		// The casing uses a 3D Rigidbody, while the shots use Rigidbody2D.
		go.AddComponent<Rigidbody>();
		var p = go.AddComponent<PelletProjectile>();
		p.DefaultMaterial = Mat("pelletDefault");
		p.LightningMaterial = Mat("pelletLightning");
		p.LanceMaterial = Mat("pelletLance");
		p.LazerMaterial = Mat("pelletLazer");
		p.PulseMaterial = Mat("pelletPulse");
		p.SabreMaterial = Mat("pelletSabre");
		p.PlainMaterial = Mat("pelletPlain");
		return Engine.Prefab(go);
	}

	// bosoef prefab (death effect of the hero and of the boss)
	public static GameObject DeathPrefab(string name)
	{
		var go = Obj(name, Vector3.zero);
		// All parts of the death effect start active.
		go.AddComponent<AudioSource>();
		var e = go.AddComponent<bosoef>();
		var t = go.transform;
		e.HeadObject = Child("HeadObject", t);
		e.Zone1 = Child("Zone1", t);
		e.Zone2 = Child("Zone2", t);
		e.Zone3 = Child("Zone3", t);
		e.Zone4 = Child("Zone4", t);
		e.Zone5 = Child("Zone5", t);
		e.BombsObject = Child("BombsObject", t);
		e.startClip = Clip("bossDeath");
		return Engine.Prefab(go);
	}

	// buster prefab (the hero's goal opening)
	public static GameObject BusterPrefab(string name)
	{
		var go = Obj(name, Vector3.zero);
		go.AddComponent<AudioSource>();
		var b = go.AddComponent<buster>();
		var t = go.transform;
		// Only exp starts active; the ring and both flea objects start switched off.
		b.exp = Child("exp", t);
		b.RingObject = Child("RingObject", t, 0, 0, false);
		b.flea = Child("flea", t, 0, 0, false);
		b.flea2 = Child("flea2", t, 0, 0, false);
		b.sound01 = Clip("buster");
		return Engine.Prefab(go);
	}
}
