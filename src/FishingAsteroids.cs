/*
 * Gives an asteroid one random rightward push with no gravity or drag. Once it passes x 10.3 it
 * reappears at a random point with x from -30 to -12, keeping its speed.
 */
using UnityEngine;

public class FishingAsteroids : MonoBehaviour
{
    private Rigidbody2D rb2D;

    private void Start() {
        this.rb2D = GetComponent<Rigidbody2D>();
        this.rb2D.gravityScale = 0;
        this.rb2D.drag = 0;
        this.rb2D.AddForce(this.transform.right * Random.Range(30, 50));
    }

    private void Update() {
        if(this.transform.position.x >= 10.3f) {
            this.transform.position = new Vector3(Random.Range(-30, -11), Random.Range(-1.5f, 3.3f), 0);
        }
    }
}
