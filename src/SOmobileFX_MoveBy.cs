using UnityEngine;

public class SOmobileFX_MoveBy : SOmobileFX_Abstract
{
    public Vector3 moveby;

    // Update is called once per frame
    void Update()
    {
        // Multiplying by deltaTime makes moveby an offset per second in local space.
        singleTransform.Translate(moveby * Time.deltaTime);

    }
}
