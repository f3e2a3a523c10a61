/*
 * Sends the player to the fishing scene and hands out the catch on return. While the player is
 * inside the trigger, E saves the player and world, then loads the fishing scene. Every frame, any
 * counts left in FishingStaticClass become one rock per asteroid and one metal per gold asteroid.
 * The counts are then zeroed so each catch is given only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FishingTrigger : MonoBehaviour
{
    [Header("Visual Cue")]
    [SerializeField] private GameObject visualCue;

    //Accessible only via code to be sure that player is around
    private bool inRange;
    public GameManager GM;

    private void Awake()
    {
        inRange = false;
        visualCue.SetActive(false);
        // Any inspector value is replaced by the first GameManager found in the scene.
        GM = FindObjectOfType(typeof(GameManager)) as GameManager;
    }

    private void Update()
    {
        if (inRange)
        {
            visualCue.SetActive(true);
            if (Input.GetKeyDown(KeyCode.E))
            {
                GM._player.SavePlayer();
                GM._world.SaveWorld();
                SceneManager.LoadScene("FishingScene");
            }
        }
        else
        {
            visualCue.SetActive(false);
        }
        
        //Give items to player whatever caught
        if(FishingStaticClass.asteroidCount > 0){
            for(var i = 0; i < FishingStaticClass.asteroidCount; i++){
                GM.GiveItem("rock");
            }
            FishingStaticClass.asteroidCount = 0;
        }
        if(FishingStaticClass.goldCount > 0){
            for(var i = 0; i < FishingStaticClass.goldCount; i++){
                GM.GiveItem("metal");
            }
            FishingStaticClass.goldCount = 0;
        }
    }

   

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            inRange = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            inRange = false;
        }
    }
}
