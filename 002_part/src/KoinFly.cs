// Placeholder to be written for real by the Roulette table work (issue 19).
using UnityEngine;
public class KoinFly : MonoBehaviour
{
	public int mFromPlayerIndex;
	public int mXocdia;
	public int mKoinType;
	public void Move (Vector2 to, float time) { }
	public void Move (Vector2 to, float time, bool destroyAtEnd) { }
}
