/*
 * A door decoration that toggles between open and closed on DoAction. Opening swaps in the open
 * sprite and turns off its box collider so it no longer blocks. A locked door opens only when the
 * player's selected item has the name in keyName, and closing never needs the key.
 */
using UnityEngine;

public class DoorDecoMeta : DecorationMeta
{
    public Sprite closedSprite;
    public Sprite openSprite;

    public bool isOpen;
    public bool isLocked;

    public string keyName;

    public override void DoAction()
    {
        if(isOpen)
        {
            isOpen = false;
            this.gameObject.GetComponent<SpriteRenderer>().sprite = closedSprite;
            this.gameObject.GetComponent<BoxCollider2D>().enabled = true;
        }else{
            if(isLocked)
            {
                // With nothing selected the door stays shut.
                if(gameManager.GetPlayerSelectedItem()?.name == keyName)
                {
                    isOpen = true;
                    this.gameObject.GetComponent<SpriteRenderer>().sprite = openSprite;
                    this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                }
            }else{
                isOpen = true;
                this.gameObject.GetComponent<SpriteRenderer>().sprite = openSprite;
                this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }
}
