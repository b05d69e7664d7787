/// <summary>
/// The anchor offsets of an animation's frames, in pixels, by frame id.
/// </summary>
public class VDD
{
    public int[] mPX;
    public int[] mPY;

    public VDD(int count)
    {
        mPX = new int[count];
        mPY = new int[count];
    }

    public int getPX(int id)
    {
        return mPX[id];
    }

    public int getPy(int id)
    {
        return mPY[id];
    }
}
