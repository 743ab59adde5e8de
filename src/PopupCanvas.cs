/*
 * Shows a text. On the OK tap it runs the action given to Open and destroys the popup.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

//! ポップアップキャンバス
public class PopupCanvas : BaseSingleton<PopupCanvas>
{
    //! 文章
    public Text m_text;

    //! OK時の処理
    private UnityAction m_actionOk;

    //! 表示
    public void Open(string text_, UnityAction actionOk_)
    {
        m_text.text = text_;
        m_actionOk = actionOk_;
    }

    //! "OK"ボタン入力
    public void OnTapOk()
    {
        // Open must come first with a non-null action, or this call throws.
        m_actionOk();
        Destroy(gameObject);
    }
}
