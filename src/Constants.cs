/*
 * Fixed 960 by 640 reference layout size used for placing elements on screen.
 */
using UnityEngine;

public static class Constants {
	public const float customWidth = 960.0f;
	public const float customHeight = 640.0f;
}
