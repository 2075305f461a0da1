/*
 * Calls one of three configured method names on this object's components via SendMessage.
 */
using UnityEngine;


public class MessegeSender : MonoBehaviour {

	public string message;
	public string message1;
	public string message2;
	
	public void sendMsg()
	{
		transform.SendMessage(message);

		print (gameObject.name);
	}	

	public void sendMsg1()
	{
		transform.SendMessage(message1);
	}

	public void sendMsg2()
	{
		transform.SendMessage(message2);
	}
}
