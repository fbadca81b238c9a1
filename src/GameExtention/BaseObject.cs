/*
 * Base for behaviours that use their GameObject and Transform often: each is fetched on first use
 * and kept in a field, and IsActive, Position and LocalRotation all read through those cached
 * references.
 */
using UnityEngine;

namespace GameExtention
{
	/// <summary>
	/// GameObjectとTransformをキャッシュする基底クラス
	/// </summary>
	public class BaseObject : MonoBehaviour
	{
		private GameObject cachegameobject;

		private Transform cachetransform;

		public GameObject CacheGameObject
		{
			get
			{
				if (cachegameobject == null)
				{
					cachegameobject = gameObject;
				}
				return cachegameobject;
			}
		}

		public Transform CacheTransform
		{
			get
			{
				if (cachetransform == null)
				{
					cachetransform = transform;
				}
				return cachetransform;
			}
		}

		public bool IsActive
		{
			// Reads the object's own flag, so it can be true while a parent is inactive.
			get { return CacheGameObject.activeSelf; }
			set { CacheGameObject.SetActive(value); }
		}

		public Vector3 Position { get { return CacheTransform.position; } }

		public Quaternion LocalRotation { get { return CacheTransform.localRotation; } }
	}
}
