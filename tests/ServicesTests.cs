using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServicesTests : EngineTest
{
	class Shout : ITranslateFormatter
	{
		public bool IsValidFormatter(string id, string text) { return id == "b"; }
		public string Format(string text) { return text.ToUpper(); }
	}

	class CustomSound : MonoBehaviour, ICustomSound
	{
		public List<bool> told = new List<bool>();
		public void UpdateUseSounds(bool use) { told.Add(use); }
	}

	[Fact]
	public void TranslationFallsBackToEnglishThenToTheKeyAndFormattersRewrite()
	{
		Engine.RegisterResource("text/en", Text("en", "a=A en", "b=B en", "eq=1=2", "no separator", "c=first", "c=second"));
		Engine.RegisterResource("text/de", Text("de", "a=A de"));
		Shout shout = new Shout();
		Multilanguage.AddTranslateFormatter(shout);
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Assert.Equal("A de", Multilanguage.Get("a"));
			Assert.Equal("B EN", Multilanguage.Get("b"));
			Assert.Equal("1=2", Multilanguage.Get("eq"));
			Assert.Equal("second", Multilanguage.Get("c"));
			Assert.Equal("missing", Multilanguage.Get("missing"));
		}
		finally
		{
			Multilanguage.RemoveTranslateFormatter(shout);
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}
	}

	[Fact]
	public void RateGameAsksFromLevelThreeLaterTwoLevelsOnAndNeverAfterRating()
	{
		PlayerProfile profile = PlayerProfile.Current;
		profile.Level = 2;
		Assert.False(RateGame.ShowRateGame);
		profile.Level = 3;
		Assert.True(RateGame.ShowRateGame);

		RateGame.RateLater();
		profile.Level = 4;
		Assert.False(RateGame.ShowRateGame);
		profile.Level = 5;
		Assert.True(RateGame.ShowRateGame);

		RateGame.RateNow(true);
		profile.Level = 50;
		Assert.False(RateGame.ShowRateGame);
	}

	[Fact]
	public void SoundsStaySilentWhileSoundIsOff()
	{
		AudioManager manager = new GameObject("audio").AddComponent<AudioManager>();
		manager.guiSounds = new[] { new AudioClip { name = "click" } };
		Sound engine = new Sound { clip = new AudioClip { name = "engine" } };
		CustomSound alive = new GameObject("alive").AddComponent<CustomSound>();
		CustomSound gone = new GameObject("gone").AddComponent<CustomSound>();
		manager.RegisterCustomSound(alive);
		manager.RegisterCustomSound(gone);
		Object.Destroy(gone.gameObject);
		Engine.RunFrames(1);

		PlayerProfile.Current.UseSound = false;
		engine.Play(true);
		Assert.False(engine.IsPlaying);
		Assert.DoesNotContain("[audio]", Log.ToString());

		PlayerProfile.Current.UseSound = true;
		manager.PlayGUISound("");
		engine.Play(true);
		manager.PlayGUISound("click");
		engine.Pitch = 2f;
		Assert.Equal(new[] { "[audio] play engine loop", "[audio] play click" }, Log.ToString().Split(System.Environment.NewLine).Where(l => l.StartsWith("[audio]")));
		Assert.Equal(2f, manager.GetVoice(engine).pitch);

		PlayerProfile.Current.UseSound = false;
		manager.UpdateUseSound();
		Assert.False(engine.IsPlaying);
		Assert.Equal(new[] { false }, alive.told);
		Assert.Empty(gone.told);
	}

	[Fact]
	public void ParticlesProxyKeepsOneInstancePerPrefab()
	{
		ParticleSystem sparks = Engine.Prefab("sparks", go => go.AddComponent<ParticleSystem>()).GetComponent<ParticleSystem>();
		ParticleSystem smoke = Engine.Prefab("smoke", go => go.AddComponent<ParticleSystem>()).GetComponent<ParticleSystem>();
		ParticlesProxy proxy = new GameObject("proxy").AddComponent<ParticlesProxy>();

		proxy.PlayParticles(sparks, new Vector3(1, 0, 0), Quaternion.identity);
		proxy.PlayParticles(sparks, new Vector3(5, 0, 0), Quaternion.identity);
		proxy.PlayParticles(smoke, Vector3.zero, Quaternion.identity);

		ParticleSystem[] instances = Object.FindObjectsOfType(typeof(ParticleSystem)).Cast<ParticleSystem>().ToArray();
		Assert.Equal(2, instances.Length);
		ParticleSystem instance = instances.Single(p => p.name.StartsWith("sparks"));
		Assert.Equal(new Vector3(5, 0, 0), instance.transform.position);
		Assert.True(instance.isPlaying);
		Assert.Equal(sparks.emissionRate * GraphicsQualityManager.SpawnParticlesRatio, instance.emissionRate);
	}
}
