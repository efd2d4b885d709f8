/*
 * Drives an InputManager directly on the reset engine with queued touches and keys. Recording
 * listeners check which listeners see each phase in priority order, which one keeps a touch, and
 * when a touch stays in Touches.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class InputTests : EngineTest
{
	class Host : MonoBehaviour
	{
	}

	/// <summary>
	/// Records what reaches it as "name:phase" (touches) or "name:key" (keys).
	/// </summary>
	class Listener : ITouchListener, IKeyListener
	{
		readonly string name;
		readonly bool accepts;
		readonly List<string> calls;
		public readonly List<Vector2> positions = new List<Vector2>();

		public Listener(string name, ListenerPriority priority, bool accepts, List<string> calls)
		{
			this.name = name;
			this.accepts = accepts;
			this.calls = calls;
			Priority = priority;
		}

		public ListenerPriority Priority { get; }

		/// <summary>
		/// The accepts flag is each listener's answer; in these tests a listener that refuses a
		/// touch sees only its Began.
		/// </summary>
		public bool BeginTouch(MyTouch touch) { Record(touch); return accepts; }
		public void ContinueTouch(MyTouch touch) { Record(touch); }
		public void EndTouch(MyTouch touch) { Record(touch); }
		public bool KeyPressed(MyKey key, MyKeyFunction keyFunction) { calls.Add(name + ":" + key); return accepts; }
		public bool KeyHold(MyKey key, bool isOn, MyKeyFunction keyFunction) { return accepts; }

		void Record(MyTouch touch)
		{
			calls.Add(name + ":" + touch.phase + (touch.IsOn ? "" : " off"));
			positions.Add(touch.position);
		}
	}

	readonly List<string> calls = new List<string>();
	readonly InputManager input = new InputManager();

	void Start(params Listener[] listeners)
	{
		// The first one registers before Init, to be merged in there.
		input.Register((ITouchListener)listeners[0]);
		input.Register((IKeyListener)listeners[0]);
		input.Init(new GameObject("host").AddComponent<Host>());
		for (int i = 1; i < listeners.Length; i++)
		{
			input.Register((ITouchListener)listeners[i]);
			input.Register((IKeyListener)listeners[i]);
		}
		// The input coroutine started by Init first reads input on the next frame.
		Engine.RunFrames(1);
	}

	[Fact]
	public void FirstAcceptingListenerByPriorityOwnsTheTouchInGuiCoordinates()
	{
		Listener low = new Listener("low", ListenerPriority.Low, true, calls);
		Listener normal = new Listener("normal", ListenerPriority.Normal, true, calls);
		// Registered out of order, with normal before Init and high and low after, they are still
		// tried high first.
		Start(normal, new Listener("high", ListenerPriority.High, false, calls), low);

		Engine.QueueTouch(new Vector2(10, 300), 0.04f);
		Engine.QueueKey(KeyCode.Escape);
		Engine.RunFrames(5);

		// Low is never called because normal accepts first. The key reaches high then normal
		// twice, as Escape and again as Any.
		Assert.Equal(new[] { "high:Began", "normal:Began", "normal:Stationary", "normal:Ended off", "high:Escape", "normal:Escape", "high:Any", "normal:Any" }, calls);
		// Screen y 300 reaches the listener as y 20, counted from the top in GUI coordinates.
		Assert.Equal(new Vector2(10, 20), normal.positions[0]);
		Assert.Empty(input.Touches);
	}

	[Fact]
	public void FullScreenListenerClaimsEveryTouchBeforeTheGui()
	{
		List<TouchPhase> phases = new List<TouchPhase>();
		Start(new Listener("gui", ListenerPriority.Normal, true, calls), new Listener("low", ListenerPriority.Lowest, true, calls));
		// Registered after Start, the full-screen listener still receives Began and Ended before
		// any other listener sees the touch.
		input.Register(new FullScreenListener(touch => phases.Add(touch.phase)));

		Engine.QueueTouch(new Vector2(1, 1), 0f);
		Engine.RunFrames(2);

		Assert.Equal(new[] { TouchPhase.Began, TouchPhase.Ended }, phases);
		Assert.Empty(calls);
	}

	[Fact]
	public void UnclaimedOrPausedTouchesAreLeftInTouches()
	{
		Start(new Listener("none", ListenerPriority.Normal, false, calls));
		// While input is paused, the touch is offered to no listener and stays in Touches.
		input.pauseInput = true;
		Engine.QueueTouch(new Vector2(5, 5), 0f);
		Engine.RunFrames(1);
		Assert.Single(input.Touches);
		Assert.Empty(calls);

		input.pauseInput = false;
		Engine.QueueTouch(new Vector2(5, 5), 0f);
		// Once input resumes, a touch that every listener refuses is also left in Touches.
		Engine.RunFrames(2);
		Assert.Single(input.Touches);
		Assert.Equal(new[] { "none:Began" }, calls);
	}
}
