using System;
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

/// <summary>
/// In order to use it, attach it to an object and define Event callback.
/// To send a message, just attach SendMessage to your event and define parameters there (key, value)
/// </summary>
public class GlobalMessage : MonoBehaviour
{
	[Serializable]
	public class MessageCallback
	{
		public string Key = "Unknown";
		public UnityEvent Event;
	}
	
	public MessageCallback[] MessageCallbacks;
	private Dictionary<string, UnityEvent> callbacks = new Dictionary<string, UnityEvent>();
	
	private static event Action<string> OnMessageSend;

	void OnEnable()
	{
		// Rebuilt on each enable; duplicate keys make Add throw.
		callbacks = new Dictionary<string, UnityEvent>();
		foreach (var callback in MessageCallbacks)
		{
			callbacks.Add(callback.Key, callback.Event);
		}

		// The event is static, so instances must unsubscribe on disable to avoid calls on
		// destroyed objects.
		OnMessageSend += GlobalMessage_OnMessageSend;
	}

	void OnDisable()
	{
		OnMessageSend -= GlobalMessage_OnMessageSend;
	}

	public void Send(string _key)
	{
		if (OnMessageSend != null)
			OnMessageSend(_key);
	}

	void GlobalMessage_OnMessageSend(string _key)
	{
		UnityEvent callback = null;

		if (callbacks.TryGetValue(_key, out callback))
		{
			callback.Invoke();
		}
	}
}
