/*
 * Ad display sizes; the Description attribute on each member holds its size as width x height
 * text.
 */
using System.ComponentModel;
using UnityEngine;

public enum TapjoyDisplayAdSize
{
 	[Description("320x50")]
    SIZE_320X50 = 0,
 	[Description("640x100")]
    SIZE_640X100 = 1,
 	[Description("768x90")]
    SIZE_768X90 = 2
}
