/*
 * Moves an enemy cell by cell across a grid of world points, choosing a random open direction
 * after each step, and catches the player on contact. Init stores the grid and starting cell, sets
 * up the CheckStop wall probes and schedules the first Move. Each MoveTo method starts a glide to
 * the neighbouring cell, and the end of the glide calls Move again. This loop stops once isMoving
 * is set or the player has won.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyMoving : MonoBehaviour
{
    public Vector3 startPos;
    /// <summary>
    /// Indexed [col, row]: left and right moves change row, up and low moves change col.
    /// </summary>
    private Vector2[,] movingPoints;
    public int currentRow, currentCol;
    /// <summary>
    /// Holds the last direction taken, as "left", "right", "up" or "low", and is used to forbid
    /// reversing.
    /// </summary>
    string state;

    CheckStop checkStop;

    Moving moving;
    bool isMoving;
    private bool isWin;
    private bool isPause;

    // Use this for initialization
    void Start()
    {

    }

    void Move()
    {
        if (moving == null)
            moving = FindObjectOfType<Moving>();
        // isMoving is set only when this enemy catches the player, so from then on no further
        // steps are taken.
        if (isMoving || moving.isWin)
        {
            return;
        }
        // With int arguments the upper bound 5 is excluded, so the direction is 1 to 4.
        switch (Random.RandomRange(1, 5))
        {
            case 1:
                if (!checkStop.isLeft)
                {
                    // A blocked or reversing choice retries through Invoke, which finds Move by
                    // name, so renaming Move breaks the retry. Reversing out of a rightward move
                    // is allowed only when up, low and right are all walled, which is a dead end.
                    if (state != "right" || (state == "right" && checkStop.isUpper && checkStop.isLower && checkStop.isRight))
                    {
                        MoveToLeft();
                    }
                    else
                    {
                        Invoke("Move", 0.01f);
                    }

                }
                else
                {
                    Invoke("Move", 0.01f);
                }

                break;
            case 2:
                if (!checkStop.isRight)
                {
                    if (state != "left" || (state == "left" && checkStop.isUpper && checkStop.isLower && checkStop.isLeft))
                    {

                        MoveToRight();

                    }
                    else
                    {
                        Invoke("Move", 0.01f);
                    }
                }
                else
                {
                    Invoke("Move", 0.01f);
                }


                break;
            case 3:
                if (!checkStop.isUpper)
                {
                    if (state != "low" || (state == "low" && checkStop.isRight && checkStop.isLeft && checkStop.isLower))
                    {
                        MoveToUp();

                    }
                    else
                    {
                        Invoke("Move", 0.01f);
                    }
                }
                else
                {
                    Invoke("Move", 0.01f);
                }
                break;
            case 4:
                if (!checkStop.isLower)
                {
                    if (state != "up" || (state == "up" && checkStop.isRight && checkStop.isLeft && checkStop.isUpper))
                    {
                        MoveToLow();

                    }
                    else
                    {
                        Invoke("Move", 0.01f);
                    }
                }
                else
                {
                    Invoke("Move", 0.01f);
                }

                break;

        }
    }

    private void MoveToLeft()
    {
        state = "left";
        // The grid indices change right after the coroutine starts, so during the glide they
        // already name the target cell.
        StartCoroutine(MoveObject(movingPoints[currentCol, currentRow], movingPoints[currentCol, currentRow - 1], 1));
        currentRow -= 1;

    }

    private void MoveToRight()
    {
        state = "right";
        StartCoroutine(MoveObject(movingPoints[currentCol, currentRow], movingPoints[currentCol, currentRow + 1], 1));
        currentRow += 1;
    }

    private void MoveToUp()
    {
        state = "up";
        StartCoroutine(MoveObject(movingPoints[currentCol, currentRow], movingPoints[currentCol + 1, currentRow], 1));
        currentCol += 1;
    }

    private void MoveToLow()
    {
        state = "low";
        StartCoroutine(MoveObject(movingPoints[currentCol, currentRow], movingPoints[currentCol - 1, currentRow], 1));
        currentCol -= 1;
    }

    public void Init(int currentRow, int currentCol, Vector2[,] movingPoints)
    {
        this.currentCol = currentCol;
        this.currentRow = currentRow;
        this.movingPoints = movingPoints;
        startPos = movingPoints[currentCol, currentRow];
        checkStop = GetComponent<CheckStop>();
        // Sets the ray length from the map ratio before the first Move reads the wall flags.
        checkStop.SetRayCastDistance(InitMap.Instance.GetRatio());
        if (moving == null)
            moving = FindObjectOfType<Moving>();
        // The 0.3 s delay leaves CheckStop several frames of Update to fill its flags before the
        // first direction is chosen.
        Invoke("Move", 0.3f);
    }

    IEnumerator MoveObject(Vector3 source, Vector3 target, float points)
    {
        float startTime = Time.time;
        // points scales the duration, and every caller passes 1, giving 0.5 s per cell.
        float duration = 0.5f * points;
        while (Time.time < startTime + duration)
        {
            gameObject.transform.position = Vector3.Lerp(source, target, (Time.time - startTime) / duration);
            yield return null;
        }
        // Snapping to target covers whatever the last Lerp frame left short, then Move chains the
        // next step.
        gameObject.transform.position = target;
        Move();

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("player") && !collision.gameObject.GetComponent<Moving>().isWin)
        {
            // The sound plays only on the first catch, since isMoving is set true just below and
            // is not cleared here.
            if (!isMoving)
            {
                SoundManager.Instance.PlaySFX(SFX.monster);
            }
            GameDataController.Instance.isPause = true;
            isMoving = true;
            collision.gameObject.GetComponent<Moving>().isMoving = false;
            collision.gameObject.GetComponent<PlayerController>().Die();
            GameDataController.Instance.Player.SetActive(false);
            // Replay runs 0.5 s later, through Invoke by method name.
            Invoke("ResetGame", 0.5f);
        }
    }

    void ResetGame()
    {

        GameDataController.Instance.Player.SetActive(true);
        GameDataController.Instance.Replay();
    }


}
