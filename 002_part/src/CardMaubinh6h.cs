// Placeholder to be written for real by the Mau Binh table work (issue 13).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class CardMaubinh6h : MonoBehaviour
{
	public IEnumerator InitCard (List<int> lstCardId, bool deal) { yield break; }
	public void InitCard (List<int> lstCardId) { }
	public List<int> GetListCardIdBinh () { return new List<int> (); }
	public void Reset () { }
	public void SetDoneMode () { }
	public void SetArrangeMode () { }
	public void FlipDownToCompareChi () { }
	public void ShowCard (List<int> lstCardId, int chi) { }
	public void ShowCard (List<long> lstCardId) { }
	public void ClearBlackLayoutForCards () { }
}
