using UnityEngine;
using Xunit;

/// <summary>
/// The touch tools that no level holds: Grabber drags its object, ScreenMover pans and
/// pinches the camera.
/// </summary>
public class TouchToolsTests : EngineTest
{
	static readonly Vector2 Centre = new Vector2(240f, 160f);

	static void Drag(Vector2[] from, Vector2[] to)
	{
		Engine.QueueDrag(from, to, 0.2f);
		Engine.RunFrames(12);
	}

	[Fact]
	public void GrabberDragsItsObjectAndScreenMoverPansAndPinchesTheCamera()
	{
		// 48 units out on x, looking back at the box: 0.2 units a pixel on the 480 px screen.
		GameObject camera = new GameObject("MainCamera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(48f, 0f, 0f);
		camera.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
		GameObject box = new GameObject("Box");
		box.AddComponent<Collider>().size = new Vector3(10f, 10f, 10f);
		Grabber grabber = box.AddComponent<Grabber>();
		Engine.RunFrames(1);

		// Whole units only: 48 x 24 px moves it 9 along z and 4 up.
		Drag(new[] { Centre }, new[] { Centre + new Vector2(48f, 24f) });
		Assert.Equal(new Vector3(0f, 4f, 9f), box.transform.position);
		// A drag that starts beside the box leaves it.
		Drag(new[] { new Vector2(20f, 20f) }, new[] { new Vector2(200f, 20f) });
		Assert.Equal(new Vector3(0f, 4f, 9f), box.transform.position);

		Object.Destroy(grabber);
		box.transform.position = Vector3.zero;
		box.AddComponent<ScreenMover>();
		Engine.RunFrames(1);
		// The camera moves against the finger.
		Drag(new[] { Centre }, new[] { Centre + new Vector2(48f, 24f) });
		Assert.Equal(new Vector3(48f, -4f, -9f), camera.transform.position);

		// Fingers 20 px closer move the camera 20 out on x, 40 px apart again 40 in.
		Vector2[] apart = { new Vector2(200f, 160f), new Vector2(300f, 160f) };
		Vector2[] closer = { new Vector2(210f, 160f), new Vector2(290f, 160f) };
		Vector2[] wide = { new Vector2(190f, 160f), new Vector2(310f, 160f) };
		Drag(apart, closer);
		Assert.Equal(68f, camera.transform.position.x, 3);
		Drag(closer, wide);
		Assert.Equal(28f, camera.transform.position.x, 3);
	}
}
