/*
 * Plain data holders for per-number chip bookkeeping: a name with its chip total, serializable
 * amount and scene-object records, and number-amount pairs.
 */
using UnityEngine;

public class ChipsNumbers{
	
		public string numberName;
		public int totalChips;
}
	
	[System.Serializable]
	public class ChipsNumber
	{
		public int onlinePlayersAmount;
		public int myAmount;
		public int totalAmount;
		public GameObject number;
		public TextMesh textMesh;
		public GameObject chip;
		public GameObject chipsRemoveOption;
	}
	
	[System.Serializable]
	public class ChipsOrder{
		public GameObject number;
		public int amount;//amount of chips
	}
