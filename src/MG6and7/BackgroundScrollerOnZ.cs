/*
 * Scrolls background layers along z at the player's speed and wraps each layer back so that a
 * repeating tile looks endless. Start calls Initiate on every layer to record its origin and tile
 * size. Update then moves each layer by the negated PlayerController speed while isActive is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MG6and7
{
    public class BackgroundScrollerOnZ : MonoBehaviour
    {
        [Serializable]
        public class BackgroundParams
        {
            [SerializeField]
            private Transform spritesParent;
            public float tileSizeZ;

            private float minimumZPosition;
            private float maximumZPosition;

            private Vector3 originPositionParent;


            public void Initiate()
            {
                originPositionParent = Position;
                
                // A zero tile size is taken from the first child's sprite bounds in z. The wrap
                // range is one tile on either side of the origin.
                if (tileSizeZ == 0)
                {
                    SpriteRenderer sprite = spritesParent.GetChild(0).GetComponent<SpriteRenderer>();
                    tileSizeZ = sprite.bounds.size.z;
                }
                    
                maximumZPosition = originPositionParent.z + tileSizeZ;
                minimumZPosition = originPositionParent.z - tileSizeZ;
                
            }

            public Vector3 Position
            {
                get
                {
                    return spritesParent.localPosition;
                }

                set
                {
                    spritesParent.localPosition = value;
                }
            }

            public void ScrollUpdate(float globalScrollSpeed)
            {
                Vector3 currPos = Position;
                currPos.z += globalScrollSpeed * Time.deltaTime;

                // Outside that range, the offset from the origin is reduced modulo the tile size.
                // With origin 0 and tile 10, z = -10.5 becomes -0.5, which looks the same. A tile
                // size of zero or less turns wrapping off.
                if (tileSizeZ > 0)
                    if (currPos.z < minimumZPosition || currPos.z > maximumZPosition)
                        currPos.z = originPositionParent.z + (currPos.z - originPositionParent.z) % tileSizeZ;
                Position = currPos;
            }
        }
        public List<BackgroundParams> BGLayer = new List<BackgroundParams>();
        private bool isActive = true;
        
        private void Start()
        {
            foreach (var bgParams in BGLayer)
            {
                bgParams.Initiate();
            }
        }

        private void Update()
        {
            if(!isActive)
            {
                return;
            }
            
            for (int i = 0; i < BGLayer.Count; i++)
                BGLayer[i].ScrollUpdate(-PlayerController.Instance.GetCurrSpeed() );
        }
    }
}
