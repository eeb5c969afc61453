using UnityEngine;

//what NotificationCenter hands to an observer: who posted, the name and the payload
public class Notification {
	public Component sender;
	public string name;
	public object data;

	public Notification (Component sender, string name, object data) {
		this.sender = sender;
		this.name = name;
		this.data = data;
	}
}
