/*
 * Static helpers that start an analytics session, log events only on Android and iOS, open store
 * pages, and ask an Android Java class to compose a feedback email from the static fields.
 */
using UnityEngine;

public class AGameUtils : MonoBehaviour
{

public static string EMAIL_SUBJECT = "Crazy City Racing Car Driver";
public static string PACKAGE_NAME = "com.example.city.car.speed.driver.game";
public static string EMAIL_VERSION = "1.0.1";
	  public static string EMAIL_ID = "support@studio.example";

public static string MORE_APPS_URL = "market://search?q=pub:Example+Studio";
public static string INAPP_ID = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
public static string FLURRY_ID = "YOUR_FLURRY_API_KEY";

public static void initAnalytics()
{
	// The same key fills both arguments.
	Analytics.Flurry.Instance.StartSession(FLURRY_ID, FLURRY_ID);
}

public static void SendFeedbackMail( )
{

	AndroidJavaClass activityClass =  new AndroidJavaClass("com.example.city.car.speed.driver.game");
	// Works only on Android, where the Java class must expose a static instance method.
	AndroidJavaObject activity =  activityClass.CallStatic<AndroidJavaObject>("instance");
	activity.Call("sendEmail", EMAIL_SUBJECT, PACKAGE_NAME , EMAIL_VERSION,EMAIL_ID);
}

public static void rateUsLink( )
{

	// Built from PACKAGE_NAME, so changing that field changes which store page opens.
	string url = "https://play.google.com/store/apps/details?id=" + PACKAGE_NAME + "&hl=en";
	Application.OpenURL(url);

}



public static void moreAppsLink( )
{
	Application.OpenURL(MORE_APPS_URL);
}

public static void LogAnalyticEvent(string eventMessage)
{
if (Application.platform == RuntimePlatform.Android ||
Application.platform == RuntimePlatform.IPhonePlayer)
{
Analytics.Flurry.Instance.LogEvent (eventMessage);
}

}

}
