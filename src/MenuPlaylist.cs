using UnityEngine;

//! メニューのプレイリスト
public class MenuPlaylist : MonoBehaviour
{
    //! 選択中のプレイリスト
    public int m_nowSelectPlaylistId;
}
