/// <summary>
/// A level's grid; row 0 is the bottom row. '#' wall, '.' floor, 'P' start, 'T' target, 'C' coin,
/// 'E' enemy, and '&gt;' '&lt;' '^' 'v' walls that launch a shuriken that way.
/// </summary>
public class Level
{
    public char[,] cells;
    // Seconds of a Time level; 0 for the others.
    public int time;

    public int getRow()
    {
        return cells.GetLength(0);
    }

    public int getCol()
    {
        return cells.GetLength(1);
    }

    public bool IsWall(int row, int col)
    {
        return "#<>^v".IndexOf(cells[row, col]) >= 0;
    }
}
