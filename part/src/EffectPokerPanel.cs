/*
 * Spawns chat bubbles, coin labels and sprite effects under this NGUI panel for a table whose
 * seats are identified by a pair of server seat values. The getAvatarPokerScreenPos delegate turns
 * that pair into an avatar position. GetTblPs turns the same pair, with StaticData.maxPlayer, into
 * a table-relative seat that chat bubbles use for clearing and layout. Positions are clamped to a
 * frame 720 units high and 720×aspect wide, with a 10-unit margin.
 */
using UnityEngine;

public class EffectPokerPanel : MonoBehaviour
{
	/// <summary>
	/// Must be assigned before any seat-based call. It receives the raw server pair, not the
	/// relative seat.
	/// </summary>
	public GetAvatarPokerScreenPositionDelegate getAvatarPokerScreenPos;
	
	/// <summary>
	/// Compares the game code with exact equality. Two codes yield 9 and every other code yields 4.
	/// </summary>
	private int GetNumPlayerInGame()
	{
		if(RallatorContext.GetInstance().mInfo.currentGameCode == "bacaychuong"
			|| RallatorContext.GetInstance().mInfo.currentGameCode == "lieng9p")
		{
			return 9;
		}
		else
		{
			return 4;
		}
	}
	
	/// <summary>
	/// Plays the chat sound, clears the old bubble at the relative seat, then picks the prefab and
	/// offset. Only 5-seat tables get seat-specific handling; at other counts the bubble is created
	/// as PopChat6H and gets no SetPostion call.
	/// </summary>
	public void AddChatToPos(int srv6hPos, int srvPos, string message)
	{
		SoundMng.GetInstance().PlaySoundChat();
		int clientPos;
		GameObject popChat;
		
		// The relative seat drives clearing and prefab choice. It is stored on the pop so the next
		// message for this seat finds and removes it.
		clientPos = GetTblPs(srv6hPos, srvPos);
		
		//clear posititon if exist
		GameObject[] existPops = GameObject.FindGameObjectsWithTag("CHAT");
		if(existPops != null && existPops.Length > 0)
		{
			foreach(GameObject oneObj in existPops)
			{
				PopChatScript popScript = oneObj.GetComponent<PopChatScript>();
				if(popScript.position == clientPos)
				{
					Destroy(oneObj);
				}
			}
		}
		
		// Seat count comes from StaticData rather than from the game code.
		long maxPlayer = StaticData.maxPlayer;
		string popType = "PopChat6H";
		if(maxPlayer == 5)
		{
			switch(clientPos)
			{
			case -1:
			case 0:
				popType = "PopChat6H";
				break;
			case 1:
				popType = "PopChat9H";
				break;
			case 2:
			case 3:
				popType = "PopChat12H";
				break;
			case 4:
				popType = "PopChat3H";
				break;
			}
		}
		Object popPrefab = Resources.Load(popType, typeof(Object));
		popChat = (GameObject) NGUITools.AddChild(gameObject, (GameObject) popPrefab);
		PopChatScript popChatScript = popChat.GetComponent<PopChatScript>();
		popChatScript.SetType(popType);
		popChatScript.SetMessage(message);
		popChatScript.position = clientPos;
		
		// The avatar position is looked up with the raw server pair, not the relative seat.
		Vector2 pos = getAvatarPokerScreenPos(srv6hPos, srvPos);
		Vector2 popSize = popChatScript.GetPopSize();
		
		// Seat 0 goes toward +y, seat 1 toward +x, seats 2 and 3 toward -y, and seat 4 toward -x.
		// Each gap is 50 plus half the bubble's size on that axis.
		if(maxPlayer == 5)
		{
			switch(clientPos)
			{
			case 0:
				if(popChatScript.isEmotion)
				{
					popChatScript.SetPostion(pos);
				}else
				{
					popChatScript.SetPostion(new Vector2(pos.x, pos.y + 50 + popSize.y / 2));
				}
				break;
			case 1:
				if(popChatScript.isEmotion)
				{
					popChatScript.SetPostion(pos);
				}else
				{
					popChatScript.SetPostion(new Vector2(pos.x + 50 + popSize.x / 2, pos.y));
				}
				break;
			case 2:
			case 3:
				if(popChatScript.isEmotion)
				{
					popChatScript.SetPostion(pos);
				}else
				{
					popChatScript.SetPostion(new Vector2(pos.x, pos.y - 50 - popSize.y / 2));
				}
				break;
			case 4:
				if(popChatScript.isEmotion)
				{
					popChatScript.SetPostion(pos);
				}else
				{
					popChatScript.SetPostion(new Vector2(pos.x - 50 - popSize.x / 2, pos.y));
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// The second argument is passed on as the server seat, whatever its name.
	/// </summary>
	public void AddPopStatusToPos(int srv6hPos, int clientPos, string message)
	{
		AddChatToPos(srv6hPos, clientPos, message);
	}
	
	/// <summary>
	/// Rotates server seats so srv6hPos maps to 0. Example: maxPlayer 5, srv6hPos 3, srvPos 1 gives
	/// 1-3 = -2, then +5 = 3. It wraps once and only for 9 or 5 seats; other counts return the raw
	/// difference, negative values included.
	/// </summary>
	private int GetTblPs(int srv6hPos, int srvPos)
	{
		int tblPos = 0;
		tblPos = srvPos - srv6hPos;
		if(tblPos < 0)
		{
			if(StaticData.maxPlayer == 9)
			{
				tblPos += 9;
			}
			else if(StaticData.maxPlayer == 5)
			{
				tblPos += 5;
			}
		}
		return tblPos;
	}
	
	/// <summary>
	/// Same as the offset overload with yOffset 0.
	/// </summary>
	public float AddEffectToPos(int srv6hPos, int clientPos, string spriteName)
	{
		return AddEffectToPos(srv6hPos, clientPos, spriteName, 0);
	}
	
	/// <summary>
	/// Rises 160 units from below to above the avatar. Each end is clamped separately, then both
	/// are shifted by yOffset, which can push the effect past the margin. Returns the sprite
	/// height.
	/// </summary>
	public float AddEffectToPos(int srv6hPos, int clientPos, string spriteName, float yOffset)
	{
		Object effectPrefab = Resources.Load("SpriteEffect", typeof(Object));
		GameObject effect = (GameObject) NGUITools.AddChild(gameObject, (GameObject) effectPrefab);
		EffectSpriteScript effectScript = effect.GetComponent<EffectSpriteScript>();
		effectScript.SetSpriteName(spriteName);
		
		Vector2 pos = getAvatarPokerScreenPos(srv6hPos, clientPos);
		
		//move effect to show faster
		float effect_start_X = pos.x;
		float effect_end_X = effect_start_X;
		
		float effect_start_Y = (pos.y - 80);
		float effect_end_Y = (pos.y + 80);
		
		float safeDistance = 10;
		Vector2 effectSize = effectScript.GetSpriteSize();
		float spriteWidth = effectSize.x;
		float spriteHeight = effectSize.y;
		// Here height is fixed and width follows the aspect, so 16/9 gives a frame 1280 wide.
		float screenWidth = 720f * UICamera.mainCamera.aspect;
		float screenHeight = 720f;
		
		// Example: a sprite 200 wide at x 600 gives 710 > 640 on the right-edge check, so x
		// becomes 530 and the end X follows.
		if(effect_start_X - spriteWidth / 2 - safeDistance < - screenWidth / 2)
		{
			effect_start_X = -screenWidth/2 + spriteWidth/2 + safeDistance;
			effect_end_X = effect_start_X;
		}
		
		if(effect_start_X + spriteWidth / 2 + safeDistance > screenWidth / 2)
		{
			effect_start_X = screenWidth/2 - spriteWidth/2 - safeDistance;
			effect_end_X = effect_start_X;
		}
		
		// Near the top or bottom edge the two ends clamp separately, which can shorten or cancel
		// the rise.
		if(effect_start_Y - spriteHeight / 2 - safeDistance < - screenHeight / 2)
		{
			effect_start_Y = -screenHeight/2 + spriteHeight/2 + safeDistance;
		}
		
		if(effect_start_Y + spriteHeight / 2 + safeDistance > screenHeight / 2)
		{
			effect_start_Y = screenHeight/2 - spriteHeight/2 - safeDistance;
		}
		
		if(effect_end_Y - spriteHeight / 2 - safeDistance < - screenHeight / 2)
		{
			effect_end_Y = -screenHeight/2 + spriteHeight/2 + safeDistance;
		}
		
		if(effect_end_Y + spriteHeight / 2 + safeDistance > screenHeight / 2)
		{
			effect_end_Y = screenHeight/2 - spriteHeight/2 - safeDistance;
		}
		
		effect_start_Y += yOffset;
		effect_end_Y += yOffset;
		
		effectScript.Move(new Vector2(effect_start_X, effect_start_Y), new Vector2(effect_end_X, effect_end_Y));
		return spriteHeight;
	}
	
	public float AddKoinEffectToPos(int srv6hPos, int svPos, long koin)
	{
		return AddKoinEffectToPos(srv6hPos, svPos, koin, 0);
	}
	
	/// <summary>
	/// There is no early return for seat -1 here. Amounts of zero or more use the yellow label.
	/// </summary>
	public float AddKoinEffectToPos(int srv6hPos, int svPos, long koin, float yOffset)
	{
		string prefabName = koin >= 0 ? "LabelKoinYellow" : "LabelKoinGrey";
		Object effectPrefab = Resources.Load(prefabName, typeof(Object));
		GameObject effect = (GameObject) NGUITools.AddChild(gameObject, (GameObject) effectPrefab);
		LabelKoinScript effectScript = effect.GetComponent<LabelKoinScript>();
		effectScript.SetKoin(koin);
		
		Vector2 pos = getAvatarPokerScreenPos(srv6hPos, svPos);
		
		//move effect to show faster
		float effect_start_X = pos.x;
		float effect_end_X = effect_start_X;
		
		float effect_start_Y = (pos.y - 80);
		float effect_end_Y = (pos.y + 80);
		
		float safeDistance = 10;
		// The label's measured size stands in for the sprite size in the clamping below.
		Vector2 effectSize = effectScript.GetLabelSize();
		float spriteWidth = effectSize.x;
		float spriteHeight = effectSize.y;
		float screenWidth = 720f * UICamera.mainCamera.aspect;
		float screenHeight = 720f;
		
		if(effect_start_X - spriteWidth / 2 - safeDistance < - screenWidth / 2)
		{
			effect_start_X = -screenWidth/2 + spriteWidth/2 + safeDistance;
			effect_end_X = effect_start_X;
		}
		
		if(effect_start_X + spriteWidth / 2 + safeDistance > screenWidth / 2)
		{
			effect_start_X = screenWidth/2 - spriteWidth/2 - safeDistance;
			effect_end_X = effect_start_X;
		}
		
		if(effect_start_Y - spriteHeight / 2 - safeDistance < - screenHeight / 2)
		{
			effect_start_Y = -screenHeight/2 + spriteHeight/2 + safeDistance;
		}
		
		if(effect_start_Y + spriteHeight / 2 + safeDistance > screenHeight / 2)
		{
			effect_start_Y = screenHeight/2 - spriteHeight/2 - safeDistance;
		}
		
		if(effect_end_Y - spriteHeight / 2 - safeDistance < - screenHeight / 2)
		{
			effect_end_Y = -screenHeight/2 + spriteHeight/2 + safeDistance;
		}
		
		if(effect_end_Y + spriteHeight / 2 + safeDistance > screenHeight / 2)
		{
			effect_end_Y = screenHeight/2 - spriteHeight/2 - safeDistance;
		}
		
		effect_start_Y += yOffset;
		effect_end_Y += yOffset;
		
		effectScript.Move(new Vector2(effect_start_X, effect_start_Y), new Vector2(effect_end_X, effect_end_Y));
		return spriteHeight;
	}
	
	/// <summary>
	/// Centres a burst on the avatar for the given server pair, clamped to the frame and not moved.
	/// </summary>
	public void AddOnAvatarEffectToPos(int srv6hPos, int srvPos, string spriteName)
	{
		Object effectPrefab = Resources.Load("SpriteEffect", typeof(Object));
		GameObject effect = (GameObject) NGUITools.AddChild(gameObject, (GameObject) effectPrefab);
		EffectSpriteScript effectScript = effect.GetComponent<EffectSpriteScript>();
		effectScript.SetSpriteName(spriteName);
		
		Vector2 pos = getAvatarPokerScreenPos(srv6hPos, srvPos);
		float effect_start_X = pos.x;
		float effect_start_Y = pos.y;
		
		float safeDistance = 10;
		Vector2 effectSize = effectScript.GetSpriteSize();
		float spriteWidth = effectSize.x;
		float spriteHeight = effectSize.y;
		float screenWidth = 720f * UICamera.mainCamera.aspect;
		float screenHeight = 720f;
		
		if(effect_start_X - spriteWidth / 2 - safeDistance < - screenWidth / 2)
		{
			effect_start_X = -screenWidth/2 + spriteWidth/2 + safeDistance;
		}
		
		if(effect_start_X + spriteWidth / 2 + safeDistance > screenWidth / 2)
		{
			effect_start_X = screenWidth/2 - spriteWidth/2 - safeDistance;
		}
		
		if(effect_start_Y - spriteHeight / 2 - safeDistance < - screenHeight / 2)
		{
			effect_start_Y = -screenHeight/2 + spriteHeight/2 + safeDistance;
		}
		
		if(effect_start_Y + spriteHeight / 2 + safeDistance > screenHeight / 2)
		{
			effect_start_Y = screenHeight/2 - spriteHeight/2 - safeDistance;
		}
		
		effectScript.SetPostion(new Vector2(effect_start_X, effect_start_Y));
		effectScript.BigBoom();
	}
	
	/// <summary>
	/// Places the "youwin" sprite at the panel centre (0, 0) without clamping and plays BigBoom.
	/// </summary>
	public void AddWinnerEffectToPos()
	{
		Object effectPrefab = Resources.Load("SpriteEffect", typeof(Object));
		GameObject effect = (GameObject) NGUITools.AddChild(gameObject, (GameObject) effectPrefab);
		EffectSpriteScript effectScript = effect.GetComponent<EffectSpriteScript>();
		effectScript.SetSpriteName("youwin");
		
		float screenHeight = 720f;
		float screenWidth = 720f * UICamera.mainCamera.aspect;
		effectScript.SetPostion(new Vector2(0, 0));
		effectScript.BigBoom();
	}
	
	/// <summary>
	/// Takes the server pair and returns the matching avatar's local position.
	/// </summary>
	public delegate Vector2 GetAvatarPokerScreenPositionDelegate(int srv6hPos, int srvPos);
}
