/*
 * Starts looping background music once per application run and keeps its object alive across scene
 * loads.
 */
using UnityEngine;

[System.Serializable]
public class SoundInit : MonoBehaviour
{
    [System.NonSerialized]
    public static bool AudioBegin = false;

    public AudioClip SoundClip;
    AudioSource SoundSource;
    // Use this for initialization
    public void Awake()
    {
        // AudioBegin is static, so a copy of this object in a later scene skips setup and adds no
        // second audio source.
        if (AudioBegin == false)
        {
            DontDestroyOnLoad(gameObject);
            SoundSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
            SoundSource.loop = true;
            SoundSource.clip = SoundClip;
            SoundSource.volume = 0.4f;
            SoundSource.Play();
            AudioBegin = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    void Start()
    {

    }
}
