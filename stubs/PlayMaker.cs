// Stand-in for the PlayMaker plug-in: the FSM graph is editor content and is not rebuilt. The
// variables are made on first use and keep their values; each event sent is kept, oldest first,
// and written out.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class FsmBool
	{
		public bool Value;
	}

	public class FsmFloat
	{
		public float Value;
	}

	public class FsmGameObject
	{
		public GameObject Value;
	}

	public class FsmVariables
	{
		readonly Dictionary<string, object> variables = new Dictionary<string, object>();

		public FsmBool GetFsmBool(string name)
		{
			return Get<FsmBool>(name);
		}

		public FsmFloat GetFsmFloat(string name)
		{
			return Get<FsmFloat>(name);
		}

		public FsmGameObject GetFsmGameObject(string name)
		{
			return Get<FsmGameObject>(name);
		}

		T Get<T>(string name) where T : new()
		{
			object variable;
			if(!variables.TryGetValue(typeof(T).Name + " " + name, out variable))
			{
				variable = new T();
				variables[typeof(T).Name + " " + name] = variable;
			}
			return (T)variable;
		}
	}
}

public class PlayMakerFSM : MonoBehaviour
{
	public HutongGames.PlayMaker.FsmVariables FsmVariables = new HutongGames.PlayMaker.FsmVariables();
	public List<string> Events = new List<string>();

	public void SendEvent(string eventName)
	{
		Events.Add(eventName);
		Console.WriteLine("event " + eventName);
	}
}
