using UnityEngine;

/// <summary>
/// Lays a level on the 5.4 by 7.0 world-unit board, cells split evenly as in the tutorial.
/// </summary>
public static class LevelGenerator
{
    /// <summary>
    /// Width and height of one cell.
    /// </summary>
    public static Vector2 CellSize(Level level)
    {
        return new Vector2(5.4f / level.getCol(), 7.0f / level.getRow());
    }

    /// <summary>
    /// Centre of cell [row, col]; row 0, column 0 sits half a cell in from the origin.
    /// </summary>
    public static Vector2[,] CellCentres(Level level)
    {
        Vector2 size = CellSize(level);
        Vector2[,] centres = new Vector2[level.getRow(), level.getCol()];
        for (int i = 0; i < level.getRow(); i++)
        {
            for (int j = 0; j < level.getCol(); j++)
            {
                centres[i, j] = new Vector2(size.x / 2 + j * size.x, size.y / 2 + i * size.y);
            }
        }
        return centres;
    }

    /// <summary>
    /// Puts a wall from the prefab (layer 8, box collider) on each wall cell, scaled to the cell.
    /// </summary>
    public static void GenerateWall(Level level, Transform holder, GameObject wallPrefab)
    {
        Vector2[,] centres = CellCentres(level);
        Vector2 size = CellSize(level);
        for (int i = 0; i < level.getRow(); i++)
        {
            for (int j = 0; j < level.getCol(); j++)
            {
                if (level.IsWall(i, j))
                {
                    GameObject wall = Object.Instantiate(wallPrefab, holder);
                    wall.transform.position = centres[i, j];
                    wall.transform.localScale = new Vector3(size.x, size.y, 1);
                }
            }
        }
    }
}
