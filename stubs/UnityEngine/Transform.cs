// Stand-in for the Unity engine's Transform: position, scale, rotation and the parent/child tree.
// World position is the parent's position plus the local position scaled by the parent's scale
// (rotation is kept per object and only used for forward).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal List<Transform> mChildren = new List<Transform>();
		Transform mParent;
		Vector3 mLocalPosition;
		Vector3 mLocalScale = Vector3.one;
		Quaternion mRotation = Quaternion.identity;

		public Vector3 localPosition
		{
			get { return mLocalPosition; }
			set { mLocalPosition = value; }
		}

		public Vector3 localScale
		{
			get { return mLocalScale; }
			set { mLocalScale = value; }
		}

		/// <summary>
		/// Private here, while Unity's Transform exposes lossyScale as a public read-only property.
		/// </summary>
		Vector3 lossyScale
		{
			get { return mParent == null ? mLocalScale : Vector3.Mul(mParent.lossyScale, mLocalScale); }
		}

		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.position + Vector3.Mul(mParent.lossyScale, mLocalPosition); }
			set { mLocalPosition = mParent == null ? value : Vector3.Div(value - mParent.position, mParent.lossyScale); }
		}

		/// <summary>
		/// Unity's rotation is the world rotation that combines the parents' rotations; this one
		/// ignores parents.
		/// </summary>
		public Quaternion rotation
		{
			get { return mRotation; }
			set { mRotation = value; }
		}

		public Vector3 forward { get { return mRotation * new Vector3(0, 0, 1); } }

		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 world = position;
				Vector3 scale = lossyScale;
				if (mParent != null) mParent.mChildren.Remove(this);
				else Scene.mRoots.Remove(gameObject);
				mParent = value;
				if (mParent != null) mParent.mChildren.Add(this);
				else Scene.mRoots.Add(gameObject);
				position = world;
				mLocalScale = mParent == null ? scale : Vector3.Div(scale, mParent.lossyScale);
				Scene.Sync(gameObject);
			}
		}

		internal Transform root { get { return mParent == null ? this : mParent.root; } }

		public int childCount { get { return mChildren.Count; } }

		public Transform GetChild(int index)
		{
			return mChildren[index];
		}

		public Transform FindChild(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.mChildren)
				{
					if (child.name == part && !child.mDestroyed)
					{
						next = child;
						break;
					}
				}
				if (next == null) return null;
				current = next;
			}
			return current;
		}
	}
}
