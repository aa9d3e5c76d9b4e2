// Stand-in for the Unity player loop itself (no Unity counterpart by this name): the host's entry to
// build a scene, run frames and quit. It keeps every object in creation order, sends the lifecycle
// messages, runs coroutines, Invoke and deferred destroys, and makes network answers arrive on a
// frame boundary so that a run is repeatable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		private const double k_TimeEpsilon = 1e-5;

		private static readonly List<GameObject> s_Objects = new List<GameObject>();
		private static readonly List<Component> s_Components = new List<Component>();
		private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		private static readonly List<PendingCall> s_Invokes = new List<PendingCall>();
		private static readonly List<PendingCall> s_Timers = new List<PendingCall>();
		private static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
		private static readonly List<WWW> s_Downloads = new List<WWW>();
		private static bool s_Building;
		private static bool s_QuitRequested;

		private sealed class PendingCall
		{
			public MonoBehaviour Owner;
			public string Method;
			public Action Action;
			public double Due;
			public int Frame;
		}

		private sealed class PendingDestroy
		{
			public Object Target;
			public double Due;
		}

		/// <summary>How long Frame waits at most for the downloads started before it, in real seconds.</summary>
		public static float NetworkTimeout = 10f;

		/// <summary>
		/// Forgets everything, as a new process would: the scene (old objects now compare equal to
		/// null), assets, time, input, GUI events, PlayerPrefs (cache and Folder), Resources (registry
		/// and Folder), UIRoot.list, Localization, UICamera, ads, pending downloads, the quit flag, and
		/// the host's settings (Screen, Application, Debug.Output). Configure after it.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects)
				go.m_Destroyed = true;
			foreach (Component component in s_Components)
				component.m_Destroyed = true;
			s_Objects.Clear();
			s_Components.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Timers.Clear();
			s_Destroys.Clear();
			lock (s_Downloads)
				s_Downloads.Clear();
			s_Building = false;
			s_QuitRequested = false;
			s_PollingFrames = 0;
			NetworkTimeout = 10f;
			Time.ResetState();
			Screen.ResetState();
			Application.ResetState();
			Debug.ResetState();
			Input.ResetState();
			Event.ResetState();
			GUI.ResetState();
			PlayerPrefs.ResetState();
			Resources.ResetState();
			UIRoot.list.Clear();
			UICamera.ResetState();
			Localization.ResetState();
			UnityEngine.Advertisements.Advertisement.ResetState();
		}

		/// <summary>From now until EndScene no message is sent: the host creates objects, adds components and sets fields.</summary>
		public static void BeginScene()
		{
			s_Building = true;
		}

		/// <summary>Loads the built scene: Awake and OnEnable for every component on an active object, in creation order.</summary>
		public static void EndScene()
		{
			s_Building = false;
			foreach (Component component in s_Components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null)
					Refresh(behaviour);
			}
		}

		public static bool IsBuildingScene
		{
			get { return s_Building; }
		}

		/// <summary>A prefab or other asset: not in the scene, its components get no messages. Children made under it are assets too.</summary>
		public static GameObject CreateAsset(string name, Transform parent = null)
		{
			GameObject go = new GameObject(name);
			go.m_IsAsset = true;
			if (parent != null)
				go.transform.SetParent(parent, false);
			return go;
		}

		/// <summary>The root objects of the scene (active or not, assets left out), in creation order.</summary>
		public static IEnumerable<GameObject> SceneRoots
		{
			get
			{
				foreach (GameObject go in s_Objects.ToArray())
				{
					if (!go.m_Destroyed && !go.m_IsAsset && go.transform.parent == null)
						yield return go;
				}
			}
		}

		/// <summary>Finds a scene object by path: a root name, then child names ("UI Root/Camera/Panel").</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Split(new[] { '/' }, 2);
			foreach (GameObject root in SceneRoots)
			{
				if (root.name != parts[0])
					continue;
				if (parts.Length == 1)
					return root;
				Transform found = root.transform.Find(parts[1]);
				if (found != null)
					return found.gameObject;
			}
			return null;
		}

		public static bool IsQuitRequested
		{
			get { return s_QuitRequested; }
		}

		/// <summary>Asks the host loop to stop (Application.Quit does this); see IsQuitRequested.</summary>
		public static void Quit()
		{
			s_QuitRequested = true;
		}

		/// <summary>The end of the application: OnApplicationQuit to every script on an active object, then OnDisable as the scene goes.</summary>
		public static void ApplicationQuit()
		{
			Component[] all = s_Components.ToArray();
			foreach (Component component in all)
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null && behaviour.m_Awoken && !behaviour.m_Destroyed && behaviour.gameObject.IsLive)
					Messages.Send(behaviour, "OnApplicationQuit");
			}
			foreach (Component component in all)
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null && behaviour.m_Live)
				{
					behaviour.m_Live = false;
					Messages.Send(behaviour, "OnDisable");
				}
			}
		}

		/// <summary>
		/// One frame of deltaSeconds: downloads started earlier are completed, time and input advance,
		/// then Start/Update, coroutines, Invoke, LateUpdate, OnGUI and the destroys that are due.
		/// </summary>
		public static void Frame(float deltaSeconds)
		{
			if (s_Building)
				EndScene();
			CompleteDownloads();
			Time.Advance(deltaSeconds);
			Input.BeginFrame();

			foreach (MonoBehaviour behaviour in LiveBehaviours())
			{
				if (behaviour.m_Live && !behaviour.m_Started)
				{
					behaviour.m_Started = true;
					Messages.Send(behaviour, "Start");
				}
			}
			SendToStarted("Update");
			bool resumedFromNull = RunCoroutines();
			RunInvokes();
			RunTimers();
			SendToStarted("LateUpdate");
			Event.BeginGUI();
			SendToStarted("OnGUI");
			Event.EndGUI();
			RunDestroys();

			// Lets worker threads that a coroutine polls each frame get on in real time, the longer the
			// more frames in a row it polls.
			s_PollingFrames = resumedFromNull ? s_PollingFrames + 1 : 0;
			if (resumedFromNull)
				Thread.Sleep(Math.Min(1 << Math.Min(s_PollingFrames - 1, 5), 20));
		}

		private static int s_PollingFrames;

		/// <summary>Did a coroutine wait a frame with `yield return null` in the last frame (the game polls something)?</summary>
		public static bool IsPolling
		{
			get { return s_PollingFrames > 0; }
		}

		private static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> result = new List<MonoBehaviour>();
			foreach (Component component in s_Components)
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null && behaviour.m_Live)
					result.Add(behaviour);
			}
			return result;
		}

		private static void SendToStarted(string message)
		{
			foreach (MonoBehaviour behaviour in LiveBehaviours())
			{
				if (behaviour.m_Live && behaviour.m_Started && !behaviour.m_Destroyed)
					Messages.Send(behaviour, message);
			}
		}

		internal static void Register(GameObject go)
		{
			s_Objects.Add(go);
		}

		internal static void Register(Component component)
		{
			s_Components.Add(component);
		}

		/// <summary>Live components of type T in creation order (active scene objects).</summary>
		internal static List<T> FindLive<T>() where T : Component
		{
			List<T> result = new List<T>();
			foreach (Component component in s_Components)
			{
				T typed = component as T;
				if (typed != null && !typed.m_Destroyed && typed.gameObject.IsLive)
					result.Add(typed);
			}
			return result;
		}

		/// <summary>Brings a script's state in line with its object: first Awake, then OnEnable or OnDisable.</summary>
		internal static void Refresh(MonoBehaviour behaviour)
		{
			if (behaviour.m_Destroyed)
				return;
			GameObject go = behaviour.gameObject;
			bool active = go.IsLive;
			if (!active && !s_Building)
				StopCoroutines(behaviour);
			if (active && !behaviour.m_Awoken)
			{
				behaviour.m_Awoken = true;
				Messages.Send(behaviour, "Awake");
				active = go.IsLive && !behaviour.m_Destroyed;
			}
			bool live = active && behaviour.m_Enabled;
			if (live && !behaviour.m_Live)
			{
				behaviour.m_Live = true;
				Messages.Send(behaviour, "OnEnable");
			}
			else if (!live && behaviour.m_Live)
			{
				behaviour.m_Live = false;
				Messages.Send(behaviour, "OnDisable");
			}
		}

		internal static void RefreshHierarchy(GameObject go)
		{
			foreach (Component component in go.m_Components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null)
					Refresh(behaviour);
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				RefreshHierarchy(child.gameObject);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
				return null;
			if (!owner.gameObject.IsLive && !s_Building)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(owner, routine);
			s_Coroutines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine coroutine in s_Coroutines)
			{
				if (coroutine.m_Owner == owner && coroutine.m_Routine == routine)
					coroutine.m_Done = true;
			}
		}

		private static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine coroutine in s_Coroutines)
			{
				if (coroutine.m_Owner == (object)owner)
					coroutine.m_Done = true;
			}
		}

		/// <summary>Runs the routine to its next yield and notes what it waits for.</summary>
		private static void Step(Coroutine coroutine)
		{
			bool more;
			try
			{
				more = coroutine.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				coroutine.m_Done = true;
				return;
			}
			object yielded = coroutine.m_Routine.Current;
			coroutine.m_WaitFrame = Time.frameCount + 1;
			coroutine.m_WaitTime = 0;
			coroutine.m_WaitsNull = false;
			coroutine.m_WaitRoutine = null;
			coroutine.m_WaitDownload = null;
			if (yielded is WaitForSeconds)
				coroutine.m_WaitTime = Time.s_Time + ((WaitForSeconds)yielded).m_Seconds;
			else if (yielded is Coroutine)
				coroutine.m_WaitRoutine = (Coroutine)yielded;
			else if (yielded is IEnumerator)
				coroutine.m_WaitRoutine = StartCoroutine(coroutine.m_Owner, (IEnumerator)yielded);
			else if (yielded is WWW)
				coroutine.m_WaitDownload = (WWW)yielded;
			else
				coroutine.m_WaitsNull = true;
		}

		private static bool IsDue(Coroutine coroutine)
		{
			return Time.frameCount >= coroutine.m_WaitFrame
				&& Time.s_Time >= coroutine.m_WaitTime - k_TimeEpsilon
				&& (coroutine.m_WaitRoutine == null || coroutine.m_WaitRoutine.m_Done)
				&& (coroutine.m_WaitDownload == null || coroutine.m_WaitDownload.isDone);
		}

		/// <summary>Resumes the routines that are due; tells whether one of them had yielded null.</summary>
		private static bool RunCoroutines()
		{
			bool resumedFromNull = false;
			foreach (Coroutine coroutine in s_Coroutines.ToArray())
			{
				if (coroutine.m_Done || !IsDue(coroutine))
					continue;
				if (coroutine.m_WaitsNull)
					resumedFromNull = true;
				Step(coroutine);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
			return resumedFromNull;
		}

		// ---- Invoke and timers ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			s_Invokes.Add(new PendingCall { Owner = owner, Method = method, Due = Time.s_Time + delay, Frame = Time.frameCount });
		}

		/// <summary>Runs action once seconds of real (unscaled) time have passed, on a frame.</summary>
		internal static void After(float seconds, Action action)
		{
			s_Timers.Add(new PendingCall { Action = action, Due = Time.s_RealTime + seconds, Frame = Time.frameCount });
		}

		private static void RunInvokes()
		{
			foreach (PendingCall call in s_Invokes.ToArray())
			{
				if (call.Frame >= Time.frameCount || Time.s_Time < call.Due - k_TimeEpsilon)
					continue;
				s_Invokes.Remove(call);
				if (call.Owner.m_Destroyed)
					continue;
				if (!Messages.Send(call.Owner, call.Method))
					Debug.LogError("Trying to Invoke method: " + call.Owner.GetType().Name + "." + call.Method + " couldn't be called.");
			}
		}

		private static void RunTimers()
		{
			foreach (PendingCall call in s_Timers.ToArray())
			{
				if (call.Frame >= Time.frameCount || Time.s_RealTime < call.Due - k_TimeEpsilon)
					continue;
				s_Timers.Remove(call);
				try
				{
					call.Action();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object target, float delay)
		{
			if (Object.IsNull(target))
				return;
			if (target is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed: destroy its GameObject.");
				return;
			}
			s_Destroys.Add(new PendingDestroy { Target = target, Due = Time.s_Time + delay });
		}

		private static void RunDestroys()
		{
			bool any = false;
			foreach (PendingDestroy pending in s_Destroys.ToArray())
			{
				if (Time.s_Time < pending.Due - k_TimeEpsilon)
					continue;
				s_Destroys.Remove(pending);
				if (pending.Target is GameObject)
					DestroyGameObject((GameObject)pending.Target);
				else if (pending.Target is Component)
					DestroyComponent((Component)pending.Target);
				else
					pending.Target.m_Destroyed = true;
				any = true;
			}
			if (any)
			{
				s_Objects.RemoveAll(go => go.m_Destroyed);
				s_Components.RemoveAll(c => c.m_Destroyed);
				s_Invokes.RemoveAll(call => call.Owner.m_Destroyed);
			}
		}

		private static void DestroyGameObject(GameObject go)
		{
			if (go.m_Destroyed)
				return;
			Transform parent = go.transform.parent;
			if (parent != null)
				parent.m_Children.Remove(go.transform);
			DestroyTree(go);
		}

		private static void DestroyTree(GameObject go)
		{
			foreach (Component component in go.m_Components.ToArray())
				DestroyComponent(component);
			go.m_Destroyed = true;
			foreach (Transform child in go.transform.m_Children.ToArray())
				DestroyTree(child.gameObject);
		}

		private static void DestroyComponent(Component component)
		{
			if (component.m_Destroyed)
				return;
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				StopCoroutines(behaviour);
				if (behaviour.m_Live)
				{
					behaviour.m_Live = false;
					Messages.Send(behaviour, "OnDisable");
				}
				if (behaviour.m_Awoken)
					Messages.Send(behaviour, "OnDestroy");
			}
			component.m_Destroyed = true;
			if (!(component is Transform))
				component.gameObject.m_Components.Remove(component);
		}

		// ---- network ----

		internal static void AddDownload(WWW download)
		{
			lock (s_Downloads)
				s_Downloads.Add(download);
		}

		/// <summary>Waits (real time, bounded) for every download started before this frame and publishes its answer.</summary>
		private static void CompleteDownloads()
		{
			WWW[] pending;
			lock (s_Downloads)
			{
				pending = s_Downloads.ToArray();
				s_Downloads.Clear();
			}
			DateTime deadline = DateTime.UtcNow.AddSeconds(NetworkTimeout);
			foreach (WWW download in pending)
			{
				TimeSpan left = deadline - DateTime.UtcNow;
				download.Complete(left > TimeSpan.Zero ? left : TimeSpan.Zero);
			}
		}
	}
}
