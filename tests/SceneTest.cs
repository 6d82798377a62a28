using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine and the scripts' statics are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the engine's part for a test: makes objects as a scene would, runs frames, and removes what
/// it made when the test ends.
/// </summary>
public abstract class SceneTest : System.IDisposable
{
    readonly List<GameObject> made = new List<GameObject>();

    protected GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.parent = parent?.transform;
        made.Add(gameObject);
        return gameObject;
    }

    protected GameObject Hidden(string name)
    {
        var gameObject = Make(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    protected Collider MakeCollider(string name, string tag) => Make(name, tag).AddComponent<Collider>();

    // An AudioManager with a clip named after each of its clip fields, made _Instance by its Start.
    protected AudioSource MakeAudio()
    {
        var audio = Make("AudioManager").AddComponent<AudioManager>();
        foreach (var field in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            field.SetValue(audio, new AudioClip { name = field.Name });
        Time.RunFrame(0);
        return audio.gameObject.AddComponent<AudioSource>();
    }

    protected static int Played(AudioSource source, string clip) => source.playedClips.Count(c => c.name == clip);

    protected static void Run(float seconds, float frame = 0.1f)
    {
        for (int i = (int)System.Math.Round(seconds / frame); i > 0; i--)
            Time.RunFrame(frame);
    }

    protected static void AssertNear(Vector3 expected, Vector3 actual) =>
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"expected ({expected.x}, {expected.y}, {expected.z}), got ({actual.x}, {actual.y}, {actual.z})");

    public void Dispose()
    {
        foreach (var gameObject in made.Where(g => g))
            Object.Destroy(gameObject);
        Time.timeScale = 1;
        AudioListener.pause = false;
        AudioManager._Instance = null;
    }
}
