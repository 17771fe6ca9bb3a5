// Stand-in for the Unity engine's GameObject: a named node with components and an active flag.
// A new GameObject is a root of the running scene; EngineHost.Prefab makes one that is an asset.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mIsAsset;
		internal bool mKeep;
		Transform mTransform;

		public GameObject(string name)
		{
			this.name = name;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			Scene.mRoots.Add(this);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!mActiveSelf || mDestroyed) return false;
				Transform parent = mTransform.parent;
				return parent == null ? !mIsAsset : parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			mActiveSelf = value;
			Scene.Sync(this);
		}

		public T AddComponent<T>() where T : Component
		{
			T component = (T)Scene.Create(typeof(T));
			component.mGameObject = this;
			mComponents.Add(component);
			Scene.Sync(this);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in mComponents)
			{
				if (c is T && !c.mDestroyed) return (T)c;
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found) where T : Component
		{
			if (!go.mActiveSelf) return;
			foreach (Component c in go.mComponents)
			{
				if (c is T && !c.mDestroyed) found.Add((T)c);
			}
			foreach (Transform child in go.mTransform.mChildren)
			{
				Collect(child.gameObject, found);
			}
		}

		public void SendMessage(string methodName)
		{
			Scene.SendMessage(this, methodName, null, false);
		}

		public void SendMessage(string methodName, object value)
		{
			Scene.SendMessage(this, methodName, value, true);
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		/// <summary>
		/// A name containing slashes is compared here as one whole name, while Unity reads it as a
		/// path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject root in Scene.mRoots.ToArray())
			{
				GameObject found = Scene.FindActive(root, name);
				if (found != null) return found;
			}
			return null;
		}
	}
}
