using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Skins widgets from the named atlases; each atlas is loaded from Resources/Atlas once and kept.
/// </summary>
public class AssetLoader
{
	private static AssetLoader instance;
	private Dictionary<string, UIAtlas> mAtlas = new Dictionary<string, UIAtlas> ();

	public static AssetLoader GetInstance ()
	{
		if (instance == null) {
			instance = new AssetLoader ();
		}
		return instance;
	}

	private UIAtlas GetAtlas (string name)
	{
		UIAtlas atlas;
		if (!mAtlas.TryGetValue (name, out atlas)) {
			atlas = ((GameObject)Resources.Load ("Atlas/" + name, typeof(GameObject))).GetComponent<UIAtlas> ();
			mAtlas [name] = atlas;
		}
		return atlas;
	}

	/// <summary>
	/// A UI2DSprite gets the sprite asset Atlas/atlas/sprite; any other object gets its UISprite set
	/// to the atlas and sprite name.
	/// </summary>
	public void SetImage (GameObject go, string atlas, string sprite)
	{
		UI2DSprite[] lst2D = go.GetComponents<UI2DSprite> ();
		if (lst2D.Length > 0) {
			lst2D [0].sprite2D = (Sprite)Resources.Load ("Atlas/" + atlas + "/" + sprite, typeof(Sprite));
			return;
		}
		UISprite uiSprite = go.GetComponent<UISprite> ();
		uiSprite.atlas = GetAtlas (atlas);
		uiSprite.spriteName = sprite;
	}
}
