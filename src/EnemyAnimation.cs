/*
 * Picks one of three two-frame sprite pairs at random on start, then switches the renderer between
 * the pair's frames every 0.3 s, restarting the cycle each time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAnimation : MonoBehaviour
{
    public Sprite[] enemySprites;
    SpriteRenderer mySprite;

    // Use this for initialization
    void Start()
    {
        mySprite = GetComponent<SpriteRenderer>();
        // Gives 0, 2 or 4, so enemySprites needs at least six sprites.
        int ran = Random.Range(0, 3);
        StartCoroutine(AnimCo(ran * 2));
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator AnimCo(int index)
    {
        mySprite.sprite = enemySprites[index];
        yield return new WaitForSeconds(0.3f);
        mySprite.sprite = enemySprites[index + 1];
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(AnimCo(index));
    }

}
