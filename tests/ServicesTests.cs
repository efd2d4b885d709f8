/*
 * Checks three services apart from any level: Multilanguage's lookup with its culture fallback and
 * formatters, ParticlesProxy's reuse of one instance per prefab, and Communication's UDP text
 * exchange with its blocking receive. The test that changes global state, the culture and the
 * formatter list, puts both back in a finally block so later tests see the defaults.
 */
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ServicesTests : EngineTest
{
	/// <summary>
	/// A formatter that applies only to key b and upper-cases its text.
	/// </summary>
	class Shout : ITranslateFormatter
	{
		public bool IsValidFormatter(string id, string text) { return id == "b"; }
		public string Format(string text) { return text.ToUpper(); }
	}

	[Fact]
	public void TranslationFallsBackToEnglishThenToTheKeyAndFormattersRewrite()
	{
		Engine.RegisterResource("text/en", Text("en", "a=A en", "b=B en", "eq=1=2", "no separator", "c=first", "c=second"));
		// Windows line endings read the same.
		Engine.RegisterResource("text/de", new TextAsset("a=A de\r\nd=D de") { name = "de" });
		Shout shout = new Shout();
		Multilanguage.AddTranslateFormatter(shout);
		// The German culture makes text/de the first file looked up.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Assert.Equal("A de", Multilanguage.Get("a"));
			// b is missing in de, so the English text is used, and Shout then upper-cases it.
			Assert.Equal("B EN", Multilanguage.Get("b"));
			// A line splits at its first =, a line without one is skipped, and a later duplicate
			// key wins.
			Assert.Equal("1=2", Multilanguage.Get("eq"));
			Assert.Equal("second", Multilanguage.Get("c"));
			// A key found in neither language comes back as itself.
			Assert.Equal("missing", Multilanguage.Get("missing"));
		}
		finally
		{
			Multilanguage.RemoveTranslateFormatter(shout);
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}
	}

	[Fact]
	public void ParticlesProxyKeepsOneInstancePerPrefab()
	{
		ParticleSystem sparks = Engine.Prefab("sparks", go => go.AddComponent<ParticleSystem>()).GetComponent<ParticleSystem>();
		ParticleSystem smoke = Engine.Prefab("smoke", go => go.AddComponent<ParticleSystem>()).GetComponent<ParticleSystem>();
		ParticlesProxy proxy = new GameObject("proxy").AddComponent<ParticlesProxy>();

		// Two plays of sparks reuse one instance, left at the last position; smoke gets its own,
		// for two instances in all.
		proxy.PlayParticles(sparks, new Vector3(1, 0, 0), Quaternion.identity);
		proxy.PlayParticles(sparks, new Vector3(5, 0, 0), Quaternion.identity);
		proxy.PlayParticles(smoke, Vector3.zero, Quaternion.identity);

		ParticleSystem[] instances = Object.FindObjectsOfType(typeof(ParticleSystem)).Cast<ParticleSystem>().ToArray();
		Assert.Equal(2, instances.Length);
		ParticleSystem instance = instances.Single(p => p.name.StartsWith("sparks"));
		Assert.Equal(new Vector3(5, 0, 0), instance.transform.position);
		Assert.True(instance.isPlaying);
		// The instance's emission rate is the prefab's, scaled by the quality ratio.
		Assert.Equal(sparks.emissionRate * GraphicsQualityManager.SpawnParticlesRatio, instance.emissionRate);
	}

	[Fact]
	public void CommunicationPassesTextOnAndCloseStopsAWaitingReceive()
	{
		int port;
		using (Socket free = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
		{
			// Port 0 lets the system choose a free UDP port; the socket is then closed so
			// Communication can take that port.
			free.Bind(new IPEndPoint(IPAddress.Any, 0));
			port = ((IPEndPoint)free.LocalEndPoint).Port;
		}
		// a sends to loopback on that port, and b, with no address set, listens on it.
		Communication a = new Communication { address = IPAddress.Loopback, port = port };
		Communication b = new Communication { port = port };

		// Receive blocks, so it runs off the test's thread while the text is sent until it arrives.
		a.SetText("go");
		Task receiving = Task.Run(() => b.Receive(null));
		// Up to 100 tries 50 ms apart, about 5 s, resending in case the receive had not yet
		// started.
		for (int i = 0; i < 100 && !receiving.IsCompleted; i++)
		{
			a.Send(null);
			Thread.Sleep(50);
		}
		Assert.True(receiving.IsCompleted);
		Assert.Null(receiving.Exception);
		Assert.Equal("go", b.GetText());

		// Close ends a receive that is waiting, with no text.
		Task waiting = Task.Run(() => b.Receive(null));
		// Close is repeated for the same reason: the receive may only start after an earlier
		// Close.
		for (int i = 0; i < 100 && !waiting.IsCompleted; i++)
		{
			b.Close();
			Thread.Sleep(50);
		}
		Assert.True(waiting.IsCompleted);
		Assert.Equal("", b.GetText());
		Assert.False(b.IsWorking());
	}
}
