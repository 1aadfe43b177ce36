// Stand-in for the Daikon Forge GUI controls (a paid Unity asset, not served): plain controls
// that hold their state and draw nothing. A control is on screen while it and every control
// above it are visible and active. The property binding copies a script's value into a control.
using System;
using System.Globalization;
using System.Reflection;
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

/// <summary>Each frame copies the source component's member to the target control's member, as text for a string.</summary>
public class dfPropertyBinding : MonoBehaviour
{
	public Component DataSource;
	public string SourceMember;
	public Component DataTarget;
	public string TargetMember;

	void LateUpdate()
	{
		object value = DataSource.GetType().GetField(SourceMember).GetValue(DataSource);
		FieldInfo target = DataTarget.GetType().GetField(TargetMember);
		target.SetValue(DataTarget, Convert.ChangeType(value, target.FieldType, CultureInfo.InvariantCulture));
	}
}
