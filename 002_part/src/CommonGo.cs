// Placeholder to be written for real by the Ba Cay Chuong table work (issue 15).
using UnityEngine;
public class CommonGo : MonoBehaviour
{
	public void MoveTo (Vector2 to, float time) { }
}
