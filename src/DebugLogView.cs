/*
 * Shows Unity error and assert log messages in an on-screen text, newest first, and lets other
 * code set a second text directly. It subscribes to the log callback in Awake and unsubscribes in
 * OnDestroy, so messages logged before Awake or after destruction are not shown.
 */
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DebugLogView : BaseSingleton<DebugLogView>
{
    private int m_logCount = 0;

	[SerializeField]
	private Text m_textErrorLog = null;
	[SerializeField]
	private Text m_textParameterLog = null;

    private void Awake()
    {
        Application.logMessageReceived += OnLogMessage;
    }

    private void OnDestroy()
    {
        Application.logMessageReceived -= OnLogMessage;
    }

    private void OnLogMessage(string i_logText, string i_stackTrace, LogType i_type)
    {
        if (string.IsNullOrEmpty(i_logText)) { return; }
        switch (i_type)
        {
            case LogType.Error:
            case LogType.Assert:
                break;
            default:
                return;
        }

        // Finds the first caller frame whose method is outside the Application type's assembly; if
        // none is found, a frame one level up is used.
        StackFrame i_frame = new StackTrace(1, true).GetFrames().FirstOrDefault(frame_ => frame_.GetMethod()?.DeclaringType?.Assembly != typeof(Application).Assembly) ?? new StackFrame(1, true);
        string i_stackMethod = i_frame.GetMethod().ToString();
        string i_stackFileName = (i_frame.GetFileName() ?? string.Empty).Split('\\').Last();
        int i_stackLine = i_frame.GetFileLineNumber();
        m_logCount++;

        string format = "<ERROR:{0}>({1}:{2}:{3})";
        string logTitle = string.Format(format, m_logCount.ToString("d3"), i_stackFileName, i_stackLine, i_stackMethod);
        // Prepends the entry, giving a line such as "<ERROR:003>(Foo.cs:12:Void Bar())message"
        // above older ones.
        m_textErrorLog.text = logTitle + i_logText + System.Environment.NewLine + m_textErrorLog.text;
    }

    public void SetParameterView(string parameterView_)
    {
        m_textParameterLog.text = parameterView_;
    }
}
