/*
 * Keeps a pool of river obstacles built from this object's children. While the airplane is on the
 * water, it activates one every spawnDelay seconds on a random spawn line. When every pooled
 * obstacle is active, it clones a random one under this transform and adds the clone to the pool,
 * so the pool only grows.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MG6and7
{
    public class ObstaclesSpawner : MonoBehaviour
    {
        public Transform[] spawnLines;
        private List<ObstaclesOnRiver> obstaclesArray = new List<ObstaclesOnRiver>();

        private float timeNextSpawn;
        public float spawnDelay = 3;
        
        private void Awake()
        {
            // Every child must carry ObstaclesOnRiver, because both activation paths call into the
            // components in this list.
            foreach (Transform obstacle in transform)
            {
                obstaclesArray.Add(obstacle.GetComponent<ObstaclesOnRiver>());
            }
        }

        private void Update()
        {
            // timeNextSpawn starts at 0, so the first obstacle appears in the first frame on the
            // water.
            if(PlayerController.Instance.IsAirplaneOnWater && timeNextSpawn < Time.time)
            {
                timeNextSpawn = Time.time + spawnDelay;
                ActivateOne();
            }
        }
        
        private void ActivateOne()
        {
            List<ObstaclesOnRiver> disactiveObstacles = new List<ObstaclesOnRiver>();
            
            foreach (var obj in obstaclesArray)
            {
                if(!obj.IsActive)
                {
                    disactiveObstacles.Add(obj);
                }
            }

            if(disactiveObstacles.Count == 0)//If all the obstacles are already from the pool 
            {
                GameObject obstacle = Instantiate(obstaclesArray[Random.Range(0, obstaclesArray.Count)].gameObject, transform);
                ObstaclesOnRiver obstaclesOnRiver= obstacle.GetComponent<ObstaclesOnRiver>();

                obstaclesOnRiver.Activate(GetRandomSpawnLine());
                obstaclesArray.Add(obstaclesOnRiver);
            }
            else
            {
                disactiveObstacles[Random.Range(0, disactiveObstacles.Count)].Activate(GetRandomSpawnLine());
            }
        }

        private Transform GetRandomSpawnLine()
        {
            return spawnLines[Random.Range(0, spawnLines.Length)];
        }
    }
}
