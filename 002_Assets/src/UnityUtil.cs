using System;
using System.Collections;
using UnityEngine;

namespace Assets . script . Library
{
	public static class UnityUtil
	{
		/// <summary>
		/// Invoke the specified obj, action and sec.
		/// </summary>
		/// <param name="obj">Object.</param>
		/// <param name="action">Action.</param>
		/// <param name="sec">Sec.</param>
		public static void Invoke(this MonoBehaviour obj, Action action
		                          , float sec = 0f)
		{
			obj.StartCoroutine(DelayedAction(action, sec));
		}

		/// <summary>
		/// Delayeds the action.
		/// </summary>
		/// <returns>The action.</returns>
		/// <param name="action">Action.</param>
		/// <param name="sec">Sec.</param>
		public static IEnumerator DelayedAction(Action action
		                                        , float sec)
		{
			// With sec 0, WaitForSeconds still yields, so the action runs no earlier than the next
			// frame.
			yield return new WaitForSeconds(sec);
			action.Invoke();
		}

		public static void SetTextIfNotNull(this UILabel label, string text)
		{
			if (label != null) label.text = text;
		}
	}
}
