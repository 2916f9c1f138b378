using UnityEngine;

public class Freegif : MonoBehaviour
{
    public bool isActive;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("player") && !isActive)
        {
            // isActive blocks collection. A pickup adds 10 coins and is then destroyed.
            GameDataController.Instance.AddCoinInLevel(10);
            SoundManager.Instance.PlaySFX(SFX.buttonPlay);
            Destroy(gameObject);
        }
    }
}
