/*
 * On Awake, looks for a scene object named GamePlayM and, if it exists, clears
 * SoundInit.AudioBegin and then destroys that object.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Audio : UnityEngine.MonoBehaviour
{
    public Audio()
    {
    }

    public virtual void Awake()
    {
        var gamePlayMusic = GameObject.Find("GamePlayM");
        if (gamePlayMusic)
        {
            SoundInit.AudioBegin = false;
            Destroy(gamePlayMusic);
        }
    }

    public virtual void Main()
    {
    }
}
