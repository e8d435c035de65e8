/*
 * Keeps the on-screen column of top-player avatars in step with the latest top list from the
 * server. SetLstTop removes avatars whose user id is gone, updates the ones that remain,
 * instantiates new ones, and then calls LayoutTop. LayoutTop orders them by the player's stt value
 * and animates each to its row. mLstTop is the only record of live avatars, and ClearList destroys
 * every one of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroupLeagueTop : MonoBehaviour
{
		/// <summary>
		/// Holds the avatar GameObjects created here. Each one is expected to carry an
		/// AvatarSlotTop with a player set by SetLstTop.
		/// </summary>
		protected List<GameObject> mLstTop = new List<GameObject> ();

		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
		}

		public void ClearList ()
		{
				foreach(GameObject item in mLstTop) {
						Destroy(item);	
				}
				mLstTop.Clear();
		}
		
		/// <summary>
		/// Matches on screen name, not user id. Avatars whose player is null are skipped, and every
		/// avatar with that name gets the special type.
		/// </summary>
		public void SetPlayerGetSpecial(string username,  int type)
		{
			foreach(GameObject item in mLstTop) {
					if(item.GetComponent<AvatarSlotTop>().player!=null && item.GetComponent<AvatarSlotTop>().player.screename.Equals(username))
					{
						item.GetComponent<AvatarSlotTop>().SetPlayerGetSpecial(type);
					}	
			}
		}
		
		public void SetLstTop (List<SlotMachineTopPlayer> lstTop)
		{

			int index = 0;
				// The index moves forward only when an avatar is kept, because Remove shifts the
				// next item into the current slot. For example, with avatars for users A, B and C
				// and a new list holding only B, A is removed at index 0, B is kept and the index
				// moves to 1, and then C is removed at index 1.
				if (mLstTop.Count > 0) {
						while (index < mLstTop.Count) {
								bool remove = false;
								GameObject item = mLstTop [index];
				
								foreach(SlotMachineTopPlayer top in lstTop) {
										if (item.GetComponent<AvatarSlotTop>().player.userid == top.userid) {
												remove = true;
										}
								}
				
								if (remove) {
					
										index++;
								} else {
										mLstTop.Remove (item);
										Destroy (item);
								}
						}
				}
		// After the pruning pass every survivor is in lstTop, so each entry either refreshes its
		// existing avatar or gets a new one.
		foreach(SlotMachineTopPlayer top in lstTop) {
			bool has = false;
			foreach(GameObject item in mLstTop) {
				AvatarSlotTop a =item.GetComponent<AvatarSlotTop>();
					if (a.player!=null && a.player.userid == top.userid) {
							a.UpdatePlayerInfo(top);
							has = true;
					}
			}
					
				if(!has)
			{
				// The prefab depends on the current game code, so the candy puzzle game uses its
				// own avatar prefab.
				string path = "SlotMachine/AvatarSlotTop";
				if(RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachinepuzzle"))
				{
						path = "Candy/AvatarCandySlotTop"; 
				}
				Object o = Resources.Load(path, typeof(Object));
				GameObject go = NGUITools.AddChild(gameObject, (GameObject)o);
				go.GetComponent<AvatarSlotTop>().SetPlayerInfo(top);
				// New avatars start well below the column, so the Move in LayoutTop animates them
				// up into place.
				go.transform.localPosition = new Vector2(0, -600f);
				mLstTop.Add(go);
			}
		}
						
						// Runs even when nothing changed, so updated stt values also reorder the
						// column.
						LayoutTop();
	}
		
		protected virtual void LayoutTop ()
		{
				// Sorts stt values ascending and gives each avatar its position in that order. For
				// example, stt values 5, 2 and 9 give indices 1, 0 and 2.
				List<long> lstSorted = new List<long> ();
				foreach(GameObject item in mLstTop) {
						AvatarSlotTop b = item.GetComponent<AvatarSlotTop>();
						lstSorted.Add (b.player.stt);
				}
		
				lstSorted.Sort ();
		
				int sortedIndex = 0;
				foreach(long index in lstSorted) {
						foreach(GameObject item in mLstTop) {
								AvatarSlotTop b = item.GetComponent<AvatarSlotTop>();
								if (index == b.player.stt) {
										b.index = sortedIndex;
					
										sortedIndex++;
								}
						}
				}		
		
		
				// The target y is -30 - 70 * index, so indices 0, 1 and 2 land at -30, -100 and
				// -170 with x fixed at 10.
				float x = 10f;
				float y = -30f;
				float start = -30f;
				float step = 70f;
		
				// Depth drops by 10 per avatar in list order, not rank order, so earlier-added
				// avatars draw above later ones.
				int depth = 200;
				foreach(GameObject item in mLstTop) {
						AvatarSlotTop b = item.GetComponent<AvatarSlotTop>();
						Debug.Log("---------index = "+ b.index);
						b.Move (item.transform.localPosition, new Vector2 (x, y - (step * b.index)));	
						b.SetDepth (depth);	
						depth -= 10;
				} 
		}
}
