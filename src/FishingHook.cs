/*
 * Aims the launcher at the mouse and fires a projectile on each left click. The trip ends by
 * loading the main scene on Escape or once maxHooks reaches zero. Projectiles spend hooks through
 * setHooks and getHooks, and the static catch totals are zeroed when the trip starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FishingHook : MonoBehaviour
{
    public float speed = 2.0f;
    public GameObject prefabProjectile;
    private Vector2 direction;
    private float angle;
    public float maxAngle = 50f;
    private Quaternion rotation;
    public int maxHooks = 3;

    public AudioSource fireSound;

    void Start()
    {
        // Each trip counts its catch from zero, so an earlier trip's catch is not handed out again.
        FishingProjectile.asteroids = 0;
        FishingProjectile.golds = 0;
    }

    void Update()
    {
        this.StartCoroutine("rotateHook");
        if (Input.GetMouseButtonDown(0))
        {
            Instantiate(this.prefabProjectile, this.transform.position, Quaternion.identity);
            //Audio
            fireSound.Play();
            if(GameObject.Find("Hook")){
                this.StopCoroutine("rotateHook");
            }
        }else if(Input.GetKeyDown(KeyCode.Escape) || maxHooks <= 0){
            SceneManager.LoadScene("GameEngine");
        }
    }

    void rotateHook()
    {
        this.direction = Camera.main.ScreenToWorldPoint(Input.mousePosition) - this.transform.position;
        // Atan2 measures from +x, and subtracting 90 measures from straight up. A mouse directly
        // above gives 0 and one to the right gives -90, then the angle is clamped to ±maxAngle
        // (±50 by default).
        this.angle = Mathf.Atan2(this.direction.y, this.direction.x) * Mathf.Rad2Deg - 90;
        if(angle > maxAngle){
            angle = maxAngle;
        }else if(angle < -1f*maxAngle){
            angle = -maxAngle;
        }
        this.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        // Slerp covers only part of the gap each frame, so the launcher eases toward the aim at a
        // rate set by speed.
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, rotation, speed * Time.deltaTime);
    }

    //Speed setter
    public void setSpeed(float speed) {
        this.speed = speed;
    }

    //Max angle setter
    public void setAngle(float maxAngle) {
        this.maxAngle = maxAngle;
    }

    public void setHooks(int maxHooks) {
        this.maxHooks = maxHooks;
    }

    public int getHooks() {
        return this.maxHooks;
    }
}
