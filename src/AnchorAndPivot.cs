/*
 * Two sets of layout positions: Anchor has nine fixed points, three row stretches, three column
 * stretches and a full stretch, and Pivot has nine points.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ValvaTix
{
	public enum Anchor
	{
		TopLeft,
		TopCenter,
		TopRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		BottomLeft,
		BottomCenter,
		BottomRight,
		TopStretch,
		MiddleStretch,
		BottomStretch,
		StretchLeft,
		StretchCenter,
		StretchRight,
		Stretch
	}

	public enum Pivot
	{
		Center,
		TopLeft,
		Top,
		TopRight,
		Left,
		Right,
		BottomLeft,
		Bottom,
		BottomRight
	}
}
