/*
 * Reads a plain-text GUI layout asset into three id-keyed tables of rectangles, textured images
 * and text fields. The constructor walks the lines. On a line starting with a block tag, it hands
 * the shared index to the matching Parse method. That method reads "key: value" lines until a line
 * containing the closing brace and leaves the index on that line, and the outer loop then steps
 * past it. A later block with the same id replaces an earlier one, and lookups by id return null
 * when the id is absent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pixel placement of one element. The fields are public and set by the loader, and a block without
/// an id key keeps the empty string as its id.
/// </summary>
public class GUIConfigRect
{
	public string id;
	public int x;
	public int y;
	public int width;
	public int height;
	
	public GUIConfigRect () {}
	
	public GUIConfigRect (string id, int x, int y, int width, int height)
	{
		this.id = id;
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}
	
	/// <summary>
	/// Builds a new Rect on every read, so changing the returned value does not change these
	/// fields.
	/// </summary>
	public Rect Rect
	{
		get
		{
			return new Rect (x, y, width, height);
		}
	}
}

/// <summary>
/// Adds a texture region to the rectangle: u, v, uWidth and vHeight form UVRect, and atlasName
/// holds the block's atlas_name value.
/// </summary>
public class GUIConfigImage : GUIConfigRect
{
	public float u;
	public float v;
	public float uWidth;
	public float vHeight;
	
	public string atlasName;
	
	public GUIConfigImage () {}
	
	public GUIConfigImage (string id, int x, int y, int width, int height, float u, float v, float uWidth, float vHeight, string atlasName) : base (id, x, y, width, height)
	{
		this.u = u;
		this.v = v;
		this.uWidth = uWidth;
		this.vHeight = vHeight;
		this.atlasName = atlasName;
	}
	
	public Rect UVRect
	{
		get
		{
			return new Rect (u, v, uWidth, vHeight);
		}
	}
}

public class GUIConfigTextField : GUIConfigRect
{
	public GUITextAlignment textAlignment;
	
	public GUIConfigTextField () {}
	
	public GUIConfigTextField (string id, int x, int y, int width, int height, GUITextAlignment textAlignment) : base (id, x, y, width, height)
	{
		this.textAlignment = textAlignment;
	}
}

public class GUIConfigLoader
{
	const string RECT_TAG = "Rect";
	const string IMAGE_TAG = "Image";
	const string TEXT_FIELD_TAG = "TextField";
	const string END_TAG = "}";

	public Dictionary<string, GUIConfigRect> rects = new Dictionary<string, GUIConfigRect>();
	public Dictionary<string, GUIConfigImage> images = new Dictionary<string, GUIConfigImage>();
	public Dictionary<string, GUIConfigTextField> textFields = new Dictionary<string, GUIConfigTextField>();
	
	public GUIConfigLoader (TextAsset dataFile)
	{
		// Lines end with a line feed or a carriage return and line feed, whatever the platform's
		// newline. Empty entries are dropped, so blank lines do not count.
		string[] lines = dataFile.text.Split (new String[] {"\r\n", "\n"}, StringSplitOptions.RemoveEmptyEntries);
		
		int i = 0;
		while (i < lines.Length)
		{
			string line = lines[i];
			
			// Tags are matched by prefix and checked in this order. Lines outside a block that
			// match no tag are passed over by the i++ at the bottom.
			if (line.StartsWith (RECT_TAG))
			{
				// The parse call leaves i on the block's closing line, so continue re-enters the
				// loop there; that line matches no tag and is stepped past by i++.
				GUIConfigRect rect = ParseRect (lines, ref i);
				rects[rect.id] = rect;
				continue;
			}
			
			if (line.StartsWith (IMAGE_TAG))
			{
				GUIConfigImage image = ParseImage (lines, ref i);
				images[image.id] = image;
				continue;
			}

			if (line.StartsWith (TEXT_FIELD_TAG))
			{
				GUIConfigTextField textField = ParseTextField (lines, ref i);
				textFields[textField.id] = textField;
				continue;
			}
			
			i++;
		}
	}
	
	private string[] ParseParams(string line)
	{
		// Only the first colon splits the line, so later colons stay in the value. For example,
		// "atlas_name: menu:big" gives "atlas_name" and " menu:big".
		int index = line.IndexOf (':');
		if (index == -1)
		{
			// does not include ":"
			return new string[0];
		}
		
		string[] res = new string[2];
		res[0] = line.Substring (0, index);
		// A line ending in the colon gets an empty value, which int.Parse and float.Parse reject
		// with a FormatException.
		if (index+1 < line.Length)
		{
			res[1] = line.Substring (index+1, line.Length-index-1);
		}
		else
		{
			res[1] = String.Empty;
		}
		
		return res;
	}
	
	private GUIConfigRect ParseRect (string[] lines, ref int index)
	{
		// Rect
		string id = string.Empty;
		int x = 0;
		int y = 0;
		int width = 0;
		int height = 0;
		
		// Steps off the header line, because the block's keys start on the next line.
		++index;
		while (index < lines.Length)
		{
			string line = lines[index];
			// Any line containing a brace ends the block, even when the brace sits inside a value.
			// If no such line exists, the loop runs to the end of the file and the outer loop
			// stops too.
			if (line.Contains (END_TAG))
			{
				break;
			}
			// Advancing before parsing means ignored lines are still consumed, and only the
			// closing line is left for the caller.
			index++;
			
			string[] pars = ParseParams(line);
			// Lines without a colon are skipped, and so are unknown keys, which fall through every
			// check below.
			if (pars.Length != 2)
			{
				continue;
			}
			string parName = pars[0].Trim ();
			if (parName == "id")
			{
				id = pars[1].Trim ();
				continue;
			}

			if (parName == "x")
			{
				// int.Parse throws on a non-numeric value, and the exception leaves the
				// constructor unfinished.
				x = int.Parse (pars[1].Trim ());
				continue;
			}
			
			if (parName == "y")
			{
				y = int.Parse (pars[1].Trim ());
				continue;
			}
			
			if (parName == "width")
			{
				width = int.Parse (pars[1].Trim ());
				continue;
			}
			
			if (parName == "height")
			{
				height = int.Parse (pars[1].Trim ());
				continue;
			}
		}
		
		return new GUIConfigRect (id, x, y, width, height);
	}
	
	private GUIConfigImage ParseImage (string[] lines, ref int index)
	{
		// Image
		string id = string.Empty;
		// These are the values used when the block omits a key. The UV rect defaults to 0, 0, 1,
		// 1, and atlasName keeps this literal text.
		string atlasName = "atlas_name";
		int x = 0;
		int y = 0;
		int width = 0;
		int height = 0;
		float u = 0.0f;
		float v = 0.0f;
		float uw = 1.0f;
		float vw = 1.0f;
		
		++index;
		while (index < lines.Length)
		{
			string line = lines[index];
			if (line.Contains (END_TAG))
			{
				break;
			}
			index++;
			
			string[] pars = ParseParams(line);
			if (pars.Length != 2)
			{
				continue;
			}
			string parName = pars[0].Trim ();
			if (parName == "id")
			{
				id = pars[1].Trim ();
				continue;
			}

			if (parName == "x")
			{
				x = int.Parse (pars[1].Trim ());
				continue;
			}
			
			if (parName == "y")
			{
				y = int.Parse (pars[1].Trim ());
				continue;
			}
			
			if (parName == "width")
			{
				width = int.Parse (pars[1].Trim ());
				continue;
			}
			
			if (parName == "height")
			{
				height = int.Parse (pars[1].Trim ());
				continue;
			}
			
			if (parName == "u")
			{
				// float.Parse reads the value with the current culture's number format.
				u = float.Parse (pars[1].Trim ());
				continue;
			}
			
			if (parName == "v")
			{
				v = float.Parse (pars[1].Trim ());
				continue;
			}
			
			if (parName == "u_width")
			{
				uw = float.Parse (pars[1].Trim ());
				continue;
			}
			
			if (parName == "v_height")
			{
				vw = float.Parse (pars[1].Trim ());
				continue;
			}

			if (parName == "atlas_name")
			{
				atlasName = pars[1].Trim ();
				continue;
			}
		}
		
		return new GUIConfigImage (id, x, y, width, height, u, v, uw, vw, atlasName);
	}
	
	private GUIConfigTextField ParseTextField (string[] lines, ref int index)
	{
		string id = string.Empty;
		int x = 0;
		int y = 0;
		int width = 0;
		int height = 0;
		// Used when the block has no align key.
		GUITextAlignment alignment = GUITextAlignment.TopCenter;

		++index;
		while (index < lines.Length)
		{
			string line = lines[index];
			if (line.Contains (END_TAG))
			{
				break;
			}
			index++;

			string[] pars = ParseParams(line);
			if (pars.Length != 2)
			{
				continue;
			}
			string parName = pars[0].Trim ();
			if (parName == "id")
			{
				id = pars[1].Trim ();
				continue;
			}
			
			if (parName == "x")
			{
				x = int.Parse (pars[1].Trim ());
				continue;
			}
			
			if (parName == "y")
			{
				y = int.Parse (pars[1].Trim ());
				continue;
			}
			
			if (parName == "width")
			{
				width = int.Parse (pars[1].Trim ());
				continue;
			}
			
			if (parName == "height")
			{
				height = int.Parse (pars[1].Trim ());
				continue;
			}
			
			if (parName == "align")
			{
				// Enum.Parse is case-sensitive here and throws ArgumentException for a name that
				// is not a GUITextAlignment member.
				alignment = (GUITextAlignment) Enum.Parse (typeof (GUITextAlignment), pars[1].Trim ());
				continue;
			}
		}
		
		return new GUIConfigTextField (id, x, y, width, height, alignment);
	}
	
	/// <summary>
	/// Returns null instead of throwing when the id was never loaded; GetImage and GetTextField
	/// follow the same rule.
	/// </summary>
	public GUIConfigRect GetRect (string id)
	{
		GUIConfigRect rect;
		if (rects.TryGetValue (id, out rect))
		{
			return rect;
		}
		
		return null;
	}
	
	public GUIConfigImage GetImage (string id)
	{
		GUIConfigImage img;
		if (images.TryGetValue (id, out img))
		{
			return img;
		}
		
		return null;
	}
	
	public GUIConfigTextField GetTextField (string id)
	{
		GUIConfigTextField field;
		if (textFields.TryGetValue (id, out field))
		{
			return field;
		}
		
		return null;
	}
}
