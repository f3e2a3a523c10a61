/*
 * Plays Ink stories in a dialogue panel through one static instance that triggers reach via
 * GetInstance. EnterDialogue builds the story from the JSON asset and shows the first line. After
 * that, a left click advances it only while no choices are open, and a choice button's MakeChoice
 * picks a branch and continues. Each step writes the text, shows one button per choice and applies
 * speaker tags. When the story cannot continue, the panel is hidden and dialogueIsPlaying turns
 * false, which triggers read to decide whether to show their cue.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Ink.Runtime;

public class DialogueManager : MonoBehaviour
{
    private static DialogueManager instance;

    [Header("Dialogue UI")]
    [SerializeField] private GameObject dialoguePanel;
    [SerializeField] private TextMeshProUGUI dialogueText;
    [SerializeField] private TextMeshProUGUI displayNameText;

    [Header("Choices UI")]
    [SerializeField] private GameObject[] choices;
    private TextMeshProUGUI[] choicesText;

    public bool dialogueIsPlaying {get; private set;}
    private Story currentStory;

    private const string SPEAKER_TAG = "speaker";
    private const string PORTRAIT_TAG = "portrait";

    private void Awake() 
    {
        // A second instance only logs a warning; the last one to wake replaces the static
        // reference.
        if(instance != null)
        {
            Debug.LogWarning("Found more than one DialogueManager instance!");
        }
        instance = this;
    }

    public static DialogueManager GetInstance()
    {
        return instance;
    }

    private void Update()
    {
        if(!dialogueIsPlaying)
        {
            return;
        }

        // Clicks are ignored while choices are shown, so the player must pick one through
        // MakeChoice.
        if(currentStory.currentChoices.Count == 0 && Input.GetMouseButtonDown(0))
        {
            ContinueStory();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        dialogueIsPlaying = false;
        dialoguePanel.SetActive(false);

        // Caches each button's text component at the same index as its button, so DisplayChoices
        // can fill them by position.
        choicesText = new TextMeshProUGUI[choices.Length];
        int index = 0;
        foreach(GameObject choice in choices)
        {
            choicesText[index] = choice.GetComponentInChildren<TextMeshProUGUI>();
            index++;
        }
    }

    public void EnterDialogue(TextAsset inkJSON)
    {
        currentStory = new Story(inkJSON.text);
        dialogueIsPlaying = true;
        dialoguePanel.SetActive(true);

        ContinueStory();
    }

    private void exitDialogue()
    {
        dialogueIsPlaying = false;
        dialoguePanel.SetActive(false);

        //Fix issue where text would "peak" onto next talk
        dialogueText.text = "";
    }

    private void ContinueStory()
    {
        // Continue returns the next line and refreshes currentChoices and currentTags, so choices
        // and tags are handled after it.
        if(currentStory.canContinue)
        {
            dialogueText.text = currentStory.Continue();

            DisplayChoices();

            HandleTags(currentStory.currentTags);
        }else{
            exitDialogue();
        }
    }

    private void HandleTags(List<string> currentTags)
    {
        foreach(string tag in currentTags)
        {
            // A tag without exactly one ':' is logged, and one with no ':' is skipped; extra parts
            // after the second are ignored.
            string[] splitTag = tag.Split(':');
            if(splitTag.Length != 2)
            {
                Debug.LogError("Error with tag parsing");
                if(splitTag.Length < 2) continue;
            }
            string tagKey = splitTag[0].Trim();
            string tagValue = splitTag[1].Trim();

            switch(tagKey)
            {
                case SPEAKER_TAG:
                    displayNameText.text = tagValue;
                    break;
                case PORTRAIT_TAG:
                    break;
                default:
                    Debug.LogWarning("Tag came in but is not being handled/isn't recognized");
                    break;
            }
        }
    }

    private void DisplayChoices()
    {
        List<Choice> currentChoices = currentStory.currentChoices;

        int index = 0;

        foreach(Choice choice in currentChoices)
        {
            // The story must offer no more choices than there are buttons, since index walks the
            // choices straight into the arrays.
            choices[index].gameObject.SetActive(true);     
            choicesText[index].text = choice.text;
            index++;
        }

        // Buttons past the last choice are hidden, so with zero choices every button is hidden.
        for(int i = index; i < choices.Length; i++)
        {
            choices[i].gameObject.SetActive(false);
        }
    }

    public void MakeChoice(int choiceIndex)
    {
        currentStory.ChooseChoiceIndex(choiceIndex);
        ContinueStory();
    }
}
