/*
 * Drives one trap projectile. It starts hidden, is placed by SetUp and launched by Active, then
 * moves and spins on each unpaused frame. On hitting layer 8 or the player it hides itself and
 * reports to its TrapController, and a player hit also kills the player.
 */
using UnityEngine;

public class ShurikenController : MonoBehaviour
{
    private float speed;
    private Vector3 direction;
    private Vector3 startPos;
    Vector3 rotateVel;

    Transform _transform;

    private TrapController tc;

    private float timer;
    // Use this for initialization
    private void Awake()
    {
        _transform = transform;
        rotateVel = new Vector3(0, 0, -10);
        Deactive();
    }

    private void Deactive()
    {
        gameObject.active = false;
    }

    public void Active()
    {
        timer = 0;
        gameObject.active = true;
        _transform.localPosition = startPos;
    }

    public void SetUp(float speed, Vector2 direction, Vector3 startPos, float scale, TrapController tc)
    {
        this.speed = speed;
        this.startPos = startPos;
        // Shifts the launch point half a scale along direction. For example, startPos (2,3),
        // direction (1,0) and scale 0.5 give (2.25,3).
        this.startPos.x += direction.x * scale / 2;
        this.startPos.y += direction.y * scale / 2;
        _transform.localScale = new Vector3(scale, scale, scale);
        this.direction = direction;
        this.tc = tc;
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameDataController.Instance.isPause)
        {
            timer += Time.deltaTime;
            // Movement is per frame, not scaled by Time.deltaTime: speed/30 units along direction
            // each frame, plus a 10° clockwise turn.
            _transform.localPosition += direction * speed / 30;
            _transform.localEulerAngles += rotateVel;

        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Layer 8 hits count only after 0.3 s of unpaused flight, because timer does not advance
        // while paused.
        if (timer > 0.3f && collision.gameObject.layer == 8)
        {
            Deactive();
            tc.OnShurikenDestroyed();
        }
        if (collision.gameObject.CompareTag("player"))
        {
            Deactive();
            SoundManager.Instance.PlaySFX(SFX.monster);
            tc.OnShurikenDestroyed();
            GameDataController.Instance.isPause = true;
            collision.gameObject.GetComponent<Moving>().isMoving = false;
            collision.gameObject.GetComponent<PlayerController>().Die();
            GameDataController.Instance.Player.SetActive(false);
            Invoke("ResetGame", 0.5f);
        }
    }
    void ResetGame()
    {
        GameDataController.Instance.Player.SetActive(true);
        GameDataController.Instance.Replay();
    }
}
