using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class GameTimer : UnityEngine.MonoBehaviour
{
    public UnityEngine.GUIText gText;

    private float Timer;

    private float Minutes;

    private float Seconds;

    public GameTimer()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Counts scaled time since the script started; 125.6 s shows as 2:5.
        Timer = Timer + Time.deltaTime;
        Minutes = Mathf.Floor(Timer / 60);
        Seconds = Timer % 60;
        // Seconds are whole and not zero-padded, so 59.6 s shows 0:59.
        gText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(Minutes, ":"), Mathf.FloorToInt(Seconds));
    }

    public virtual void Main()
    {
    }
}
