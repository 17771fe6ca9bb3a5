// Part of the engine stand-in: the running scene and its frame loop, as Unity 4 runs it.
// Awake/OnEnable when an object becomes active, Start before the first Update, OnDisable on
// deactivation, coroutines, messages by name, Instantiate with its field remapping, Destroy at the
// end of the frame and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Scene
	{
		internal static List<GameObject> mRoots = new List<GameObject>();
		internal static int mFrame;
		static List<Coroutine> mCoroutines = new List<Coroutine>();
		static List<Object> mToDestroy = new List<Object>();
		static List<AsyncOperation> mLevelLoads = new List<AsyncOperation>();
		static List<string[]> mJavaMessages = new List<string[]>();
		static Dictionary<string, MethodInfo> mMethods = new Dictionary<string, MethodInfo>();

		internal static void Clear()
		{
			foreach (GameObject root in mRoots.ToArray()) DestroyNow(root);
			mRoots.Clear();
			mCoroutines.Clear();
			mToDestroy.Clear();
			mLevelLoads.Clear();
			mJavaMessages.Clear();
			mFrame = 0;
		}

		// A script without a parameterless constructor is made without one, but enabled as any component.
		internal static Component Create(Type type)
		{
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return (Component)Activator.CreateInstance(type, true);
			Component made = (Component)RuntimeHelpers.GetUninitializedObject(type);
			if (made is Behaviour) ((Behaviour)made).mEnabled = true;
			return made;
		}

		// Runs Awake, OnEnable and OnDisable for every behaviour under go whose state changed.
		internal static void Sync(GameObject go)
		{
			foreach (Component c in go.mComponents.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.mDestroyed) continue;
				if (go.activeInHierarchy && !b.mAwoken)
				{
					b.mAwoken = true;
					Call(b, "Awake", null, false);
				}
				bool on = go.activeInHierarchy && b.mEnabled && !b.mDestroyed;
				if (on && !b.mOn)
				{
					b.mOn = true;
					Call(b, "OnEnable", null, false);
				}
				else if (!on && b.mOn)
				{
					b.mOn = false;
					Call(b, "OnDisable", null, false);
				}
				if (!go.activeInHierarchy)
				{
					foreach (Coroutine co in mCoroutines)
					{
						if (co.mOwner == b) co.mDone = true;
					}
				}
			}
			foreach (Transform child in go.transform.mChildren.ToArray()) Sync(child.gameObject);
		}

		internal static GameObject FindActive(GameObject go, string name)
		{
			if (!go.activeInHierarchy) return null;
			if (go.name == name) return go;
			foreach (Transform child in go.transform.mChildren)
			{
				GameObject found = FindActive(child.gameObject, name);
				if (found != null) return found;
			}
			return null;
		}

		static MethodInfo Find(Type type, string name, bool hasArg)
		{
			string key = type.FullName + "." + name + hasArg;
			if (mMethods.ContainsKey(key)) return mMethods[key];
			MethodInfo best = null;
			for (Type t = type; t != null && best == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.GetParameters().Length > 1) continue;
					if (best == null || m.GetParameters().Length == (hasArg ? 1 : 0)) best = m;
				}
			}
			mMethods[key] = best;
			return best;
		}

		// Calls a method by name, as the engine calls its messages; an IEnumerator result runs as a
		// coroutine. An exception is logged and the frame goes on, as in the engine.
		internal static bool Call(MonoBehaviour b, string name, object arg, bool hasArg)
		{
			MethodInfo m = Find(b.GetType(), name, hasArg);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
				if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError("Exception: " + e.InnerException);
			}
			return true;
		}

		internal static void SendMessage(GameObject go, string name, object arg, bool hasArg)
		{
			bool received = false;
			// Components of an inactive object receive the message here too, while Unity's
			// documentation says messages are not sent to inactive objects.
			foreach (Component c in go.mComponents.ToArray())
			{
				if (c is MonoBehaviour && !c.mDestroyed) received |= Call((MonoBehaviour)c, name, arg, hasArg);
			}
			if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void UnitySendMessage(string objectName, string method, string text)
		{
			mJavaMessages.Add(new string[] { objectName, method, text });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.mOwner = owner;
			co.mStack.Push(routine);
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.mDone = true;
				return co;
			}
			mCoroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			co.mLastFrame = mFrame;
			while (true)
			{
				IEnumerator top = co.mStack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError("Exception: " + e);
					more = false;
					co.mStack.Clear();
					co.mStack.Push(top);
				}
				if (!more)
				{
					co.mStack.Pop();
					if (co.mStack.Count > 0) continue;
					co.mDone = true;
					return;
				}
				co.mWait = top.Current;
				if (co.mWait is IEnumerator)
				{
					co.mStack.Push((IEnumerator)co.mWait);
					continue;
				}
				if (co.mWait is WaitForSeconds) co.mWaitUntil = Time.mTime + ((WaitForSeconds)co.mWait).mSeconds;
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			object wait = co.mWait;
			if (wait is WaitForSeconds) return Time.mTime >= co.mWaitUntil;
			if (wait is WWW) return ((WWW)wait).isDone;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			if (wait is Coroutine) return ((Coroutine)wait).mDone;
			return co.mLastFrame < mFrame;
		}

		internal static void Invoke(MonoBehaviour b, string name, float time, float repeatRate)
		{
			StartCoroutine(b, InvokeRoutine(b, name, time, repeatRate));
		}

		static IEnumerator InvokeRoutine(MonoBehaviour b, string name, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Call(b, name, null, false);
				if (repeatRate < 0) yield break;
				yield return new WaitForSeconds(repeatRate);
			}
		}

		internal static AsyncOperation LoadLevel(string name, bool additive)
		{
			EngineHost.LastLevel = name;
			AsyncOperation op = new AsyncOperation();
			op.mLevel = name;
			op.mAdditive = additive;
			op.mDoneFrame = mFrame + 1;
			mLevelLoads.Add(op);
			return op;
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source == null) return (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			}
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			Sync(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.mActiveSelf = source.mActiveSelf;
			if (parent != null) copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.mComponents)
			{
				if (c is Transform) continue;
				Component made = Create(c.GetType());
				made.mGameObject = copy;
				copy.mComponents.Add(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.mChildren) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// Copies every field a script or widget declares but its delegates (the engine saves none), pointing references into the original
		// hierarchy at their copies; arrays, lists and dictionaries are copied, not shared.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).mEnabled = ((Behaviour)from).mEnabled;
			// Every instance field is copied here, private ones included, while Unity copies only
			// serialized fields, so in the engine a private field without SerializeField, or a
			// dictionary, is not carried over from the original.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object) return map.ContainsKey((Object)value) ? map[(Object)value] : value;
			if (value is Array)
			{
				Array array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length && array.Rank == 1; i++) array.SetValue(Remap(array.GetValue(i), map), i);
				return array;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) list.Add(Remap(item, map));
				return list;
			}
			if (value is IDictionary && value.GetType().IsGenericType)
			{
				IDictionary dictionary = (IDictionary)Activator.CreateInstance(value.GetType());
				foreach (DictionaryEntry entry in (IDictionary)value) dictionary[entry.Key] = Remap(entry.Value, map);
				return dictionary;
			}
			return value;
		}

		internal static void DestroyLater(Object obj)
		{
			if (!ReferenceEquals(obj, null)) mToDestroy.Add(obj);
		}

		/// <summary>
		/// No OnDestroy is ever sent here, unlike Unity, which calls OnDestroy on each script as it
		/// is destroyed.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.mDestroyed) return;
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				go.mDestroyed = true;
				Sync(go);
				MarkDestroyed(go);
				Transform parent = go.transform.parent;
				if (parent != null) parent.mChildren.Remove(go.transform);
				else mRoots.Remove(go);
			}
			else if (component != null)
			{
				component.mDestroyed = true;
				MonoBehaviour b = component as MonoBehaviour;
				if (b != null && b.mOn)
				{
					b.mOn = false;
					Call(b, "OnDisable", null, false);
				}
				component.gameObject.mComponents.Remove(component);
			}
			else obj.mDestroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			go.mDestroyed = true;
			foreach (Component c in go.mComponents) c.mDestroyed = true;
			foreach (Transform child in go.transform.mChildren) MarkDestroyed(child.gameObject);
		}

		static void Collect(GameObject go, List<Component> live)
		{
			if (!go.activeInHierarchy) return;
			live.AddRange(go.mComponents);
			foreach (Transform child in go.transform.mChildren) Collect(child.gameObject, live);
		}

		/// <summary>
		/// The loop calls only Start and Update on scripts, while Unity also calls FixedUpdate and
		/// LateUpdate each frame; neither runs here unless sent by name.
		/// </summary>
		internal static void Frame()
		{
			mFrame++;
			Time.mTime += Time.deltaTime;
			Time.mRealtime += Time.mFrameStep;
			List<string[]> messages = new List<string[]>(mJavaMessages);
			mJavaMessages.Clear();
			foreach (string[] message in messages)
			{
				GameObject target = GameObject.Find(message[0]);
				if (target != null) SendMessage(target, message[1], message[2], true);
				else Debug.LogError("UnitySendMessage: object " + message[0] + " not found");
			}
			List<Component> live = new List<Component>();
			foreach (GameObject root in mRoots.ToArray()) Collect(root, live);
			foreach (Component c in live)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.mOn && !b.mStarted && !b.mDestroyed)
				{
					b.mStarted = true;
					Call(b, "Start", null, false);
				}
			}
			foreach (Component c in live)
			{
				if (c is Rigidbody && !c.mDestroyed) c.transform.position += ((Rigidbody)c).velocity * Time.deltaTime;
			}
			foreach (Component c in live)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.mOn && b.mStarted && !b.mDestroyed) Call(b, "Update", null, false);
			}
			foreach (Coroutine co in mCoroutines.ToArray())
			{
				if (co.mDone) continue;
				if (co.mOwner.mDestroyed || !co.mOwner.gameObject.activeInHierarchy) co.mDone = true;
				else if (Ready(co)) Advance(co);
			}
			mCoroutines.RemoveAll(co => co.mDone);
			List<Object> destroy = new List<Object>(mToDestroy);
			mToDestroy.Clear();
			foreach (Object obj in destroy) DestroyNow(obj);
			List<AsyncOperation> loads = new List<AsyncOperation>(mLevelLoads);
			mLevelLoads.Clear();
			foreach (AsyncOperation op in loads)
			{
				if (!op.mAdditive)
				{
					foreach (GameObject root in mRoots.ToArray())
					{
						if (!root.mKeep) DestroyNow(root);
					}
				}
				// Unity 4 then calls OnLevelWasLoaded on the scene's scripts, but that message is
				// never sent here.
				if (EngineHost.Scenes.ContainsKey(op.mLevel)) EngineHost.Scenes[op.mLevel]();
			}
		}
	}
}
