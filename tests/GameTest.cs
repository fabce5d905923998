/*
 * Base for xUnit tests that drive Host through the same command lines a player would type, then
 * check the objects that remain and the text printed. Console output goes into a StringWriter, so
 * Log holds what Debug.Log, Show and Do's error lines wrote. Parallel runs are switched off for
 * the whole assembly because the engine, the build list and the game's statics are shared by every
 * test. The helpers look objects up by name the way Host.Find does and read positions, sliders and
 * bodies.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the example's scenes from a fresh run: the statics that outlive a scene are reset.</summary>
public abstract class GameTest
{
	readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(log);
		Host.Register();
		Engine.Reset();
		PlayerHeal.indead = 2;
		textEnergy.energy = 0;
		InputManager.hs = default;
		ConstantSdk.sdkControl = null;
		ConstantSdk.listMoreApp = null;
		AudioListener.pause = false;
		Advertisement.result = ShowResult.Finished;
		Environment.SetEnvironmentVariable("SDK_MORE_APP", null);
	}

	protected string Log => log.ToString();
	protected static int Scene => SceneManager.GetActiveScene().buildIndex;

	protected static void Run(params string[] lines)
	{
		foreach (var line in lines)
			Host.Do(line);
	}

	/// <summary>
	/// Points the SDK stub at moreapp.json. With the variable cleared in the constructor,
	/// startSDK's read fails and the SDK never finishes, as when offline.
	/// </summary>
	protected static void Online() => Environment.SetEnvironmentVariable("SDK_MORE_APP", "moreapp.json");
	protected static GameObject Find(string name) => Host.Find(name);
	protected static bool Shown(string name) => Host.Find(name).activeInHierarchy;
	protected static bool Gone(string name) => Engine.objects.All(g => g.name != name);
	protected static int Count(string name) => Engine.objects.Count(g => g.name == name);
	protected static Vector3 At(string name) => Find(name).transform.position;
	protected static void Near(string name, float x, float y)
	{
		Assert.Equal(x, At(name).x, 0.01f);
		Assert.Equal(y, At(name).y, 0.01f);
	}

	protected static float Slider(string name) => Find(name).GetComponent<Slider>().value;
	protected static Rigidbody2D Body(string name) => Find(name).GetComponent<Rigidbody2D>();

	/// <summary>Five burns, 0.6 s apart: the player's health runs out.</summary>
	protected static void Kill()
	{
		for (int i = 0; i < 5; i++)
			Run("stay Player fire", "wait 0.6");
	}
}
