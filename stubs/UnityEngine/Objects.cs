// Stand-in for Unity's object model (not the real engine): Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform and RectTransform, with Unity's null rules for destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] string objectName;
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// This gives the short type name, as "Player (GameObject)", where Unity gives the full
		/// name, as "Player (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Engine.ScheduleDestroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.ScheduleDestroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// This marks the root of any object's hierarchy here, while Unity applies it only to
			// root objects and warns when given a child.
			if (go) go.transform.root.gameObject.keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, position, rotation); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelfField = true;
		[NonSerialized] internal bool keep;

		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			Engine.Register(this);
			foreach (Type t in components)
				if (t != typeof(RectTransform)) AddComponent(t);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			if (c is Transform t) { transform = t; components.Insert(0, t); }
			else components.Add(c);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy { get { return activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			activeSelfField = value;
			Engine.Refresh(this);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>()
		{
			return Engine.Subtree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) || type == typeof(Transform))
			{
				var rect = new RectTransform();
				rect.CopyFrom(transform);
				components.Remove(transform);
				Attach(rect);
				return rect;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.Refresh(this);
			return c;
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, true); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }

		/// <summary>An active object by name.</summary>
		public static GameObject Find(string name)
		{
			// Only an exact name matches here, while Unity also accepts a path such as
			// "Canvas/Panel" that walks down the hierarchy.
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null here, and an empty array in
			// FindGameObjectsWithTag, unlike Unity, which throws.
			return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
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
				if (gameObject != null) Engine.Refresh(gameObject);
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, live, started;

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
		public void CancelInvoke() { Engine.CancelInvokes(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			var m = Engine.FindMethod(GetType(), methodName, 0);
			if (m == null) { Engine.Error("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartRoutine(this, (IEnumerator)m.Invoke(this, null));
		}
		public void StopAllCoroutines() { Engine.StopRoutines(this); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal void CopyFrom(Transform other)
		{
			localPosition = other.localPosition; localRotation = other.localRotation; localScale = other.localScale;
			parentTransform = other.parentTransform;
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(other)] = this;
			children.AddRange(other.children);
			foreach (Transform c in children) c.parentTransform = this;
		}

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			// Only world position and rotation are kept, and localScale is left untouched; Unity
			// keeps world scale as well.
			if (worldPositionStays) { position = pos; rotation = rot; }
			Engine.Refresh(gameObject);
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }
		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 s = lossyScale;
			Vector3 p = Quaternion.Inverse(rotation) * (point - position);
			return new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
		}

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(dir, Vector3.up);
		}
		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	/// <summary>A UI transform; anchoredPosition is the local x and y.</summary>
	public class RectTransform : Transform
	{
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}
