namespace InterSource
{
    /// <summary>
    /// A frame animation: the frames of each direction in one sprite collection whose sprites are named by their index,
    /// and each frame's anchor offsets. Directions 5 to 7 are drawn mirrored from 3 to 1; an animation with one
    /// direction shows it for all.
    /// </summary>
    public class DisplayAnim
    {
        public int mFrameCount;
        public int mDirCount;
        public VDD mVDD;
        tk2dSpriteCollectionData mCollection;

        public DisplayAnim(tk2dSpriteCollectionData collection, int dirCount, int frameCount)
        {
            mCollection = collection;
            mDirCount = dirCount;
            mFrameCount = frameCount;
            mVDD = new VDD(dirCount * frameCount);
        }

        /// <summary>
        /// The sprite id of a frame, or -1 past the last frame.
        /// </summary>
        public int GetIndex(int dir, int frame)
        {
            if (frame < 0 || frame >= mFrameCount)
            {
                return -1;
            }
            if (mDirCount == 1)
            {
                dir = 0;
            }
            else if (dir >= mDirCount)
            {
                dir = 8 - dir;
            }
            return dir * mFrameCount + frame;
        }

        public tk2dSpriteCollectionData GetGameObjectLocal()
        {
            return mCollection;
        }

        public tk2dSpriteCollectionData GetGameObject()
        {
            return mCollection;
        }
    }
}
