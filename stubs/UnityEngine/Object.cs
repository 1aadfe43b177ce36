// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): a plain, headless replacement that lets the game's scripts run, with the
// engine's hierarchy, activation, lifecycle messages, coroutines and invokes. Not the engine
// itself; Host (Host.cs) steps the frames for the program that plays the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>A destroyed object equals null and is false, as in the engine.</summary>
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aLive = a, bLive = b;
			if (!aLive || !bLive) return aLive == bLive;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, position, rotation);
		}

		/// <summary>Takes the object out at the end of the frame.</summary>
		public static void Destroy(Object obj) { Host.Destroy(obj); }

		/// <summary>The active objects of that type in the scene.</summary>
		public static Object[] FindObjectsOfType(Type type) { return Host.FindObjectsOfType(type); }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public Renderer renderer { get { return owner.GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return owner.GetComponent<Rigidbody>(); } }

		/// <summary>
		/// The tag is compared as a plain string whether or not it is defined; Unity checks that
		/// the tag exists and reports an error for an undefined one.
		/// </summary>
		public bool CompareTag(string tag) { return owner.tag == tag; }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type) { return owner.GetComponentsInChildren(type, false); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour script = this as MonoBehaviour;
				if (script is null || !owner.liveActive) return;
				if (value) script.Activate(); else script.Deactivate();
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableCalled;

		internal void Activate()
		{
			if (!awoken)
			{
				awoken = true;
				Host.Call(this, "Awake");
			}
			if (enabled && !enableCalled && owner.liveActive && !destroyed)
			{
				enableCalled = true;
				Host.Call(this, "OnEnable");
			}
		}

		internal void Deactivate()
		{
			if (enableCalled)
			{
				enableCalled = false;
				Host.Call(this, "OnDisable");
			}
			if (!owner.liveActive) Host.StopCoroutines(this);
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Host.Invoke(this, Host.FindMethod(GetType(), methodName, 0), null));
		}

		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, 0f); }

		/// <summary>A repeat rate of 0 calls the method once.</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { Host.CancelInvokes(this); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform ownTransform;
		internal bool active = true;
		/// <summary>Active in the hierarchy, as the scripts were last told through their messages.</summary>
		internal bool liveActive;
		/// <summary>Registered by the host as an asset: outside the scene until instantiated.</summary>
		internal readonly bool asset;

		public bool isStatic;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			asset = Host.buildingAssets;
			ownTransform = new Transform();
			Attach(ownTransform);
			Host.Register(this);
			Refresh();
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return liveActive; } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Refresh();
		}

		/// <summary>
		/// Brings the scripts in line with the hierarchy: Awake and OnEnable for those that become
		/// active, OnDisable for those that stop, then the same for each child.
		/// </summary>
		internal void Refresh()
		{
			if (Host.loading > 0) return;
			Transform parent = ownTransform.parentTransform;
			bool now = active && !asset && !destroyed && (parent is null || parent.owner.liveActive);
			if (now == liveActive) return;
			liveActive = now;
			foreach (Component c in components.ToArray())
			{
				if (liveActive != now) return;
				MonoBehaviour script = c as MonoBehaviour;
				if (script is null) continue;
				if (now) script.Activate(); else script.Deactivate();
			}
			foreach (Transform child in ownTransform.children.ToArray()) child.owner.Refresh();
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			Host.Register(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			MonoBehaviour script = c as MonoBehaviour;
			if (!(script is null) && liveActive) script.Activate();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, c => { if (c is T) found.Add((T)(object)c); });
			return found.ToArray();
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Collect(this, includeInactive, c => { if (type.IsInstanceOfType(c)) found.Add(c); });
			return (Component[])Host.Typed(type, found);
		}

		static void Collect(GameObject g, bool includeInactive, Action<Component> add)
		{
			if (!includeInactive && !g.liveActive) return;
			foreach (Component c in g.components) add(c);
			foreach (Transform child in g.ownTransform.children) Collect(child.owner, includeInactive, add);
		}

		public void SendMessage(string methodName) { Host.Send(this, methodName, null, false, true); }

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Host.Send(this, methodName, null, false, options == SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Host.Send(this, methodName, value, true, options == SendMessageOptions.RequireReceiver);
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Host.objects)
				if (g.liveActive && g.name == name) return g;
			return null;
		}
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 ownPosition;
		Quaternion ownRotation = Quaternion.identity;
		Vector3 ownScale = Vector3.one;

		public Vector3 localPosition { get { return ownPosition; } set { ownPosition = value; } }
		public Quaternion localRotation { get { return ownRotation; } set { ownRotation = value; } }
		public Vector3 localScale { get { return ownScale; } set { ownScale = value; } }

		public Vector3 position
		{
			get { return parentTransform is null ? ownPosition : parentTransform.TransformPoint(ownPosition); }
			set { ownPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform is null ? ownRotation : parentTransform.rotation * ownRotation; }
			set { ownRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale
		{
			get { return parentTransform is null ? ownScale : Vector3.Scale(parentTransform.lossyScale, ownScale); }
		}

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				if (!(parentTransform is null)) parentTransform.children.Remove(this);
				parentTransform = value;
				if (!(value is null)) value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
				Vector3 above = value is null ? Vector3.one : value.lossyScale;
				ownScale = new Vector3(worldScale.x / above.x, worldScale.y / above.y, worldScale.z / above.z);
				owner.Refresh();
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>The direct child of that name, active or not.</summary>
		public Transform Find(string name)
		{
			// Only a direct child whose name matches exactly is found; Unity's Transform.Find also
			// accepts a slash-separated path and walks down through grandchildren.
			foreach (Transform child in children)
				if (child.name == name) return child;
			return null;
		}

		public Transform FindChild(string name) { return Find(name); }

		/// <summary>
		/// World points are built from lossyScale, rotation and position taken separately, which
		/// matches Unity's matrix only while no rotated parent has a non-uniform scale.
		/// </summary>
		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			Vector3 scale = lossyScale;
			return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
		}

		/// <summary>Moves along the transform's own axes unless Space.World is given.</summary>
		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			if (relativeTo == Space.Self) ownRotation = ownRotation * Quaternion.Euler(eulers);
			else rotation = Quaternion.Euler(eulers) * rotation;
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction != Vector3.zero) rotation = Quaternion.LookRotation(direction);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int readyFrame;
		internal float readyTime;
		internal bool atEndOfFrame, done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
