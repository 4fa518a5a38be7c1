/*
 * Character asset, creatable from the editor's Create menu, that adds a prefab reference.
 */
using UnityEngine;

[CreateAssetMenu]
[System.Serializable]
public class SwingCharacter : Character{
	public GameObject characterPrefab;
}
