/*
 * Wires the twenty on-screen line buttons to a preview that briefly shows one pay line. Start
 * finds the slot game on "UI Root" and gives each BtnLine1 to BtnLine20 its zero-based index.
 * SelectDemo finds or creates the line-result panel for the current game and calls SetLineDemo
 * with that index.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroupLineDemo : MonoBehaviour
{
		private GameSlotMachine game;
		private List<GameObject> lstBtnDemo = new List<GameObject> ();

		// Use this for initialization
		void Start ()
		{
				GameObject g = GameObject.Find ("UI Root");
				if (g != null) {
						game = g.GetComponent<GameSlotMachine> ();
				}

				// Assumes all twenty BtnLine objects exist in the scene. A missing one makes
				// GameObject.Find return null, and the next line throws.
				for (int i=0; i<20; i++) {
						GameObject go = GameObject.Find ("BtnLine" + (i + 1));
						go.GetComponent<BtnLineDemo> ().SetListener (this, i);
						lstBtnDemo.Add (go);
				}
		}

		public void SelectDemo (int index)
		{
				// No preview is shown while there is no game or while the game reports onResult,
				// so a line demo never covers a live result.
				if (game == null || game.onResult) {
						return;
				}
				
				// The candy puzzle game uses a separate prefab and panel name, but both branches
				// follow the same find-or-create pattern.
				if(RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachinepuzzle")){
					GameObject go = GameObject.Find("PanelLineCandyResult");
					if(go == null){
						Object o = Resources.Load("Candy/PanelLineCandyResult", typeof(Object));
						GameObject root = GameObject.Find("UI Root");
						if(root != null){
							go = NGUITools.AddChild(root, (GameObject)o);
							go.name = "PanelLineCandyResult";
						}
					}
					// The new panel gets a fixed name, so later clicks find and reuse it instead
					// of stacking a new copy on each press.
					go.GetComponent<PanelLineResult>().SetLineDemo(index);
				}
				else{
					GameObject go = GameObject.Find ("PanelLineResult");
					if (go == null) {
							Object o = Resources.Load ("SlotMachine/PanelLineResult", typeof(Object));
							GameObject root = GameObject.Find ("UI Root");
							if (root != null) {
									go = NGUITools.AddChild (root, (GameObject)o);
									go.name = "PanelLineResult";
							}
					}
			
					go.GetComponent<PanelLineResult> ().SetLineDemo (index);
				}
		}

		// Update is called once per frame
		void Update ()
		{
		}
}
