/// <summary>
/// Stores a fixed width and height with integer-halved values (481 halves to 240) and turns a
/// screen size into a ratio against them, so a 960-wide screen over 480 gives 2.
/// </summary>
public class GUIResolution
{
	private int width;
	private int height;
	private int halfWidth;
	private int halfHeight;
	
	public GUIResolution(int width, int height)
	{
		this.width = width;
		this.height = height;
		this.halfWidth = width / 2;
		this.halfHeight = height / 2;
	}
	
	public float GetWidthRatio(float screenWidth)
	{
		return screenWidth / (float)width;
	}
	
	public float GetHeightRatio(float screenHeight)
	{
		return screenHeight / (float)height;
	}
	
	public int Width { get { return width; } }
	public int Height { get { return height; } }
	public int HalfWidth { get { return halfWidth; } }
	public int HalfHeight { get { return halfHeight; } }
}
