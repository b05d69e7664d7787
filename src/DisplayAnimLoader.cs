using System.Collections.Generic;
using InterSource;

/// <summary>
/// Loads the frame animations by path ("e/&lt;effect&gt;/&lt;part&gt;" for effects, a dress part's folder for bodies).
/// Animations are art, which is not shipped: each is a blank collection of FRAMES frames in 5 directions, or in one
/// when flag is set (level-up and mount launch, which look the same whichever way the character faces).
/// </summary>
public class DisplayAnimLoader
{
    public const int FRAMES = 16;

    Dictionary<string, DisplayAnim> mAnims = new Dictionary<string, DisplayAnim>();

    public DisplayAnim LoadAnim(string path, bool flag)
    {
        DisplayAnim anim;
        if (!mAnims.TryGetValue(path, out anim))
        {
            int dirs = flag ? 1 : 5;
            tk2dSpriteCollectionData collection = new tk2dSpriteCollectionData();
            collection.name = path;
            for (int i = 0; i < dirs * FRAMES; i++)
            {
                collection.spriteNames.Add(i.ToString());
            }
            anim = new DisplayAnim(collection, dirs, FRAMES);
            mAnims[path] = anim;
        }
        return anim;
    }
}
