/*
 * Keeps the target player's id and the names behind trade invitations in arrival order; the
 * confirm window shows the name most recently saved.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Another player's panel, and the confirm window for their trade invitations.
/// </summary>
public class OtherPlayer : MonoBehaviour
{
    public GameObject ConfirmPanel;
    public UILabel mConfirmLabel;
    public uint mTargetId;
    public List<string> mTransactionList = new List<string>();

    public void loadMsg(uint id)
    {
        mTargetId = id;
        gameObject.SetActive(true);
    }

    public void SaveTransactionLis(string name)
    {
        mTransactionList.Add(name);
    }

    public void ShowConfirmPanel()
    {
        // Needs at least one saved name; the list is never emptied here, so earlier names stay
        // behind.
        mConfirmLabel.text = mTransactionList[mTransactionList.Count - 1];
        ConfirmPanel.SetActive(true);
    }
}
