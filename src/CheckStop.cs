/*
 * Probes for walls with four axis-aligned 2D rays each frame and keeps one flag per side. IsStop
 * and IsAllowHint classify the surroundings from the flags set by the latest Update.
 * SetRayCastDistance sets how far the rays reach.
 */
using UnityEngine;

public class CheckStop : MonoBehaviour
{
    public bool isLeft, isRight, isUpper, isLower;
    public LayerMask wallLayer;
    private bool isChecking;
    private float distance = 0.7f;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A RaycastHit2D converts to true only when it hit a collider, so each flag means a
        // wallLayer collider lies within distance on that side.
        isLeft = Physics2D.Raycast(transform.position, Vector2.left, distance, wallLayer);
        isRight = Physics2D.Raycast(transform.position, Vector2.right, distance, wallLayer);
        isUpper = Physics2D.Raycast(transform.position, Vector2.up, distance, wallLayer);
        isLower = Physics2D.Raycast(transform.position, Vector2.down, distance, wallLayer);
        Debug.DrawRay(transform.position, new Vector2(distance, 0), Color.red);
        Debug.DrawRay(transform.position, new Vector2(-distance, 0), Color.red);
        Debug.DrawRay(transform.position, new Vector2(0, distance), Color.red);
        Debug.DrawRay(transform.position, new Vector2(0, -distance), Color.red);

    }

    public bool IsStop()
    {
        // True when 0, 1 or 3 of the four sides are walled, and false for exactly 2 or all 4. For
        // example, left and right walled gives false.
        if ((!isLeft && !isRight && !isUpper) ||
            (!isLeft && !isRight && !isLower) ||
            (!isRight && !isUpper && !isLower) ||
            (!isLeft && !isUpper && !isLower) ||
            (!isLeft && isRight && isUpper && isLower) ||
            (isLeft && !isRight && isUpper && isLower) ||
            (isLeft && isRight && !isUpper && isLower) ||
            (isLeft && isRight && isUpper && !isLower))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Matches only the first four IsStop cases: true when at most one side is walled.
    /// </summary>
    public bool IsAllowHint()
    {
        if ((!isLeft && !isRight && !isUpper) ||
            (!isLeft && !isRight && !isLower) ||
            (!isRight && !isUpper && !isLower) ||
            (!isLeft && !isUpper && !isLower))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void SetRayCastDistance(float ratio)
    {
        // Resetting to 0.7 before scaling keeps repeated calls from compounding. A ratio of 0.25
        // gives 0.7, and 0.5 gives 1.4.
        distance = 0.7f;
        distance *= (ratio * 4);
    }

}
