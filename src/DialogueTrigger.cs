/*
 * Shows a cue while the player is inside this trigger collider and no dialogue is playing.
 * Pressing E then hands this trigger's Ink JSON to the shared DialogueManager. Only colliders
 * tagged Player set or clear the range flag.
 */
using UnityEngine;

public class DialogueTrigger : MonoBehaviour
{
    [Header("Visual Cue")]
    [SerializeField] private GameObject VisualCue;

    [Header("Ink JSON")]
    [SerializeField] private TextAsset inkJSON;

    //Accessible only via code to be sure that player is around
    private bool inRange;

    private void Awake() 
    {
        inRange = false;
        VisualCue.SetActive(false);
    }

    private void Update() 
    {
        // Hiding the cue during dialogue also stops E from restarting a story that is already
        // running.
        if (inRange && !DialogueManager.GetInstance().dialogueIsPlaying)
        {
            VisualCue.SetActive(true);
            if (Input.GetKeyDown(KeyCode.E) )
            {
                DialogueManager.GetInstance().EnterDialogue(inkJSON);
            }
        } else {
            VisualCue.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            inRange = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            inRange = false;
        }
    }
}
