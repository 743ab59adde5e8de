//! メニューマネージャー
public class MenuManager : BaseSingleton<MenuManager>
{
    //! プレイリスト
    public MenuPlaylist m_menuPlaylist;
}
