// Stand-in for Unity's Android player class (com.unity3d.player.UnityPlayer): the current activity and messages to GameObjects.
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static object currentActivity;

		public static void UnitySendMessage(string gameObjectName, string methodName, string message)
		{
			// An object not found is skipped silently here, where Unity logs an error.
			Engine.After(0f, () => GameObject.Find(gameObjectName)?.SendMessage(methodName, message));
		}
	}
}
