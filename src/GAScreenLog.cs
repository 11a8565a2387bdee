/*
 * Reports screenName as a screen view once, on Start, by calling generateGAScreenView on the Java
 * object held in GoogleAnalytics.GAActivity.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GAScreenLog : UnityEngine.MonoBehaviour
{
    public string screenName;

    public GAScreenLog()
    {
    }

    public virtual void Start()
    {
        GoogleAnalytics.GAActivity.Call("generateGAScreenView",new object[]{screenName});
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
