// Stand-in for Unity's objects, components and scene (Unity cannot run here): the members called, no more.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		
		public static Object Instantiate (Object original)
		{
			return original.Copy ();
		}
		
		protected virtual Object Copy ()
		{
			return (Object)MemberwiseClone ();
		}
		
		/// <summary>
		/// The components of type T on the scene's objects, in the order they were made.
		/// </summary>
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return GameObject.scene.SelectMany (go => go.components).OfType<T> ().ToArray ();
		}
	}
	
	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D> (); } }
		
		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}
	
	public class MonoBehaviour : Component {
	}
	
	public class Transform : Component {
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 position;
	}
	
	public class GameObject : Object {
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;
		
		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}
		
		public static GameObject Find (string name)
		{
			return scene.FirstOrDefault (go => go.name == name);
		}
		
		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this, name = name };
			components.Add (component);
			return component;
		}
		
		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}
		
		/// <summary>
		/// Calls the method of that name, private ones too, on each script of this object. As in
		/// Unity, an exception that a script throws is printed and the game goes on.
		/// </summary>
		public void SendMessage (string methodName)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToArray ())
			{
				for (Type type = script.GetType (); type != typeof (MonoBehaviour); type = type.BaseType)
				{
					MethodInfo method = type.GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
					if (method == null)
						continue;
					try
					{
						method.Invoke (script, null);
					}
					catch (TargetInvocationException e)
					{
						Console.WriteLine ("Exception in " + type.Name + "." + methodName + ": " + e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
					}
					break;
				}
			}
		}
	}
}
