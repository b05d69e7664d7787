/// <summary>
/// Steps on the tile map by direction: 0 up, 1 up-right, 2 right, 3 down-right, 4 down, 5 down-left, 6 left, 7 up-left;
/// map y grows downward.
/// </summary>
public class ToolsDirHelper
{
    static readonly int[] DX = { 0, 1, 1, 1, 0, -1, -1, -1 };
    static readonly int[] DY = { -1, -1, 0, 1, 1, 1, 0, -1 };

    public static int NextX(int x, int dir)
    {
        return x + DX[dir];
    }

    public static int NextY(int y, int dir)
    {
        return y + DY[dir];
    }
}
