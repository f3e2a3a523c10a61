/*
 * Spawns initAsteroids asteroids once at start, each at a random point to the left of view.
 */
using UnityEngine;

public class FishingGenerator : MonoBehaviour
{

    public GameObject prefabAsteroid;
    public GameObject prefabGoldAsteroid;
    public int initAsteroids;

    private int goldAsteroidChance;
    private Vector3 posAsteroid;

    private void Start() {
        for(int i = 0; i < initAsteroids; i++) {
            this.posAsteroid = new Vector3(Random.Range(-30, -11), Random.Range(-1.5f, 4.1f), 0);
            // The integer Range excludes 100, so values 0 to 14 out of 0 to 99 make gold: a 15
            // percent chance per asteroid.
            this.goldAsteroidChance = Random.Range(0, 100);
            if(this.goldAsteroidChance < 15) {
                Instantiate(this.prefabGoldAsteroid, this.posAsteroid, Quaternion.identity);
            } else {
                Instantiate(this.prefabAsteroid, this.posAsteroid, Quaternion.identity);
            }
        }
    }

    void Update()
    {
        
    }
}
