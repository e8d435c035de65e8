/*
 * Shows or hides goHu and goHuXu together, and writes an amount into goLabelXu's UILabel through
 * RallatorUtil.FormatCurrency.
 */
using UnityEngine;

public class HuScript : MonoBehaviour
{
		public GameObject goHu;
		public GameObject goHuXu;
		public GameObject goLabelXu;

		// Use this for initialization
		void Start ()
		{
		}
		
		public void OpenHu ()
		{
				goHu.SetActive (true);
				goHuXu.SetActive (true);
		}
		
		public void CloseHu ()
		{
				goHu.SetActive (false);
				goHuXu.SetActive (false);
		}
		
		public void SetHuXu (long value)
		{
				goLabelXu.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (value);
		}

		// Update is called once per frame
		void Update ()
		{
		}
}
