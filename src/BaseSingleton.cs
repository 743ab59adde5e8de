/*
 * Holds one shared instance for each MonoBehaviour type T. It is found in the scene on first use,
 * or set when a copy is made from a prefab.
 */
using UnityEngine;

//! シングルトン基底
public class BaseSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    //! インスタンス
    private static T m_instance;

    //! インスタンス取得(無い・破棄済みならシーンから探す)
    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                // Returns null when no T is found, so callers such as TitleManager.Start must
                // check the result.
                m_instance = FindObjectOfType<T>();
            }
            return m_instance;
        }
    }

    //! プレハブから生成(非アクティブになっても保持する)
    public static T CreatePrefabInstance(string path_, bool isDontDestroyOnLoad_, Transform parent_)
    {
        m_instance = Instantiate(Resources.Load<T>(path_), parent_);
        if (isDontDestroyOnLoad_)
        {
            DontDestroyOnLoad(m_instance.gameObject);
        }
        return m_instance;
    }
}
