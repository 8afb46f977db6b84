/*
 * Shows a timed text message: Show_MSG displays the screen and the text, then a coroutine hides
 * both after a delay that grows with the message length.
 */
using Farming;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;


namespace Farming
{
	public class ScreenMessages : Screen
	{
		public Text textMsg;
		private Coroutine hideMsgRoutine;

		public void Show_MSG(string msg)
		{
			Show();

			if(textMsg != null)
			{
				// Stops the previous hide timer, so an older message's countdown cannot close a
				// newer message early.
				if (hideMsgRoutine != null)
				{
					StopCoroutine(hideMsgRoutine);
				}

				textMsg.gameObject.SetActive(true);
				textMsg.text = msg;
				textMsg.color = Color.white;

				hideMsgRoutine = StartCoroutine(cr_HideMsg(msg));
			}
			else 
			{
				Debug.LogError("ScreenMessages error: textMsg not set!!!");
			}
		}

		public void Show_MSG(string msg, Color color)
		{
			Show_MSG(msg);
			if (textMsg != null)
				textMsg.color = color;
		}
		
		IEnumerator cr_HideMsg(string msg)
		{
			// The delay is half a second per character: a 12-character message stays for 6
			// seconds.
			yield return new WaitForSeconds(msg.Length/2f);
			textMsg.gameObject.SetActive(false);
			Hide();
		}
	}
}
