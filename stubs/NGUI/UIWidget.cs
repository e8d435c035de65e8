// Stands in for NGUI's widgets (UIRect, UIWidget, UILabel, UISprite, UIAtlas, UITexture, UI2DSprite): state kept, nothing drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public class AnchorPoint { public int absolute; }

	public AnchorPoint rightAnchor = new AnchorPoint();
	public abstract float alpha { get; set; }
	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public override float alpha { get { return color.a; } set { color.a = value; } }
	public Vector2 localSize { get { return new Vector2(width, height); } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	float mFill = 1f;

	public UIAtlas atlas { get; set; }
	public string spriteName;
	public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }
}

// An atlas prefab's component; the sprites are named by UISprite.spriteName.
public class UIAtlas : MonoBehaviour { }

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}
