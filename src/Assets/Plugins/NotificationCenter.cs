using UnityEngine;
using System.Collections.Generic;

//the game's message bus: observers register for a name, a posted name reaches the observers' game objects
public class NotificationCenter {
	static NotificationCenter defaultCenter; //the one shared center
	Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>> (); //observers by name

	public static NotificationCenter DefaultCenter () {
		if (defaultCenter == null) defaultCenter = new NotificationCenter ();
		return defaultCenter;
	}

	public void AddObserver (Component observer, string name) {
		if (!observers.ContainsKey (name)) observers [name] = new List<Component> ();
		if (!observers [name].Contains (observer)) observers [name].Add (observer);
	}

	public void PostNotification (Component sender, string name) {
		PostNotification (sender, name, null);
	}

	public void PostNotification (Component sender, string name, object data) {
		if (!observers.ContainsKey (name)) return;
		observers [name].RemoveAll (observer => observer == null); //drop destroyed observers
		Notification notification = new Notification (sender, name, data);
		foreach (Component observer in observers [name].ToArray ()) //a copy: delivery may add observers
			if (observer != null) observer.gameObject.SendMessage (name, notification, SendMessageOptions.DontRequireReceiver);
	}
}
