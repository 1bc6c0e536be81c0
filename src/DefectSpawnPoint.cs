/*
 * Unity component holding an order-in-layer value and a free flag.
 */
using UnityEngine;

public class DefectSpawnPoint : MonoBehaviour
{
    public int orderInLayer = 0;

    /// <summary>
    /// Starts true; nothing in this class changes it.
    /// </summary>
    public bool isFree = true;
}
