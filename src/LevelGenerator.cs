using UnityEngine;

/// <summary>
/// Lays a level on the 5.4 by 7.0 world-unit board, cells split evenly as in the tutorial.
/// </summary>
public static class LevelGenerator
{
    /// <summary>
    /// Centre of cell [row, col]; row 0, column 0 sits half a cell in from the origin.
    /// </summary>
    public static Vector2[,] CellCentres(Level level)
    {
        float width = 5.4f / level.getCol();
        float height = 7.0f / level.getRow();
        Vector2[,] centres = new Vector2[level.getRow(), level.getCol()];
        for (int i = 0; i < level.getRow(); i++)
        {
            for (int j = 0; j < level.getCol(); j++)
            {
                centres[i, j] = new Vector2(width / 2 + j * width, height / 2 + i * height);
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
        for (int i = 0; i < level.getRow(); i++)
        {
            for (int j = 0; j < level.getCol(); j++)
            {
                if (level.IsWall(i, j))
                {
                    GameObject wall = Object.Instantiate(wallPrefab, holder);
                    wall.transform.position = centres[i, j];
                    wall.transform.localScale = new Vector3(5.4f / level.getCol(), 7.0f / level.getRow(), 1);
                }
            }
        }
    }
}
