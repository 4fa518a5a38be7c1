// Stand-in for NGUI's UILabel, which cannot be had here: a label that holds its text.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}
