using UnityEngine;

/// <summary>
/// Shared names and masks. The rear input names must match axes configured for
/// CrossPlatformInputManager, since InputHandler reads them each frame.
/// </summary>
public class Statics
{
	
	public static string Horizontal = "Horizontal";
	public static string Vertical = "Vertical";

	public static string HorizontalRearInput = "Horizontal1";
	public static string VerticalRearInput = "Vertical1";

	public static string player = "Player";
	public static string enemy = "Enemy";

	/// <summary>
	/// GetMask returns a bit mask with the named layer's bit set, not a layer index.
	/// </summary>
	public static int bodyLayer = LayerMask.GetMask(new string[]{"Controller"});
	public static int shootLayers = -1537;

	public static string headBone = "Head";
}
