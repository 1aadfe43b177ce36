// Stand-in for the Daikon Forge GUI controls (a paid Unity asset, not served): plain controls
// that hold their state and draw nothing. A control is on screen while it and every control
// above it are visible and active.
using UnityEngine;

public class dfControl : MonoBehaviour
{
	public bool IsEnabled = true;
	public bool IsVisible = true;
	public float Opacity = 1f;
	public Vector3 Position;
}

public class dfPanel : dfControl { }

public class dfLabel : dfControl
{
	public string Text = "";
}

public class dfButton : dfControl
{
	public string Text = "";
}

public class dfSprite : dfControl
{
	public string SpriteName = "";
	public dfAtlas Atlas;
}

public class dfProgressBar : dfControl
{
	public float Value;
	public float MaxValue = 1f;
}

public class dfAtlas : MonoBehaviour { }
