/*
 * Spawns chat bubbles, action animations, rising sprite and coin labels, and fixed-spot sprite
 * bursts as NGUI children of this panel. Each spawn loads a prefab from Resources and adds it
 * under this GameObject. It then asks the spawned script for its size and places it relative to a
 * seat position returned by the getAvatarScreenPos delegate. The current game code in
 * RallatorContext decides which chat prefab a seat uses and which way the bubble is offset.
 * Positions are clamped to a frame centred on zero, 1280 units wide and 1280/aspect high, with a
 * 10-unit margin.
 */
using UnityEngine;

public class EffectPanel : MonoBehaviour
{
	/// <summary>
	/// Maps a seat index to its avatar position in this panel's local space. It must be assigned
	/// before any seat-based method runs, because invoking a null delegate throws
	/// NullReferenceException.
	/// </summary>
	public GetAvatarScreenPositionDelegate getAvatarScreenPos;
	
	/// <summary>
	/// Uses substring matches, not equality, tried in order. A code containing any of the first
	/// four substrings yields 9, one containing the fifth yields 5, and anything else yields 4.
	/// Only the 4 result changes behaviour, in AddChatToPos.
	/// </summary>
	private int GetNumPlayerInGame()
	{
		if(RallatorContext.GetInstance().mInfo.currentGameCode.Contains("bacaychuong")
			|| RallatorContext.GetInstance().mInfo.currentGameCode.Contains("lieng9p")
			|| RallatorContext.GetInstance().mInfo.currentGameCode.Contains("baucua")
			|| RallatorContext.GetInstance().mInfo.currentGameCode.Contains("xocdia"))
		{
			return 9;
		}
		else if(RallatorContext.GetInstance().mInfo.currentGameCode.Contains("xito"))
		{
			return 5;
		}
		else
		{
			return 4;
		}
	}
	
	/// <summary>
	/// Loads the prefab at "Action/" + id, and an unknown id returns without spawning anything. The
	/// spawned object starts on the from-seat avatar and its ActionFunnyScript moves it to the
	/// to-seat avatar, so the prefab must carry that script.
	/// </summary>
	public void AddChatAction(int from, int to, string id)
	{
		Object popPrefab = Resources.Load("Action/" + id, typeof(Object));
		if(popPrefab == null)
		{
			return;
		}
		GameObject aPop = (GameObject) NGUITools.AddChild(gameObject, (GameObject) popPrefab);
		
		ActionFunnyScript bubble = aPop.GetComponent<ActionFunnyScript>();
		
		Vector2 start = getAvatarScreenPos(from);
		Vector2 to2 = getAvatarScreenPos(to);
		aPop.transform.localPosition = start;
		bubble.MoveTo(to2);
	}
	
	/// <summary>
	/// Works in three steps: remove any old bubble at this seat, pick a bubble prefab by game and
	/// seat, then offset the bubble from the avatar. The offset is 50 units plus half the bubble's
	/// size on that axis, so the bubble's near edge sits 50 units from the avatar centre.
	/// </summary>
	public void AddChatToPos(int clientPos, string message, bool isQuick)
	{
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
		
		// maxPlayer only matters in the final 4-seat branch, which is reached when none of the
		// game-specific branches match.
		int maxPlayer = GetNumPlayerInGame();
		// This default is kept for any seat the switches below do not list.
		string popType = "PopChat6H";
		// These substring checks run first, so a matching code never reaches the roulette,
		// blackjack or 4-seat branches. Seat -1 shares seat 0's prefab here.
		if(RallatorContext.GetInstance().mInfo.currentGameCode.Contains("xocdia")
			|| RallatorContext.GetInstance().mInfo.currentGameCode.Contains("bacaychuong")
			|| RallatorContext.GetInstance().mInfo.currentGameCode.Contains("xito"))
		{
			switch(clientPos)
			{
			case -1:
			case 0:
				popType = "PopChat6H";
				break;
			case 1:
			case 2:
			case 3:
				popType = "PopChat9H";
				break;
			case 4:
			case 5:
				popType = "PopChat12H";
				break;
			case 6:
			case 7:
			case 8:
				popType = "PopChat3H";
				break;
			}
		}
		else if(RallatorContext.GetInstance().mInfo.currentGameCode.Contains("roulette"))
		{
			switch(clientPos)
			{
			case 0:
			case 1:
			case 4:
				popType = "PopChat6H";
				break;
			case 2:
			case 3:
				popType = "PopChat9H";
				break;
			}
		}
		else if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("blackjack"))
		{
			// Blackjack is tested with exact equality, unlike the substring checks around it, and
			// every seat gets the same prefab.
			popType = "PopChat6H";
		}
		else if(maxPlayer == 4)
		{
			// Seats 7 and 8 break out and keep the default prefab. Of the remaining seats, only 0,
			// 3, 9 and 6 get a specific one.
			switch(clientPos)
			{
			case 7:
			case 8:
				break;
			case 0:
				popType = "PopChat12H";
				break;
			case 3:
				popType = "PopChat3H";
				break;
			case 9:
				popType = "PopChat9H";
				break;
			case 6:
				popType = "PopChat6H";
				break;
			}
		}
		// The prefab name and the type passed to SetType are the same string.
		Object popPrefab = Resources.Load(popType, typeof(Object));
		GameObject aPop = (GameObject) NGUITools.AddChild(gameObject, (GameObject) popPrefab);
		PopChatScript popChat = aPop.GetComponent<PopChatScript>();
		popChat.SetType(popType);
		popChat.isQuick = isQuick;
		popChat.SetMessage(message);
		popChat.position = clientPos;
		
		// The pop size is read after SetType and SetMessage have run.
		Vector2 pos = getAvatarScreenPos(clientPos);
		Vector2 popSize = popChat.GetPopSize();
		
		// Each prefab pairs with one offset direction in every branch: PopChat6H toward +y,
		// PopChat12H toward -y, PopChat9H toward +x, PopChat3H toward -x. For example, seat 2 here
		// gets PopChat9H, and a 200-wide bubble at avatar (-500, 0) lands at (-350, 0).
		if(RallatorContext.GetInstance().mInfo.currentGameCode.Contains("xocdia")
			|| RallatorContext.GetInstance().mInfo.currentGameCode.Contains("bacaychuong")
			|| RallatorContext.GetInstance().mInfo.currentGameCode.Contains("xito"))
		{
			switch(clientPos)
			{
			case 0:
				// Emotion pops sit directly on the avatar with no offset. The same rule repeats in
				// every case below.
				if(popChat.isEmotion)
				{
					popChat.SetPostion(pos);
				}else
				{
					popChat.SetPostion(new Vector2(pos.x, pos.y + 50 + popSize.y / 2));
				}
				break;
			case 1:
			case 2:
			case 3:
				if(popChat.isEmotion)
				{
					popChat.SetPostion(pos);
				}else
				{
					popChat.SetPostion(new Vector2(pos.x + 50 + popSize.x / 2, pos.y));
				}
				break;
			case 4:
			case 5:
				if(popChat.isEmotion)
				{
					popChat.SetPostion(pos);
				}else
				{
					popChat.SetPostion(new Vector2(pos.x, pos.y - 50 - popSize.y / 2));
				}
				break;
			case 6:
			case 7:
			case 8:
				if(popChat.isEmotion)
				{
					popChat.SetPostion(pos);
				}else
				{
					popChat.SetPostion(new Vector2(pos.x - 50 - popSize.x / 2, pos.y));
				}
				break;
			
			}
		}
		else if(RallatorContext.GetInstance().mInfo.currentGameCode.Contains("roulette"))
		{
			// Roulette seats 0, 1 and 4 go toward +y and seats 2 and 3 toward +x. Any other seat
			// gets no SetPostion call.
			switch(clientPos)
			{
			case 0:
			case 1:
			case 4:
				if(popChat.isEmotion)
				{
					popChat.SetPostion(pos);
				}else
				{
					popChat.SetPostion(new Vector2(pos.x, pos.y + 50 + popSize.y / 2));
				}
				break;
			case 2:
			case 3:
				if(popChat.isEmotion)
				{
					popChat.SetPostion(pos);
				}else
				{
					popChat.SetPostion(new Vector2(pos.x + 50 + popSize.x / 2, pos.y));
				}
				break;
			}
		}
		else if(RallatorContext.GetInstance().mInfo.currentGameCode.Equals("blackjack"))
		{
			// Blackjack offsets every seat toward +y.
			if(popChat.isEmotion)
			{
				popChat.SetPostion(pos);
			}else
			{
				popChat.SetPostion(new Vector2(pos.x, pos.y + 50 + popSize.y / 2));
			}
		}
		else if(maxPlayer == 4)
		{
			// In the 4-seat layout, seat 0 goes toward -y, seat 6 toward +y, seat 3 toward -x and
			// seat 9 toward +x. Seats 7, 8 and any unlisted seat get no SetPostion call.
			switch(clientPos)
			{
			case 7:
			case 8:
				break;
			case 0:
				if(popChat.isEmotion)
				{
					popChat.SetPostion(pos);
				}else
				{
					popChat.SetPostion(new Vector2(pos.x, pos.y - 50 - popSize.y / 2));
				}
				break;
			case 3:
				if(popChat.isEmotion)
				{
					popChat.SetPostion(pos);
				}else
				{
					popChat.SetPostion(new Vector2(pos.x - 50 - popSize.x / 2, pos.y));
				}
				break;
			case 9:
				if(popChat.isEmotion)
				{
					popChat.SetPostion(pos);
				}else
				{
					popChat.SetPostion(new Vector2(pos.x + 50 + popSize.x / 2, pos.y));
				}
				break;
			case 6:
				if(popChat.isEmotion)
				{
					popChat.SetPostion(pos);
				}else
				{
					popChat.SetPostion(new Vector2(pos.x, pos.y + 50 + popSize.y / 2));
				}
				break;
			}
		}
	}
	
	public void AddChatToPos(int clientPos, string message)
	{
		AddChatToPos(clientPos, message, false);
	}
	
	/// <summary>
	/// Status pops take the same path as chat bubbles, with the same prefabs and the same clearing
	/// of the seat's previous bubble.
	/// </summary>
	public void AddPopStatusToPos(int clientPos, string message)
	{
		AddChatToPos(clientPos, message, false);
	}
	
	public void AddPopStatusToPos(int clientPos, string message, bool isQuick)
	{
		AddChatToPos(clientPos, message, isQuick);
	}
	
	/// <summary>
	/// Same as the offset overload with yOffset 0.
	/// </summary>
	public float AddEffectToPos(int clientPos, string spriteName)
	{
		return AddEffectToPos(clientPos, spriteName, 0);
	}
	
	/// <summary>
	/// Spawns a SpriteEffect and moves it from 80 units below the avatar to 80 above. Both ends are
	/// clamped inside the frame, then both are shifted by yOffset. Returns the sprite height.
	/// </summary>
	public float AddEffectToPos(int clientPos, string spriteName, float yOffset)
	{
		Object effectPrefab = Resources.Load("SpriteEffect", typeof(Object));
		GameObject effect = (GameObject) NGUITools.AddChild(gameObject, (GameObject) effectPrefab);
		EffectSpriteScript effectScript = effect.GetComponent<EffectSpriteScript>();
		effectScript.SetSpriteName(spriteName);
		
		Vector2 pos = getAvatarScreenPos(clientPos);
		
		//move effect to show faster
		float effect_start_X = pos.x;
		// X stays fixed during the move, so only Y animates.
		float effect_end_X = effect_start_X;
		
		float effect_start_Y = (pos.y - 80);
		float effect_end_Y = (pos.y + 80);
		
		float safeDistance = 10;
		Vector2 effectSize = effectScript.GetSpriteSize();
		float spriteWidth = effectSize.x;
		float spriteHeight = effectSize.y;
		// With aspect 16/9, screenHeight is 720, so the Y range a sprite of height h may occupy is
		// -360+h/2+10 to 360-h/2-10.
		float screenWidth = 1280f;
		float screenHeight = 1280f / UICamera.mainCamera.aspect;
		
		// Example: a sprite 200 wide at x -600 gives -710 < -640, so x becomes -530. The
		// right-edge check runs second, so a sprite wider than the frame minus margins ends up
		// pinned by it.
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
		
		// Start and end are clamped separately, so near an edge the travel shrinks. With h 100,
		// screenHeight 720 and pos.y 300, the end goes from 380 to 300, leaving 80 units of travel
		// instead of 160.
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
		
		// The offset is applied after clamping, so a non-zero yOffset can push the effect past the
		// margin.
		effect_start_Y += yOffset;
		effect_end_Y += yOffset;
		
		effectScript.Move(new Vector2(effect_start_X, effect_start_Y), new Vector2(effect_end_X, effect_end_Y));
		// The value returned is the sprite's measured height, not the travel distance.
		return spriteHeight;
	}
	
	public float AddKoinEffectToPos(int clientPos, long koin)
	{
		return AddKoinEffectToPos(clientPos, koin, 0);
	}
	
	/// <summary>
	/// Seat -1 spawns nothing and returns 0 before the delegate is called.
	/// </summary>
	public float AddKoinEffectToPos(int clientPos, long koin, float yOffset)
	{
		if(clientPos == -1)
		{
			return 0;
		}
		
		// A zero amount counts as non-negative and uses the yellow label.
		string prefabName = koin >= 0 ? "LabelKoinYellow" : "LabelKoinGrey";
		Object effectPrefab = Resources.Load(prefabName, typeof(Object));
		GameObject effect = (GameObject) NGUITools.AddChild(gameObject, (GameObject) effectPrefab);
		LabelKoinScript effectScript = effect.GetComponent<LabelKoinScript>();
		effectScript.SetKoin(koin);
		
		Vector2 pos = getAvatarScreenPos(clientPos);
		
		//move effect to show faster
		float effect_start_X = pos.x;
		float effect_end_X = effect_start_X;
		
		float effect_start_Y = (pos.y - 80);
		float effect_end_Y = (pos.y + 80);
		
		float safeDistance = 10;
		// The label's measured size replaces the sprite size. From here the move and clamping
		// match AddEffectToPos.
		Vector2 effectSize = effectScript.GetLabelSize();
		float spriteWidth = effectSize.x;
		float spriteHeight = effectSize.y;
		float screenWidth = 1280f;
		float screenHeight = 1280f / UICamera.mainCamera.aspect;
		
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
	/// Centres a SpriteEffect on the avatar with no movement, clamps it like the rising effects,
	/// then calls BigBoom with no argument.
	/// </summary>
	public void AddOnAvatarEffectToPos(int clientPos, string spriteName)
	{
		Object effectPrefab = Resources.Load("SpriteEffect", typeof(Object));
		GameObject effect = (GameObject) NGUITools.AddChild(gameObject, (GameObject) effectPrefab);
		EffectSpriteScript effectScript = effect.GetComponent<EffectSpriteScript>();
		effectScript.SetSpriteName(spriteName);
		
		Vector2 pos = getAvatarScreenPos(clientPos);
		float effect_start_X = pos.x;
		float effect_start_Y = pos.y;
		
		float safeDistance = 10;
		Vector2 effectSize = effectScript.GetSpriteSize();
		float spriteWidth = effectSize.x;
		float spriteHeight = effectSize.y;
		float screenWidth = 1280f;
		float screenHeight = 1280f / UICamera.mainCamera.aspect;
		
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
	/// Uses a fixed spot (0, 150) that is not tied to any seat, and passes timeToKill to BigBoom.
	/// With aspect 16/9 the spot only moves when the sprite is taller than 400, because 150 + h/2 +
	/// 10 &gt; 360 needs h &gt; 400.
	/// </summary>
	public void AddOnEffectState(string spriteName, float timeToKill)
	{
		Object effectPrefab = Resources.Load("SpriteEffect", typeof(Object));
		GameObject effect = (GameObject) NGUITools.AddChild(gameObject, (GameObject) effectPrefab);
		EffectSpriteScript effectScript = effect.GetComponent<EffectSpriteScript>();
		effectScript.SetSpriteName(spriteName);
		
		Vector2 center = new Vector2(0, 150);
		float stateX = center.x;
		float stateY = center.y;
		
		Vector2 stateSize = effectScript.GetSpriteSize();
		float stateWidth = stateSize.x;
		float stateHeight = stateSize.y;
		float margin = 10;
		float viewWidth = 1280f;
		float viewHeight = 1280f / UICamera.mainCamera.aspect;
		
		if(stateX - stateWidth / 2 - margin < - viewWidth / 2)
		{
			stateX = -viewWidth/2 + stateWidth/2 + margin;
		}
		
		if(stateX + stateWidth / 2 + margin > viewWidth / 2)
		{
			stateX = viewWidth/2 - stateWidth/2 - margin;
		}
		
		if(stateY - stateHeight / 2 - margin < - viewHeight / 2)
		{
			stateY = -viewHeight/2 + stateHeight/2 + margin;
		}
		
		if(stateY + stateHeight / 2 + margin > viewHeight / 2)
		{
			stateY = viewHeight/2 - stateHeight/2 - margin;
		}
		
		effectScript.SetPostion(new Vector2(stateX, stateY));
		effectScript.BigBoom(timeToKill);
	}
	
	/// <summary>
	/// Uses the same spot as the timed overload but goes through AddOnEffectStateWithY, so BigBoom
	/// is called with no argument.
	/// </summary>
	public void AddOnEffectState(string spriteName)
	{
		AddOnEffectStateWithY(spriteName, 150);
	}
	
	/// <summary>
	/// Keeps x at 0 and uses the given y, clamped to the frame. It is the only method here that
	/// renames the spawned object.
	/// </summary>
	public void AddOnEffectStateWithY(string spriteName, float y)
	{
		Object effectPrefab = Resources.Load("SpriteEffect", typeof(Object));
		GameObject effect = (GameObject) NGUITools.AddChild(gameObject, (GameObject) effectPrefab);
		effect.name = "SpriteEffect";
		EffectSpriteScript effectScript = effect.GetComponent<EffectSpriteScript>();
		effectScript.SetSpriteName(spriteName);
		
		Vector2 pos = new Vector2(0, y);
		float effect_start_X = pos.x;
		float effect_start_Y = pos.y;
		
		float safeDistance = 10;
		Vector2 effectSize = effectScript.GetSpriteSize();
		float spriteWidth = effectSize.x;
		float spriteHeight = effectSize.y;
		float screenWidth = 1280f;
		float screenHeight = 1280f / UICamera.mainCamera.aspect;
		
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
	/// Takes the seat index and returns the avatar's local position used for every seat-based
	/// placement.
	/// </summary>
	public delegate Vector2 GetAvatarScreenPositionDelegate(int clientPos);
	
}
