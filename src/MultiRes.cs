/*
 * Keeps the screen awake from Awake on, and on Start forces the main camera to a 16:9 aspect ratio
 * whatever the screen size.
 */
using UnityEngine;

[System.Serializable]
public class MultiRes : UnityEngine.MonoBehaviour
{
    public MultiRes()
    {
    }

    public virtual void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public virtual void Start()
    {
        Camera.main.aspect = 16f / 9f;
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
