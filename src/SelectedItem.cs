using UnityEngine;

/// <summary>
/// Moves the carried item icon to follow the mouse, shifted right by offset.
/// </summary>
public class SelectedItem : MonoBehaviour
{
    public float offset;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Update runs only on enabled components, so this check is always true here.
        if (enabled)
        {
            // Uses the old Input class for the mouse position, in screen coordinates.
            transform.position = new Vector2(Input.mousePosition[0] + offset, Input.mousePosition[1]);
        }
    }

}
