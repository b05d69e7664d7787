/*
 * Bridges Unity code to an Android Java support class and to the current Unity activity, and runs
 * an update check. update reads an update URL from the support class and starts a coroutine on the
 * given MonoBehaviour. The coroutine downloads an XML document and picks the download link whose
 * id matches fromId. It passes version, link and description back to the support class only when
 * all three are non-empty. The other public methods are one-call wrappers that open and dispose
 * their own AndroidJavaClass handle.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml.Linq;

public sealed class SDKApi
{
	private const string SUPPORT_CLASS = "com.brivania.library.SupportClass";

	public SDKApi()
	{
	}

	public static void update(MonoBehaviour obj, string fromId)
	{
		androidUpdate(obj, fromId);
	}
	
	private static void androidUpdate(MonoBehaviour obj, string fromId)
	{
		string url = U3D_GetFromLibrary<string>("A_GetUpdateUrl");
        obj.StartCoroutine(tryUpdate(url, fromId));
	}

    private static IEnumerator tryUpdate(string url, string fromId)
    {
        // Appending the current ticks gives each request a distinct URL, so an earlier cached
        // response is not returned.
        WWW www = new WWW(url + "?ts=" + DateTime.Now.Ticks);
        yield return www;

        string version = string.Empty;
        string download_url = string.Empty;
        string description = string.Empty;

        if (www.error == null)
        {
            try
            {
                // Trimming drops surrounding whitespace before parsing. The expected shape is an
                // info root with version, description and url children, each url carrying an id
                // attribute. A missing element or attribute throws, and the empty catch then
                // leaves the values as they were.
                XDocument xmlFile = XDocument.Parse(www.text.Trim());
                XElement info = xmlFile.Element("info");

                version = info.Element("version").Value;
                description = info.Element("description").Value;

                foreach (XElement the_url in info.Elements("url"))
                {
                    string the_id = the_url.Attribute("id").Value;

                    // Only the first url whose id matches is used; later duplicates with the same
                    // id are ignored.
                    if (the_id == fromId)
                    {
                        download_url = the_url.Value;
                        break;
                    }
                }
            }
            catch
            {

            }
        }
        www.Dispose();

        // A failed request, bad XML or no url matching fromId leaves a field empty, so no update
        // is reported.
        if (!string.IsNullOrEmpty(version) && !string.IsNullOrEmpty(download_url) && !string.IsNullOrEmpty(description))
        {
            U3D_SendToLibrary("A_CheckUpdate", new object[] { version, download_url, description });
        }
    }


	public static string getVersion()
    {
		return U3D_GetFromLibrary<string>("A_GetVersion");
	}

    public static float getBatteryPercent()
	{
		return U3D_GetFromLibrary<float>("A_GetBattery");
	}

	public static void setNotifyEnabled(bool enabled)
    {
		U3D_SendToLibrary("A_SetNotifyEnabled", new object[] { enabled });
	}

    public static void addNotifyAt(int hour, int minute, string title, string content)
	{
		U3D_SendToLibrary("A_AddNotifyAt", new object[] { hour, minute, title, content });
	}

    public static void addNotifyAfter(string title, string content, int minutesAfter)
	{
		U3D_SendToLibrary("A_AddNotifyAfter", new object[] { title, content, minutesAfter });
	}
    public static void clearOnceTimeNotify()
	{
		U3D_SendToLibrary("A_ClearAfterNotify");
	}

	public static void showAllNotify()
	{
		U3D_SendToLibrary("A_ShowAllNotify");
	}
	
	public static T U3D_GetFromLibrary<T>(string method, params object[] args)
    {
        // Each call creates and disposes a fresh handle, so nothing is cached between calls.
        using (AndroidJavaClass cls = new AndroidJavaClass(SUPPORT_CLASS))
        {
            return cls.CallStatic<T>(method, args);
        }
    }
	
	public static void U3D_SendToLibrary(string method, params object[] args)
	{
		using ( AndroidJavaClass cls = new AndroidJavaClass(SUPPORT_CLASS) )
		{
			cls.CallStatic(method, args);
		}
	}

	/// <summary>
	/// Unlike the library helpers, this calls an instance method on UnityPlayer.currentActivity
	/// rather than a static method on the support class.
	/// </summary>
	public static void U3D_SendToAndroid(string method, params object[] args)
	{
		using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				activity.Call(method, args);
			}
		}
	}

	public static T U3D_GetFromAndroid<T>(string method, params object[] args)
	{
		using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				return activity.Call<T>(method, args);
			}
		}
	}
}
