//! シナリオ演出マネージャー
public class ScenarioActionManager : BaseSingleton<ScenarioActionManager>
{
    //! 心音ビュー
    public ScenarioHeartView m_scenarioHeartView;
}
