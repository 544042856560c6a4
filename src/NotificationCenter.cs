using System.Collections.Generic;
using UnityEngine;

// Centro de notificaciones compartido: cada aviso llega a los observadores de ese nombre
// como un mensaje del mismo nombre con un Notification.
public class NotificationCenter
{
	private static NotificationCenter defaultCenter = new NotificationCenter();
	private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter()
	{
		return defaultCenter;
	}

	public void AddObserver(Component observer, string name)
	{
		if (!observers.ContainsKey(name))
		{
			observers[name] = new List<Component>();
		}
		observers[name].Add(observer);
	}

	public void PostNotification(Component sender, string name)
	{
		List<Component> list;
		if (!observers.TryGetValue(name, out list))
		{
			return;
		}
		list.RemoveAll(o => !o);	// observadores destruidos
		foreach (Component observer in list.ToArray())
		{
			observer.SendMessage(name, new Notification(sender, name));
		}
	}
}

public class Notification
{
	public Component sender;
	public string name;

	public Notification(Component sender, string name)
	{
		this.sender = sender;
		this.name = name;
	}
}
