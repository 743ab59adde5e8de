//! タイトルマネージャー(タイトルシーンの開始)
public class TitleManager : BaseSingleton<TitleManager>
{
    //! マスターデータ
    public MasterDataTitle m_masterData;
    //! ランチボイス
    public TitleLaunchVoice m_titleLaunchVoice;
    //! ランチロゴ
    public TitleLaunchLogo m_titleLaunchLogo;

    //! 開始
    private void Start()
    {
        // Instance searches the scene first, so an existing SoundManager is reused and only a
        // missing one is made from its prefab.
        if (BaseSingleton<SoundManager>.Instance == null)
        {
            // true hands the new object to DontDestroyOnLoad, so it survives later scene loads.
            BaseSingleton<SoundManager>.CreatePrefabInstance(DefinePrefabPath.GetPath(DefinePrefabPath.PrefabID.SoundManager), true, null);
        }
        StartCoroutine(m_titleLaunchLogo.ProductionStart());
    }
}
