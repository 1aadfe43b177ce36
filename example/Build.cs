// The host's part: helpers that the scenes and the placeholder assets are built with.
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Every helper builds its object through Obj, so each one gets its name, optional parent and
	/// local position the same way before any components are added.
	/// </summary>
	static class Build
	{
		/// <summary>
		/// The four lane centres are 2.5 apart and symmetric about x = 0: lane index i from 0 to 3
		/// sits at (i - 1.5) * 2.5, so index 1 gives -1.25, the Lane2 value, the same spacing
		/// Player_Controller steers to with its LaneWidth of 2.5.
		/// </summary>
		public const float Lane1 = -3.75f, Lane2 = -1.25f, Lane3 = 1.25f, Lane4 = 3.75f;

		public static GameObject Obj(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f)
		{
			GameObject g = new GameObject(name);
			// The parent is set before the position, so the coordinates given are relative to the
			// parent; with a null parent the object stays at the scene root and they are world
			// coordinates.
			if (parent != null) g.transform.parent = parent;
			g.transform.localPosition = new Vector3(x, y, z);
			return g;
		}

		public static GameObject Tagged(string name, string tag, Transform parent)
		{
			GameObject g = Obj(name, parent);
			g.tag = tag;
			return g;
		}

		/// <summary>An object with a box collider, its box size w x h x d standing on its position.</summary>
		public static GameObject Box(string name, Transform parent, float x, float y, float z, float w, float h, float d)
		{
			GameObject g = Obj(name, parent, x, y, z);
			BoxCollider box = g.AddComponent<BoxCollider>();
			// The centre is raised by half the height so the box's bottom face lies at the
			// object's position: a barrier of height 1 at y 0 spans y 0 to 1, and a detector of
			// height 1.6 at y 2.2 spans 2.2 to 3.8.
			box.center = new Vector3(0f, h / 2f, 0f);
			box.size = new Vector3(w, h, d);
			g.AddComponent<MeshRenderer>();
			return g;
		}

		/// <summary>A blank model: a renderer and nothing to draw.</summary>
		public static GameObject Model(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f)
		{
			GameObject g = Obj(name, parent, x, y, z);
			g.AddComponent<MeshRenderer>();
			return g;
		}

		/// <summary>A blank cube mesh: 24 vertices with normals and uvs, 12 triangles.</summary>
		public static Mesh Cube()
		{
			Vector3[] axes = { Vector3.right, Vector3.up, Vector3.forward, Vector3.left, new Vector3(0, -1, 0), new Vector3(0, 0, -1) };
			Mesh mesh = new Mesh();
			mesh.vertices = new Vector3[24];
			mesh.normals = new Vector3[24];
			mesh.uv = new Vector2[24];
			mesh.triangles = new int[36];
			for (int f = 0; f < 6; f++)
			{
				// The face's two in-plane axes come from the first three axes only, so a face and
				// its opposite (f and f + 3) share the same u and v.
				Vector3 n = axes[f], u = axes[(f + 1) % 3], v = axes[(f + 2) % 3];
				for (int k = 0; k < 4; k++)
				{
					// For k = 0 to 3 the pair (a, b) runs (-0.5, -0.5), (0.5, -0.5), (0.5, 0.5),
					// (-0.5, 0.5), the face's corners in order around its edge.
					float a = k == 1 || k == 2 ? 0.5f : -0.5f, b = k >= 2 ? 0.5f : -0.5f;
					mesh.vertices[f * 4 + k] = n * 0.5f + u * a + v * b;
					mesh.normals[f * 4 + k] = n;
					mesh.uv[f * 4 + k] = new Vector2(a + 0.5f, b + 0.5f);
				}
				// The two triangles 0-1-2 and 0-2-3 split the face along its diagonal from corner
				// 0 to corner 2, and the f * 4 offset points them at this face's four vertices.
				int[] quad = { 0, 1, 2, 0, 2, 3 };
				for (int k = 0; k < 6; k++) mesh.triangles[f * 6 + k] = f * 4 + quad[k];
			}
			return mesh;
		}

		/// <summary>The pulsing quad of a pick-up: eight leaves and a static one.</summary>
		public static Transform LeafQuad(Transform parent)
		{
			GameObject quad = Obj("CombineFXQuad", parent, 0f, 1f, 0f);
			for (int i = 0; i < 8; i++) Model("Leaf_" + i, quad.transform);
			Model("Leaf_Static", quad.transform);
			return quad.transform;
		}

		public static T Control<T>(string name, Transform parent, bool visible = true) where T : dfControl
		{
			// The one flag drives both visibility and enabled state, so a control built hidden
			// also starts disabled.
			T control = Obj(name, parent).AddComponent<T>();
			control.IsVisible = visible;
			control.IsEnabled = visible;
			return control;
		}

		public static dfPanel Panel(string name, Transform parent, bool visible = true)
		{
			return Control<dfPanel>(name, parent, visible);
		}

		public static dfLabel Label(string name, Transform parent, string text, bool visible = true)
		{
			dfLabel label = Control<dfLabel>(name, parent, visible);
			label.Text = text;
			return label;
		}

		public static dfButton Button(string name, Transform parent, string text)
		{
			dfButton button = Control<dfButton>(name, parent);
			button.Text = text;
			return button;
		}

		public static dfSprite Sprite(string name, Transform parent, string sprite, bool visible = true)
		{
			dfSprite s = Control<dfSprite>(name, parent, visible);
			s.SpriteName = sprite;
			return s;
		}
	}
}
