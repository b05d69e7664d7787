/*
 * Tries URLs one at a time in array order, posting the form when one is given and sending a plain
 * GET otherwise. Each failed request is kept in mList, and the failing coroutine starts the next
 * URL. The first success calls the success handler and stops the chain. When the URLs run out, the
 * failure handler receives the failed requests.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TryAllUrls
{
    MonoBehaviour mObj;

    string[] mUrls;

    WWWForm mForm;

    OneSuccessedHandler mSuccess;

    AllFailedHandler mFailed;

    List<WWW> mList;

    int mUrlIndex;

    public TryAllUrls(MonoBehaviour obj, string[] urls, WWWForm form, OneSuccessedHandler successHandler, AllFailedHandler failedHandler)
    {
        mObj = obj;

        mUrls = urls;

        mForm = form;

        mSuccess = successHandler;

        mFailed = failedHandler;

        mList = new List<WWW>();

        mUrlIndex = -1;
    }

    public void Connect()
    {
        // Resetting to -1 makes the increment in SubConnect start at index 0.
        mUrlIndex = -1;

        SubConnect(null);
    }

    void SubConnect(WWW www)
    {
        mUrlIndex++;

        // With an empty URL array, the failure handler is called at once.
        if (0 <= mUrlIndex && mUrlIndex < mUrls.Length)
        {
            mObj.StartCoroutine(Coroutine(mUrls[mUrlIndex]));
        }
        else
        {
            mFailed(mList);
        }
    }

    IEnumerator Coroutine(string url)
    {
        WWW www;

        if (mForm == null)
        {
            www = new WWW(url);
        }
        else
        {
            www = new WWW(url, mForm);
        }

        yield return www;

        if (www.error == null)
        {
            mSuccess(www);
        }
        else
        {
            mList.Add(www);

            SubConnect(www);
        }
    }
}
