/*
 * Singleton that shares through the CaltaVo library handler, searching the scene for an instance
 * if Awake has not yet run.
 */
using UnityEngine;

public class FacebookHandler : MonoBehaviour
{
    static FacebookHandler _instance = null;
    public static FacebookHandler Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = FindObjectOfType<FacebookHandler>();
            }
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
    }


    public void Share()
    {
        
    }

    
    public void Share(string title, string url, string description = null)
    {
        // A description is appended to the URL after a tab, since FBShare takes only a title and
        // one string.
        if (string.IsNullOrEmpty(description))
            CaltaVoLibHandler.Instance.FBShare(title, url);
        else
            CaltaVoLibHandler.Instance.FBShare(title, url + "\t" + description);
    }
}
