using UnityEngine;

/// <summary>
/// The folding bar of function buttons beside the portrait (bag, skills, guild, forge ...).
/// </summary>
public class ShortcutBarController : MonoBehaviour
{
    /// <summary>
    /// 0: folded, 1: open.
    /// </summary>
    public static int PanelStatus = 0;

    public GameObject[] ItemButton = new GameObject[8];

    public UILabel mNewFunction;

    /// <summary>
    /// Leaves the given state: ShowPanel(0) opens a folded bar, ShowPanel(1) folds an open one.
    /// </summary>
    public void ShowPanel(int status)
    {
        PanelStatus = status == 0 ? 1 : 0;
        for (int i = 0; i < ItemButton.Length; i++)
        {
            ItemButton[i].SetActive(PanelStatus == 1);
        }
    }

    /// <summary>
    /// Announces a function the player has just unlocked (技能系统, 翅膀系统 ...) on the bar.
    /// </summary>
    public void ConfirmNewFunction(string name)
    {
        mNewFunction.text = name;
        mNewFunction.gameObject.SetActive(true);
    }
}
