/// <summary>
/// Two network modes with implicit values: LAN 0, WAN 1.
/// </summary>
public enum MultiState {
	
	LAN,
    WAN
}
