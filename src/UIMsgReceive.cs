/*
 * Buffers incoming objects in a locked queue, passes parsed dialog HTML to the dialog controller,
 * and runs delayed coroutines that close the shortcut bar or clear a tips flag.
 */
using UnityEngine;
using System.Collections;

public partial class UIMsgReceive : MonoBehaviour
{
    /// <summary>
    /// 关闭快捷条
    /// </summary>
    private IEnumerator CloseShortcutBar()
    {
        yield return new WaitForSeconds(5);
        // Status is checked after the wait, so nothing happens if it is no longer 1.
        if (ShortcutBarController.PanelStatus == 1)
        {
            ShortcutBar(1);
        }
    }

    /// <summary>
    /// 向前端插入数据
    /// </summary>
    private void SetDialogData()
    {
        _dialogController.StartInsertData(_xmlDataParse.mDialogHtml);
    }

    /// <summary>
    /// 游戏响应消息
    /// </summary>
    private void gameToui(object obj)
    {
    }

    /// <summary>
    /// 接收到服务器信息存入queue
    /// </summary>
    public void interToui(object obj)
    {
        // Readers of queue must lock the same object to avoid racing these enqueues.
        lock (queue)
        {
            queue.Enqueue(obj);
        }
    }

    /// <summary>
    /// 获取活跃无下箭头
    /// </summary>
    IEnumerator GetActivationTipsDown()
    {
        yield return new WaitForSeconds(2.5f);
        isGetTipsDwon = false;
    }
}
