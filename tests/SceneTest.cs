using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is one world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//! 各テストは空のシーンで始まり、ログを集める
public abstract class SceneTest : IDisposable
{
    //! 受け取ったログ
    protected readonly List<string> m_listLog = new List<string>();

    protected SceneTest()
    {
        EngineHost.NewScene();
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
    }

    private void OnLog(string condition_, string stackTrace_, LogType type_)
    {
        m_listLog.Add(condition_);
    }
}
