//! シナリオマネージャー
public class ScenarioManager : BaseSingleton<ScenarioManager>
{
    //! 言語
    public enum LanguageType
    {
        //! 日本語
        Japanese,
        //! 英語
        English,
        //! 繁体字
        Traditional,
        //! 簡体字
        Simplification,
    }
}
