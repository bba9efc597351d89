// Stand-in for Firebase Analytics (Firebase.Analytics): LogEvent shows the event among what a person sees.
namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name, string parameterName, string parameterValue) => UnityEngine.Engine.shown.Add("analytics event: " + name + " " + parameterName + "=" + parameterValue);
	}
}
