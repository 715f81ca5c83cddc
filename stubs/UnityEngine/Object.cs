// Stand-in for the Unity engine: objects, components and the scene's hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>An object is false when null.</summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
		/// <summary>
		/// Compares references only, so in this stub an object equals null only as a null
		/// reference, unlike Unity, where a destroyed object also equals null and converts to
		/// false.
		/// </summary>
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !ReferenceEquals(a, b); }

		/// <summary>Clones the whole hierarchy of original with its components into the scene.</summary>
		public static Object Instantiate(Object original)
		{
			Component component = original as Component;
			if (component == null)
			{
				return Clone((GameObject)original);
			}
			GameObject copy = Clone(component.gameObject);
			return copy.components[component.gameObject.components.IndexOf(component)];
		}

		static GameObject Clone(GameObject original)
		{
			// The clone keeps the original's name, unlike Unity, which appends "(Clone)" to the
			// copy's name.
			GameObject copy = new GameObject(original.name) { tag = original.tag };
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			foreach (Component component in original.components.Skip(1))
			{
				// MemberwiseClone is shallow, so a copied component's fields still point at the
				// original's objects, unlike Unity, which redirects references within the cloned
				// hierarchy to the clones.
				copy.Add(component.Copy());
			}
			foreach (Transform child in original.transform.children)
			{
				Clone(child.gameObject).transform.parent = copy.transform;
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Add(new T());
		}

		internal Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				behaviour.awoken = behaviour.started = false;
				PlayerLoop.behaviours.Add(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return PlayerLoop.objects.Find(o => o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return PlayerLoop.objects.FindAll(o => o.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>The components of type T on this object and all below it, depth first.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			transform.Collect(found);
			return found.ToArray();
		}

		public bool CompareTag(string tag)
		{
			return gameObject.tag == tag;
		}

		internal Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform m_parent;

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (m_parent) m_parent.children.Remove(this);
				m_parent = value;
				if (value) value.children.Add(this);
			}
		}

		internal void Collect<T>(List<T> found) where T : Component
		{
			found.AddRange(gameObject.components.OfType<T>());
			foreach (Transform child in children)
			{
				child.Collect(found);
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine)
		{
			PlayerLoop.StartCoroutine(routine);
		}
	}

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
	}

	public class Terrain : Behaviour
	{
		public float treeDistance = 5000;
		public TerrainData terrainData;

		public static Terrain activeTerrain
		{
			get { return PlayerLoop.objects.Select(o => o.GetComponent<Terrain>()).FirstOrDefault(t => t != null); }
		}
	}

	public class TerrainData : Object
	{
		public int baseMapResolution = 1024;
	}

	public class Projector : Behaviour { }

	public class Texture : Object { }

	public class Font : Object { }

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		public string text;
		public Color color = new Color(1, 1, 1, 1);
		public int fontSize;
		public Vector2 pixelOffset;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Font font;
		public FontStyle fontStyle;
		public bool richText;
	}

	public class GUITexture : GUIElement
	{
		public Color color;
		public Rect pixelInset;

		/// <summary>Whether the screen position, in pixels, is on the texture's pixel rectangle.</summary>
		public bool HitTest(Vector2 position) { return pixelInset.Contains(position); }
	}

	public enum TextAnchor { UpperLeft }

	public enum TextAlignment { Left }

	public enum FontStyle { Normal }
}
