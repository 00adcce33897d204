using System;
using System.Collections.Generic;

namespace Assets.scripts.ievent
{
	/// <summary>
	/// The game's one event hub: listeners register by event type and each dispatch hands every
	/// listener of that type its own GEvent.
	/// </summary>
	class Dispatcher
	{
		static Dispatcher _instance;

		private Dictionary<string, List<Action<GEvent>>> listenerDic = new Dictionary<string, List<Action<GEvent>>>();

		public static Dispatcher getInstance()
		{
			if (_instance == null)
			{
				_instance = new Dispatcher();
			}
			return _instance;
		}

		public void addEventListener(string type, Action<GEvent> listener)
		{
			if (!listenerDic.ContainsKey(type))
			{
				listenerDic[type] = new List<Action<GEvent>>();
			}
			listenerDic[type].Add(listener);
		}

		public void removeEventListener(string type, Action<GEvent> listener)
		{
			if (listenerDic.ContainsKey(type))
			{
				listenerDic[type].Remove(listener);
			}
		}

		/// <summary>
		/// Walks a copy of the listeners, so handlers may add or remove listeners.
		/// </summary>
		public void dispatchEvent(string type, object data = null)
		{
			if (!listenerDic.ContainsKey(type))
			{
				return;
			}
			foreach (Action<GEvent> listener in listenerDic[type].ToArray())
			{
				listener(new GEvent(data));
			}
		}
	}
}
