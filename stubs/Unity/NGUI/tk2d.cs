// Stand-in for the tk2d plugin's sprites: a sprite collection is a list of frame names (art is blank); a sprite holds
// the collection and the frame it shows. A placeholder sprite has a blank collection, which holds any sprite named.
using System.Collections.Generic;
using UnityEngine;

public partial class tk2dSpriteCollectionData : Object
{
    public readonly List<string> spriteNames = new List<string>();
    bool mBlank;

    public int GetSpriteIdByName(string n)
    {
        if (mBlank && !spriteNames.Contains(n)) spriteNames.Add(n);
        return spriteNames.IndexOf(n);
    }

    public bool IsValidSpriteId(int id) { return id >= 0 && id < spriteNames.Count; }

    public bool IsValidSpriteName(string n) { return mBlank || spriteNames.Contains(n); }

    internal override void OnPlaceholder() { mBlank = true; }
}

public partial class tk2dSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public int spriteId;
    public Color color = Color.white;
    public Mesh mesh;

    public string CurrentSpriteName { get { return Collection != null && Collection.IsValidSpriteId(spriteId) ? Collection.spriteNames[spriteId] : ""; } }

    public int GetSpriteIdByName(string n) { return Collection == null ? -1 : Collection.GetSpriteIdByName(n); }

    public void SetSprite(string n) { spriteId = GetSpriteIdByName(n); }

    public void SetSprite(tk2dSpriteCollectionData collection, string n)
    {
        Collection = collection;
        SetSprite(n);
    }

    public void SetSprite(tk2dSpriteCollectionData collection, int id)
    {
        Collection = collection;
        spriteId = id;
    }

    public void Build() { }

    internal override void OnPlaceholder()
    {
        if (Collection == null) Collection = (tk2dSpriteCollectionData)Placeholder.Make(typeof(tk2dSpriteCollectionData), gameObject, "Collection");
    }
}
