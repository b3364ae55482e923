// Stand-in for the Unity engine's animation (Animator, legacy Animation) and NavMeshAgent: not the real engine.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps its parameters and current state; no controller runs, so the host plays a state by name.
	/// </summary>
	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state = "";
		internal float lookAtWeight;
		internal Vector3 lookAtPosition;

		public int layerCount { get; set; } = 1;

		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
		public void SetTrigger(string name) => parameters[name] = true;
		public void SetInteger(string name, int value) => parameters[name] = value;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public void Play(string stateName) => state = stateName;
		/// <summary>
		/// layerIndex is ignored here: every layer reports the one state last played, where Unity
		/// keeps a state per layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
		/// <summary>
		/// Keeps only weight; bodyWeight and headWeight are dropped here, though Unity applies
		/// them.
		/// </summary>
		public void SetLookAtWeight(float weight, float bodyWeight, float headWeight) => lookAtWeight = weight;
		public void SetLookAtPosition(Vector3 lookAt) => lookAtPosition = lookAt;

		internal override Component Clone()
		{
			var a = (Animator)base.Clone();
			a.parameters = new Dictionary<string, object>(parameters);
			return a;
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string state;

		internal AnimatorStateInfo(string state)
		{
			this.state = state;
		}

		/// <summary>
		/// Only an exact match with the played name counts here; Unity's IsName also accepts the
		/// layer-qualified full path.
		/// </summary>
		public bool IsName(string name) => name == state;
	}

	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1;
		public float weight;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s))
				{
					states[name] = s = new AnimationState { name = name };
				}
				return s;
			}
		}

		public bool IsPlaying(string name) => playing == name;

		public void Play(string animation)
		{
			playing = this[animation].name;
		}

		public void Blend(string animation, float targetWeight)
		{
			this[animation].weight = targetWeight;
		}
	}

	/// <summary>
	/// Moves straight toward its destination at speed, facing where it goes, and stops within stoppingDistance.
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		Vector3 target;
		bool hasPath;

		public float speed = 3.5f;
		public float angularSpeed = 120;
		public float stoppingDistance;
		public Vector3 velocity { get; private set; }

		public Vector3 destination
		{
			get { return hasPath ? target : transform.position; }
			set
			{
				target = value;
				hasPath = true;
			}
		}

		internal void Move(float dt)
		{
			Vector3 way = destination - transform.position;
			Vector3 move = way.normalized * System.Math.Clamp(way.magnitude - stoppingDistance, 0, speed * dt);
			transform.position += move;
			if (new Vector3(move.x, 0, move.z) != Vector3.zero)
			{
				transform.rotation = Quaternion.LookRotation(new Vector3(move.x, 0, move.z));
			}
			velocity = dt > 0 ? move / dt : Vector3.zero;
		}
	}
}
