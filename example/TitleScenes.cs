// The title ("start") and stage select ("serect") scenes, and the scene registry.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		// Each builder is registered under the name that SceneManager.LoadScene uses. "unreal" and
		// "unreal2" to "unreal5" all build the boss arena, with levels 1 to 5.
		Engine.AddScene("start", Start);
		Engine.AddScene("serect", Select);
		Engine.AddScene("stt", Stage);
		Engine.AddScene("unreal", () => Boss(1));
		for (int i = 2; i <= 5; i++)
		{
			// A copy is made per pass because a for loop's variable is shared by every lambda;
			// capturing i directly would give all four lambdas the value 6.
			int level = i;
			Engine.AddScene("unreal" + level, () => Boss(level));
		}
	}

	// title: the state object, the title fade and the menu buttons
	public static void Start()
	{
		Stet();
		var canvas = UI("Canvas", null).transform;
		var s = Obj("title", Vector3.zero).AddComponent<styrt>();
		// The seven title images sit on the canvas and start fully transparent.
		s.FadeImageOne = Img("TitleImage1", canvas);
		s.FadeImageTwo = Img("TitleImage2", canvas);
		s.FadeImageThree = Img("TitleImage3", canvas);
		s.FadeImageFour = Img("TitleImage4", canvas);
		s.FadeImageFive = Img("TitleImage5", canvas);
		s.FadeImageSix = Img("TitleImage6", canvas);
		s.FadeImageSeven = Img("TitleImage7", canvas);
		foreach (var img in new[] { s.FadeImageOne, s.FadeImageTwo, s.FadeImageThree, s.FadeImageFour, s.FadeImageFive, s.FadeImageSix, s.FadeImageSeven })
			img.color = new Color(1, 1, 1, 0); // they fade in
		s.StealthMaterialOne = Mat("stealth1");
		s.StealthMaterialTwo = Mat("stealth2");
		s.StealthMaterialThree = Mat("stealth3");
		s.EmissionMaterial = Mat("emission");
		MenuButton("Start", backrend.SceneTarget.Stage, canvas);
		MenuButton("Select", backrend.SceneTarget.Select, canvas);
		MenuButton("Quit", backrend.SceneTarget.Quit, canvas);
	}

	// stage select: a button per stage and boss, and one back to the title
	public static void Select()
	{
		Stet();
		var canvas = UI("Canvas", null).transform;
		string[] names = { "Stage2", "Stage3", "Stage4", "Stage5", "Boss1", "Boss2", "Boss3", "Boss4", "Boss5" };
		for (int i = 0; i < names.Length; i++)
			Img(names[i], canvas).gameObject.AddComponent<serectseen>().stageChoice = (serectseen.StageTarget)i;
		MenuButton("Title", backrend.SceneTarget.Title, canvas);
	}

	static void MenuButton(string name, backrend.SceneTarget target, Transform parent)
	{
		// The host's click finds a button by this name and calls ButtonPush on its backrend.
		var go = Img(name, parent).gameObject;
		go.AddComponent<AudioSource>();
		var b = go.AddComponent<backrend>();
		b.Target = target;
		b.ClickSound = Clip("click");
	}
}
