/*
 * Shows one message at a time on a single label. Init stores Instance, subscribes its own handlers
 * to Message and ClearMessages, and hides the label; it must run before either event is raised.
 * TimedMessage shows a message and starts a coroutine that raises ClearMessages after the given
 * seconds, clearing whatever message is showing at that moment.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Shows one message at a time on its label, raised through Message and cleared through ClearMessages.
/// </summary>
public class MessageManager : MonoBehaviour
{
	public static MessageManager Instance;

	public System.Action<string> Message;
	public System.Action ClearMessages;

	public UILabel messageText;

	public bool MessageVisible
	{
		get { return messageText.gameObject.activeSelf; }
	}

	public void Init()
	{
		Instance = this;
		Message += HandleMessage;
		ClearMessages += HandleClearMessages;
		HandleClearMessages();
	}

	public void TimedMessage(string message, float seconds)
	{
		Message(message);
		StartCoroutine(ClearAfter(seconds));
	}

	private IEnumerator ClearAfter(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		ClearMessages();
	}

	private void HandleMessage(string message)
	{
		Debug.Log("[MessageManager HandleMessage]: " + message);
		messageText.text = message;
		messageText.gameObject.SetActive(true);
	}

	private void HandleClearMessages()
	{
		messageText.gameObject.SetActive(false);
	}
}
