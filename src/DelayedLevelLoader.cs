/*
 * Loads scene 1 one second after Start, using a coroutine that waits before calling
 * Application.LoadLevel.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DelayedLevelLoader : UnityEngine.MonoBehaviour
{
    public DelayedLevelLoader()
    {
    }

    public virtual void Start()
    {
        StartCoroutine(NextLevel());
    }

    public virtual System.Collections.IEnumerator NextLevel()
    {
        // WaitForSeconds counts scaled time, so a time scale of 0 would hold the load.
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(1);
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
