/*
 * Launches a projectile along the launcher's up direction and counts what it hits. Hitting an
 * asteroid or gold asteroid destroys both objects, raises the matching static total and copies
 * both totals into FishingStaticClass. Either a hit or flying above y 5.6 spends one hook.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FishingProjectile : MonoBehaviour
{
    private Rigidbody2D rb2D;
    public Transform launcherUp;
    public FishingHook launcherScript;
    private float speed = 4.0f;
    /// <summary>
    /// Static totals carry across the projectiles of one trip and are copied into FishingStaticClass
    /// for the main scene to read.
    /// </summary>
    public static int asteroids;
    public static int golds;

    public void Start()
    {
        this.rb2D = this.GetComponent<Rigidbody2D>();
        this.launcherUp = GameObject.Find("HookLauncher").GetComponent<Transform>();
        this.rb2D.AddForce(this.launcherUp.up * 100);
        // Looked up at start because projectiles are created at runtime from a prefab.
        this.launcherScript = FindObjectOfType(typeof(FishingHook)) as FishingHook;
    }

    public void Update()
    {
        if(this.transform.position.y > 5.6f){
            Destroy(this.gameObject);
            launcherScript.setHooks(launcherScript.getHooks() - 1);
        }


    }

    private void OnCollisionEnter2D(Collision2D other) {
        if( other.gameObject.CompareTag("Asteroid") || 
            other.gameObject.CompareTag("Gold_Asteroid")) {
            Destroy(other.gameObject);
            Destroy(this.gameObject);
            if(other.gameObject.CompareTag("Asteroid")){
                asteroids++;
            }else if(other.gameObject.CompareTag("Gold_Asteroid")){
                golds++;
            }
            FishingStaticClass.asteroidCount = asteroids;
            FishingStaticClass.goldCount = golds;
            
            launcherScript.setHooks(launcherScript.getHooks() - 1);
        } 
    }
}
