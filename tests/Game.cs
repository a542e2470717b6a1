using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// What the job tests share: entering a scene as the game does, and a record of a prefab's clones.
static class Game
{
    // Added to a prefab, it lists every live clone of it.
    public class Made : MonoBehaviour
    {
        public static readonly List<GameObject> all = new List<GameObject>();
        void Awake() { all.Add(gameObject); }
    }

    // Enters a scene as the select screen does: a kept Stet set to the stage, with fresh HP.
    // Without its blocks (StageController off) the stage scene is small.
    public static Stet Enter(string scene, Stet.StageId stage = Stet.StageId.Stage1, bool blocks = false, int seed = 1)
    {
        Engine.Reset();
        Scenes.Register();
        Random.InitState(seed);
        Made.all.Clear();
        Stet s = Scenes.Stet().GetComponent<Stet>();
        s.stge2 = stage;
        s.hpoff = true;
        SceneManager.LoadScene(scene);
        Engine.Step();
        StageController sc = Object.FindObjectOfType<StageController>();
        if (sc != null) sc.enabled = blocks;
        return s;
    }
}
