/*
 * Stateless static utilities covering screen and GUI rectangles, 2D overlap tests, activation of
 * object hierarchies, random index selection, a stable sort for arrays and lists, zero-padded
 * numbers and the current language code.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;

public class Helpers
{
	/// <summary>
	/// Mirrors y against the screen height, turning a bottom-up y into a top-down one and back
	/// again. With a height of 480, y 100 becomes 380.
	/// </summary>
	public static Vector2 ReverseY(Vector2 position)
	{
		position.y = Screen.height-position.y;
		return position;
	}

	public static bool ColorsEqual(Color c1, Color c2)
	{
		return c1.r==c2.r && c1.g==c2.g && c1.b==c2.b && c1.a==c2.a;
	}

#region rect
	public static Rect CreateRect(Vector2 position, Vector2 size)
	{
		return new Rect(position.x, position.y, size.x, size.y);
	}
	
	public static Rect MoveRect(Rect r, Vector2 offset)
	{
		return new Rect(r.x+offset.x, r.y+offset.y, r.width, r.height);
	}

	public static Rect MoveRectAndSetSize(Rect r, Vector2 offset, Vector2 size)
	{
		return new Rect(r.x+offset.x, r.y+offset.y, size.x, size.y);
	}

	public static Vector2 RectCenter(Rect r)
	{
		return new Vector2(r.x+r.width*0.5f, r.y+r.height*0.5f);
	}

	public static Rect SetSize(Rect r, Vector2 size)
	{
		return new Rect(r.x, r.y, size.x, size.y);
	}
	
	/// <summary>
	/// A t of 0 gives r1 and a t of 1 gives r2; t is not clamped, so values outside 0 to 1
	/// extrapolate.
	/// </summary>
	public static Rect Lerp(Rect r1, Rect r2, float t)
	{
		float rt = 1.0f-t;
		return new Rect(r1.x*rt+r2.x*t, 
		                r1.y*rt+r2.y*t, 
		                r1.width*rt+r2.width*t, 
		                r1.height*rt+r2.height*t);
	}
	
	/// <summary>
	/// Compares the distance between centers with the sum of half sizes on each axis. Rects that
	/// only touch at an edge do not count as intersecting.
	/// </summary>
	public static bool RectsIntersect(Rect r1, Rect r2)
	{
		Vector2 c1 = new Vector2(r1.x+r1.width*0.5f, r1.y+r1.height*0.5f);
		Vector2 c2 = new Vector2(r2.x+r2.width*0.5f, r2.y+r2.height*0.5f);
		
		Debug.Log(c1+" "+c2+" "+(c1-c2));
		
		c1-=c2;
		
		return Mathf.Abs(c1.x) < r1.width*0.5f + r2.width*0.5f &&
			   Mathf.Abs(c1.y) < r1.height*0.5f + r2.height*0.5f;
	}
	
	/// <summary>
	/// Splits the plane into the nine regions around the rect. Beside a corner, the distance to
	/// that corner decides; beside an edge, the gap to that edge decides; a center inside the rect
	/// always intersects. A distance of exactly radius counts as no intersection.
	/// </summary>
	public static bool CircleRectIntersect(Vector2 o, float radius, Rect r)
	{
		if (o.y < r.yMin)
		{
			if (o.x < r.xMin)
			{
				return (o-new Vector2(r.xMin, r.yMin)).magnitude < radius;
			}
			else if (o.x > r.xMax)
			{
				return (o-new Vector2(r.xMax, r.yMin)).magnitude < radius;
			}
			else
			{
				return r.yMin-o.y < radius;
			}
		}
		else if (o.y > r.yMax)
		{
			if (o.x < r.xMin)
			{
				return (o-new Vector2(r.xMin, r.yMax)).magnitude < radius;
			}
			else if (o.x > r.xMax)
			{
				return (o-new Vector2(r.xMax, r.yMax)).magnitude < radius;
			}
			else
			{
				return o.y-r.yMax < radius;
			}
		}
		else
		{
			if (o.x < r.xMin)
			{
				return r.xMin-o.x < radius;
			}
			else if (o.x > r.xMax)
			{
				return o.x-r.xMax < radius;
			}
			else
			{
				return true;
			}
		}
	}
	
	public static bool CirclesIntersect(Vector2 o1, float radius1, Vector2 o2, float radius2)
	{
		return (o1-o2).magnitude < radius1+radius2;
	}
#endregion

	/// <summary>
	/// Recurses depth-first so every descendant gets the same active flag, not just the root.
	/// </summary>
	public static void ActivateWithChildren(Transform transform, bool a)
	{
		transform.gameObject.active = a;
		foreach (Transform tr in transform)
		{
			ActivateWithChildren(tr, a);			
		}
	}


    public static int iPhoneGeneration
    {
        get
        {
            return 4;
        }
    }

	/// <summary>
	/// Draws count distinct values from 0 to range-1 by removing each pick from the pool. Asking
	/// for more than range returns all range values in random order, and a range of 0 gives an
	/// empty list.
	/// </summary>
	public static List<int> GetRandomIndices(int range, int count)
	{
		List<int> res = new List<int>();
		List<int> values = new List<int>();
		for (int i=0; i<range; i++)
		{
			values.Add(i);
		}

		while (count>0 && values.Count > 0)
		{
			// The int overload of Random.Range excludes its upper bound, so val is always a valid
			// index.
			int val = UnityEngine.Random.Range(0, values.Count);
			res.Add(values[val]);
			values.RemoveAt(val);
			--count;
		}
		return res;
	}

	/// <summary>
	/// A selection sort that is stable at the cost of O(n²) work; null or one-item input is left as
	/// it is.
	/// </summary>
	public static void StableSort<T>(T[] items, IComparer<T> comparer)
	{
		if (items == null || items.Length < 2)
		{
			return;
		}

		for (int i = 0; i < items.Length - 1; i++) 
		{
			int bestIndex = i;
			for (int j = i + 1; j < items.Length; j++) 
			{
				if (comparer.Compare(items[j], items[bestIndex]) == -1) 
				{
					bestIndex = j;
				}
			}

			// The smallest moves to i and the ones before it shift up by one, so equal items keep
			// their order.
			T tmp = items[bestIndex];
			for (int j = bestIndex; j > i; j--)
			{
				items[j] = items[j - 1];
			}
			items[i] = tmp;
		}

	}

	public static void StableSort<T>(List<T> items, IComparer<T> comparer)
	{
		if (items == null || items.Count < 2)
		{
			return;
		}

		for (int i = 0; i < items.Count - 1; i++) 
		{
			int bestIndex = i;
			for (int j = i + 1; j < items.Count; j++) 
			{
				if (comparer.Compare(items[j], items[bestIndex]) == -1) 
				{
					bestIndex = j;
				}
			}
			
			T tmp = items[bestIndex];
			for (int j = bestIndex; j > i; j--)
			{
				items[j] = items[j - 1];
			}
			items[i] = tmp;
		}
		
	}

	/// <summary>
	/// Adds leading zeros only; longer numbers stay unchanged. For example, 7 with 3 gives "007"
	/// and 1234 with 3 gives "1234".
	/// </summary>
	public static string ToDigits(int i, int minDigitsCount)
	{
		string s = i.ToString();
		while (s.Length<minDigitsCount)
			s = "0"+s;

		return s;
	}

    public static string CurrentLanguageID
    {
        get
        {
            // The invariant culture reports "iv" as its language name, which is mapped to "en" so
            // callers get a real language code in that case.
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
            string id = ci.TwoLetterISOLanguageName;
            if (id == "iv")
                return "en";
            return id;
        }
    }
}
