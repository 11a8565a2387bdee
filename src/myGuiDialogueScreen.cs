/*
 * Shows AppController.Score as a GUI label on the dialogue screen, with the same style scaling and
 * vertical placement as the in-level display but drawn further right.
 */
using UnityEngine;

[System.Serializable]
public class myGuiDialogueScreen : MonoBehaviour
{

    public GUIStyle bubbleStyle;

    public int fontSize;
    public Color fontColor;
    private string _bubbleTxt;
    private Vector3 rectPosition;
    private float Timer;
    private float Minutes;
    private float Seconds;
    private int Score;

    public void Awake()
    {
        rectPosition = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        bubbleStyle.fontSize = Mathf.FloorToInt(AppController.getMWidth(fontSize));
        bubbleStyle.normal.textColor = fontColor;
        bubbleStyle.contentOffset = new Vector2(-AppController.getMWidth(89), -AppController.getMHeight(18));
    }

    void Start()
    {
    }

    void Update()
    {
        // Rebuilt every frame, so the label follows any change to AppController.Score.
        _bubbleTxt = "" + AppController.Score;
    }

    void OnGUI()
    {
        GUI.Label(new Rect(AppController.getMWidth(875), Screen.height - rectPosition.y, AppController.getMWidth(100), AppController.getMWidth(100)), _bubbleTxt, bubbleStyle);
    }
}
