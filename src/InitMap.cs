using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the level being played as the tutorial does (cell centres, walls), puts the player and
/// the target, and spawns the enemies, shuriken launchers and coins its file places.
/// </summary>
public class InitMap : MonoBehaviour
{
    public static InitMap Instance;

    public GameObject player;
    public GameObject target;
    [SerializeField] Transform mapHolder;
    [SerializeField] GameObject wallPrefab;
    [SerializeField] GameObject enemyPrefab;
    [SerializeField] GameObject trapPrefab;
    [SerializeField] GameObject coinPrefab;

    public Level level;
    public Vector2 cellSize;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Clears the previous level and builds this one.
    /// </summary>
    public Level Init(Mode mode, int n)
    {
        for (int i = 0; i < mapHolder.childCount; i++)
        {
            Destroy(mapHolder.GetChild(i).gameObject);
        }
        level = Loadmap.Instance.GetLevel(mode, n);
        cellSize = LevelGenerator.CellSize(level);
        Vector2[,] cellCentres = LevelGenerator.CellCentres(level);
        LevelGenerator.GenerateWall(level, mapHolder, wallPrefab);
        for (int i = 0; i < level.getRow(); i++)
        {
            for (int j = 0; j < level.getCol(); j++)
            {
                char cell = level.cells[i, j];
                int launch = "><^v".IndexOf(cell);
                if (cell == 'P')
                    player.transform.position = cellCentres[i, j];
                else if (cell == 'T')
                    target.transform.position = cellCentres[i, j];
                else if (cell == 'C')
                    Spawn(coinPrefab, cellCentres[i, j]);
                else if (cell == 'E')
                    // EnemyMoving takes the column index first.
                    Spawn(enemyPrefab, cellCentres[i, j]).GetComponent<EnemyMoving>().Init(j, i, cellCentres);
                else if (launch >= 0)
                    Spawn(trapPrefab, cellCentres[i, j]).GetComponent<TrapController>().SetUp(
                        new[] { Vector2.right, Vector2.left, Vector2.up, Vector2.down }[launch], cellSize.x);
            }
        }
        player.GetComponent<CheckStop>().SetRayCastDistance(GetRatio());
        return level;
    }

    GameObject Spawn(GameObject prefab, Vector2 position)
    {
        GameObject obj = Instantiate(prefab, mapHolder);
        obj.transform.position = position;
        obj.transform.localScale = new Vector3(cellSize.x, cellSize.x, 1);
        return obj;
    }

    /// <summary>
    /// Cell width over 4.32: 0.25 for five columns, so CheckStop's rays reach one cell.
    /// </summary>
    public float GetRatio()
    {
        return cellSize.x / 4.32f;
    }

    /// <summary>
    /// The first step of the shortest way through floor cells from position to the target.
    /// </summary>
    public Vector2 GetHintDirection(Vector3 position)
    {
        Vector2[] directions = { Vector2.up, Vector2.down, Vector2.left, Vector2.right };
        // Steps to the target plus one; 0 is not reached yet.
        int[,] steps = new int[level.getRow(), level.getCol()];
        Queue<(int, int)> queue = new Queue<(int, int)>();
        (int, int) goal = Cell(target.transform.position);
        steps[goal.Item1, goal.Item2] = 1;
        queue.Enqueue(goal);
        while (queue.Count > 0)
        {
            var (row, col) = queue.Dequeue();
            foreach (Vector2 d in directions)
            {
                int r = row + (int)d.y, c = col + (int)d.x;
                if (steps[r, c] == 0 && !level.IsWall(r, c))
                {
                    steps[r, c] = steps[row, col] + 1;
                    queue.Enqueue((r, c));
                }
            }
        }
        var (pr, pc) = Cell(position);
        foreach (Vector2 d in directions)
        {
            if (steps[pr + (int)d.y, pc + (int)d.x] == steps[pr, pc] - 1)
                return d;
        }
        return Vector2.zero;
    }

    (int, int) Cell(Vector3 position)
    {
        return ((int)(position.y / cellSize.y), (int)(position.x / cellSize.x));
    }
}
