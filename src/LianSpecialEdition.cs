/*
 * Marks a liana as cut, so Scene12Controller starts its cut only once.
 */
using UnityEngine;

public class LianSpecialEdition : MonoBehaviour {
	public bool isCutted;
}
