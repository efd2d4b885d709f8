/// <summary>
/// Listener priorities with implicit values, from Highest at 0 to Lowest at 4.
/// </summary>
public enum ListenerPriority {

	Highest,
	High,
	Normal,
	Low,
	Lowest

}
