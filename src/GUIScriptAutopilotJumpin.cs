/// <summary>
/// A game-UI script with no behaviour beyond the base GUIScript initialisation.
/// </summary>
public class GUIScriptAutopilotJumpin : GUIScript {
	
	public GUIScriptAutopilotJumpin() : base() {
	}

	public override void Init(GUIPresetManager manager, GUIPreset preset) {
		base.Init (manager, preset);
	}
}
