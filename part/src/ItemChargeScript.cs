/*
 * Holds two strings, syntax and number, set on the component; it has no behaviour.
 */
using UnityEngine;

public class ItemChargeScript : MonoBehaviour
{
		public string syntax;
		public string number;

		void Start ()
		{
		}
		
		void Update ()
		{
		}
}
