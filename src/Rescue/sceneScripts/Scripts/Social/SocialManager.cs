/*
 * Keeps one shared instance that sends share requests to the Facebook and Twitter platform objects
 * and tracks their replies. Start fills a two-slot array, Facebook at 0 and Twitter at 1, matching
 * the Platform enum, and subscribes onShareCallBack to each. Share sends the text to every bound
 * platform and counts them; each callback increments returnCount and clears isSharing once the
 * replies reach that count. LogIn, LogOut and the binding checks index the same array, so they
 * need Start to have run.
 */
using UnityEngine;
using System.Net;


public class SocialManager :MonoBehaviour
{

    public static SocialManager instance;
    
    public enum Platform{Facebook, Twitter}

    public bool isSharing;
    public bool isInited;
    public bool isReady;

	OpenPlatformBase[] platforms;
    int returnCount = 0;
    int checkedCount = 0;
	string choosenLink;

    public string log="pusty";

    /// <summary>
    /// A second instance destroys its whole GameObject, keeping the first one as instance.
    /// </summary>
    void Awake()
    {
        if (SocialManager.instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
            Debug.LogWarning("Tried to create another SocialManager.");
        }
    }
	
	// Use this for initialization
	void Start (){
        platforms = new OpenPlatformBase[2];
        platforms[0] = Facebook.instance;
        platforms[1] = Twitter.instance;


        for (int i=0;i<2;i++)
		{
            platforms[i].OnCallBack += onShareCallBack;


        }
        isInited = true;
	}

	
    public void onShareCallBack(UniShare.ResponseResult res)
    {
        string response = string.Empty;

        // log records only the latest reply's outcome, and isSharing clears once the count is
        // reached even if some shares failed.
        if ((res.returnType)==UniShare.ReturnType.SUCCESS)
        {
            Debug.Log(string.Format("Share to {0} success!\n", res.platformType.ToString()));
            log = "sucess";
        }
        else log = "error";
            
        

        
        returnCount++;
        if (returnCount >= checkedCount)
        { 
            isSharing = false;
            return;
        }

        
    }
	

    public void LogIn(Platform i)
    {
        log="log in "+i.ToString()+" "+((int)i).ToString();
        switch (i)
        {
            case Platform.Facebook:
                platforms[0].Authorize();
                break;

            case Platform.Twitter:
                platforms[1].Authorize();
                break;
        }
    }


    public void LogOut(Platform i)
    {
        log = "log out " + i.ToString() + " " + ((int)i).ToString();
        switch (i)
        {
            case Platform.Facebook:
                if (platforms[0].IsBinded)
                {
                    platforms[0].Logout();
                }
                break;

            case Platform.Twitter:
                if (platforms[1].IsBinded)
                {
                    platforms[1].Logout();
                }
                break;
        }
    }
	

	
	
    /// <summary>
    /// Resets both counters on each call, and returns false without sharing when no platform is
    /// bound.
    /// </summary>
    public bool Share(string shareText)
    {
        returnCount = 0;
        checkedCount = 0;

        

        for (int i = 0; i < platforms.Length; i++)
        {
            
            if (platforms[i].IsBinded)
            {
                platforms[i].Share(shareText);
                checkedCount++;
            }
        }


        if (checkedCount > 0)
        {
            isSharing = true;
            return true;
        }
        else
        {
            Debug.Log("Please select at least one platform.");
            return false;
        }
    }
	
	
    public bool Facebook_isBinded()
    {
        return platforms[0].IsBinded;
    }

    public bool Twitter_isBinded()
    {
        return platforms[1].IsBinded;
    }
	
	
	/// <summary>
	/// Treats any failure to resolve a fixed host name through DNS as no connection; the lookup is
	/// synchronous and blocks the caller.
	/// </summary>
	public bool IsInternetConnected()
	{

		try {
			Dns.GetHostEntry("www.google.com");
			return true;
		}
		catch {
			return false;
		}
	
	}
}
