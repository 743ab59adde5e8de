/*
 * Checks that the debug log view lists only errors and assertions, numbers them in the order they
 * arrive, and shows the newest first with the caller's file and method in parentheses. It also
 * checks that the view shows parameter text as given and stops collecting messages once its object
 * is destroyed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DebugLogViewTests : SceneTest
{
    //! エラーとアサートだけ番号付きで新しい順、破棄後は受けない
    [Fact]
    public void ShowsErrorsAndAssertsNumberedNewestFirstUntilDestroyed()
    {
        DebugLogView view = BaseSingleton<DebugLogView>.CreatePrefabInstance(DefinePrefabPath.GetPath(DefinePrefabPath.PrefabID.DebugLogView), false, null);
        Text errorLog = view.transform.Find("ErrorLog").GetComponent<Text>();
        Debug.LogError("first");
        Debug.Log("plain");
        Debug.LogWarning("warning");
        Debug.LogAssertion("assert");
        // The empty error must produce no line and take no number: "second" is expected as 003,
        // after "first" as 001 and "assert" as 002.
        Debug.LogError("");
        Debug.LogError("second");

        // Empty entries are dropped, so a trailing newline in the text doesn't add a fourth line
        // to the count.
        string[] lines = errorLog.text.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(3, lines.Length);
        Assert.StartsWith("<ERROR:003>(", lines[0]);
        Assert.Contains("DebugLogViewTests.cs:", lines[0]);
        Assert.Contains("ShowsErrorsAndAssertsNumberedNewestFirstUntilDestroyed", lines[0]);
        Assert.EndsWith(")second", lines[0]);
        Assert.StartsWith("<ERROR:002>(", lines[1]);
        Assert.EndsWith(")assert", lines[1]);
        Assert.StartsWith("<ERROR:001>(", lines[2]);
        Assert.EndsWith(")first", lines[2]);

        view.SetParameterView("speed 1.0");
        Assert.Equal("speed 1.0", view.transform.Find("ParameterLog").GetComponent<Text>().text);

        UnityEngine.Object.Destroy(view.gameObject);
        // errorLog is the reference taken before the destroy, so this reads the last text the view
        // held and checks that it did not grow.
        Debug.LogError("after");
        Assert.DoesNotContain("after", errorLog.text);
    }
}
