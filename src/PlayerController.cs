using UnityEngine;

public class PlayerController : MonoBehaviour
{
    // Kept outside the player, which is hidden while the effect plays.
    [SerializeField] ParticleSystem deathEffect;

    public void Die()
    {
        deathEffect.transform.position = transform.position;
        deathEffect.Play();
    }
}
