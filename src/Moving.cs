using System.Collections;
using UnityEngine;

/// <summary>
/// The player's swipe movement: slides cell by cell while the side is open, following corners,
/// until CheckStop reports a stop or the target is reached.
/// </summary>
public class Moving : MonoBehaviour
{
    public bool isWin;
    public bool isMoving;

    CheckStop checkStop;
    Vector3 startPos;

    private void Awake()
    {
        checkStop = GetComponent<CheckStop>();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            startPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        if (!Input.GetMouseButton(0) || isMoving || isWin || GameDataController.Instance.isPause)
        {
            return;
        }
        // Read as in the tutorial: a drag over 0.2 units, by the quadrant of its angle from up.
        Vector3 currMove = Camera.main.ScreenToWorldPoint(Input.mousePosition) - startPos;
        if (Vector3.Magnitude(currMove) > 0.2f)
        {
            var angle = Vector3.Angle(currMove, Vector3.up);
            if (currMove.x < 0) angle *= -1;

            if (angle > -45 && angle <= 45) Move(Vector2.up);
            else if (angle > 45 && angle <= 135) Move(Vector2.right);
            else if (angle <= -45 && angle > -135) Move(Vector2.left);
            else Move(Vector2.down);
        }
    }

    public void Move(Vector2 direction)
    {
        if (IsOpen(direction))
        {
            SoundManager.Instance.PlaySFX(SFX.swipe);
            StartCoroutine(Slide(direction));
        }
    }

    bool IsOpen(Vector2 d)
    {
        return d.x < 0 ? !checkStop.isLeft : d.x > 0 ? !checkStop.isRight : d.y > 0 ? !checkStop.isUpper : !checkStop.isLower;
    }

    IEnumerator Slide(Vector2 direction)
    {
        isMoving = true;
        Vector2 cell = InitMap.Instance.cellSize;
        while (true)
        {
            Vector3 source = transform.position;
            Vector3 target = source + new Vector3(direction.x * cell.x, direction.y * cell.y);
            float startTime = Time.time;
            float duration = 0.1f;
            while (Time.time < startTime + duration)
            {
                transform.position = Vector3.Lerp(source, target, (Time.time - startTime) / duration);
                yield return null;
            }
            transform.position = target;
            // One frame lets CheckStop cast its rays from the new cell.
            yield return null;
            if ((InitMap.Instance.target.transform.position - transform.position).magnitude < 0.01f)
            {
                isMoving = false;
                isWin = true;
                GameDataController.Instance.Win();
                yield break;
            }
            if (checkStop.IsStop())
            {
                break;
            }
            // In a corner the way on is the open side across the direction.
            if (!IsOpen(direction))
            {
                Vector2 turn = new Vector2(direction.y, direction.x);
                direction = IsOpen(turn) ? turn : -turn;
            }
        }
        isMoving = false;
    }
}
