using UnityEngine;

/// <summary>
/// A launcher on a wall cell. Its one shuriken flies out along the direction and is launched
/// again a moment after it vanishes.
/// </summary>
public class TrapController : MonoBehaviour
{
    [SerializeField] ShurikenController shuriken;
    [SerializeField] float speed = 1.5f;
    [SerializeField] float relaunchDelay = 1f;

    public void SetUp(Vector2 direction, float scale)
    {
        shuriken.SetUp(speed, direction, Vector3.zero, scale, this);
        shuriken.Active();
    }

    public void OnShurikenDestroyed()
    {
        Invoke("Launch", relaunchDelay);
    }

    void Launch()
    {
        shuriken.Active();
    }
}
