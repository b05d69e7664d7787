/// <summary>
/// The Smelter's tab pages: strengthen, wash, fusion, inlay, platinum, enchant.
/// </summary>
public enum SmelterUIIndex
{
    ZBQH,
    ZBXL,
    DJHC,
    BSXQ,
    ZBBL,
    ZBFM
}
