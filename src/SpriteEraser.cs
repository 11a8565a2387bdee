/*
 * Lets the player erase parts of this sprite while AppController.isEating is set. Awake swaps the
 * sprite for one built on a new copy of its texture, so erasing writes to the copy and not to the
 * original texture. When a touch begins, or the mouse is pressed off Android, over this collider,
 * Eating runs with the pointer's screen position. It clears alpha in the copy wherever the
 * dummyTexture stamp is transparent, centred on that point.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class SpriteEraser : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Stamp shape: its fully transparent pixels mark the area that Eating erases.
	/// </summary>
	public Texture2D dummyTexture;
	private Sprite originalSprite;
	private Texture2D originalTextureDummy;
	private Texture2D maskedTexture;
	private Color colorPixel;
	/// <summary>
	/// Limits erasing to one call per press and is reset on release.
	/// </summary>
	private bool detected;

    public SpriteEraser()
    {
    }

    public virtual void Awake()
    {
		CreateDummySprite();
    }

    public virtual void CreateDummySprite()
    {
		originalSprite = ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite;
		int mWidth = originalSprite.texture.width;
		int mHeight = originalSprite.texture.height;
		originalTextureDummy = new Texture2D (mWidth,mHeight);
		// GetPixels needs a readable source texture, and the copy covers the whole texture, not
		// only the sprite rect.
		originalTextureDummy.SetPixels(originalSprite.texture.GetPixels(0,0,mWidth,mHeight));
		originalTextureDummy.Apply ();
		((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = Sprite.Create(originalTextureDummy,originalSprite.rect,new Vector2(0.5f, 0.5f),100);
		// maskedTexture is the copy itself, reached through the new sprite, so Eating edits what
		// is drawn.
		maskedTexture = ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite.texture;
    }

    public virtual void Update()
    {
        if (AppController.isEating)
        {
            if (Input.touchCount == 1)
            {
                Vector3 wp   = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                Vector2 touchPos  = new Vector2(wp.x,wp.y);
                if(Input.GetTouch(0).phase == TouchPhase.Began && detected== false)
                {
					// OverlapPointAll also finds this collider when it lies under others, and
					// Eating runs once for each match.
					Collider2D[] touchedObjects = Physics2D.OverlapPointAll(touchPos);
					for (int i = 0; i<Extensions.get_length(touchedObjects);i++) {
						if(touchedObjects[i] == this.collider2D)
						{
							Eating(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
							detected = true;
						}
					}
                    // Sound 1 plays only if OverlapPoint returns this collider, so a covered
                    // sprite can be erased without sound.
                    if (this.collider2D == Physics2D.OverlapPoint(touchPos) )
                    {
                    	if(AppController.SoundChk)
                    	SoundPoolInit.activity.Call<int>("playSound",new object[]{1,false});
                    }
                }
                if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
                {
                	if(detected == true)
                		detected = false;
                }
            }

            else
            {
                detected = false;
            }


            //mouse
            if(Input.GetMouseButtonDown(0) && Application.platform != RuntimePlatform.Android)
            {
                Vector3 wp   = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 touchPos  = new Vector2(wp.x,wp.y);
                if(detected == false)
                {
					Collider2D[] touchedObjects = Physics2D.OverlapPointAll(touchPos);
					for (int i = 0; i<Extensions.get_length(touchedObjects);i++) {
						if(touchedObjects[i] == this.collider2D)
						{
							Debug.Log(RuntimeServices.op_Addition("I found you",this.transform.name));
							Eating(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
							break;
						}
					}
					// Set even when nothing matched, but the else branch below clears it on the
					// next frame without a press.
					detected = true;
                }
            }

            else
            {
                // Runs on every frame without a fresh mouse press, including frames with touches,
                // so detected is cleared again right after any touch that set it.
                detected = false;
            }
            //end mouse
        }
    }

	/// <summary>
	/// Converts a screen point into pixel coordinates of maskedTexture and stamps transparent
	/// pixels around it.
	/// </summary>
	virtual public void Eating(Vector2 touchPos){
		Vector3 objectPos = Camera.main.WorldToScreenPoint(this.transform.position);
		Vector2 objectPos2D = new Vector2 (objectPos.x, objectPos.y);
		// The bottom-left corner in screen space is the sprite centre minus half of what
		// AppController.getMWidth and getMHeight return for the texture size.
		Vector2 bottomLeft = new Vector2 (objectPos2D.x - (AppController.getMWidth (maskedTexture.width)/2), objectPos2D.y - (AppController.getMHeight (maskedTexture.height)/2)); //center cordinates - half width
		Vector2 touchOnSprite = new Vector2 (touchPos.x - bottomLeft.x, touchPos.y - bottomLeft.y);
		for (int x=0; x<dummyTexture.width; x++) {
			for (int y=0; y<dummyTexture.height; y++) {
				// Example: a 32 by 32 stamp centred on the mapped point (100, 50) covers x 84 to
				// 115 and y 34 to 65, with the stamp size halved by integer division.
				Vector2 position = new Vector2 (AppController.getMWidth (touchOnSprite.x) - (dummyTexture.width / 2) + x, AppController.getMHeight (touchOnSprite.y) - (dummyTexture.height / 2) + y);
				// Pixels in row or column 0, and at or beyond the width or height, are skipped, so
				// every index passed on stays inside the texture.
				if (dummyTexture.GetPixel(x,y).a == 0 && !(position.x >= maskedTexture.width) && !(position.x <= 0) && !(position.y >= maskedTexture.height) && !(position.y <= 0) ) {
					colorPixel = maskedTexture.GetPixel (Mathf.FloorToInt(position.x), Mathf.FloorToInt(position.y));
					// Only alpha is zeroed, so the colour channels are kept.
					colorPixel.a = 0;
					maskedTexture.SetPixel (Mathf.FloorToInt(position.x), Mathf.FloorToInt(position.y), colorPixel);
				}
			}
		}
		// A single Apply after both loops uploads all the changed pixels at once.
		maskedTexture.Apply ();
	}

    public virtual void Main()
    {
    }
}
