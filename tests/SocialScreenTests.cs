/*
 * Builds a menu scene whose save data holds a playlist, then checks the social screen. The post
 * label follows the language, and the listed lines are ordered, limited to seven and cut after
 * fifteen characters. Posting writes a capture PNG, logs a share message, and destroys the screen;
 * closing disables posting and destroys the screen too.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SocialScreenTests : SceneTest
{
    //! メニューシーンのプレイリスト(セリフ番号, 再生順)とSNS画面
    private static SocialScreen BuildMenuScene(string language_, params (int index, int playNo)[] entries_)
    {
        // Replacing the whole save data gives each test a known language and an empty playlist
        // list.
        LocalSaveData.m_data = new LocalSaveData.SaveData { m_langauge = language_ };
        LocalSaveData.SaveDataPlaylist playlist = new LocalSaveData.SaveDataPlaylist();
        foreach ((int index, int playNo) in entries_)
        {
            playlist.m_listPlaylistEntryInfo.Add(new LocalSaveData.SaveDataPlaylistEntryInfo { m_index = index, m_playNo = playNo });
        }
        // An empty playlist goes in first, so the filled one sits at id 1, which matches
        // m_nowSelectPlaylistId.
        LocalSaveData.m_data.m_listPlaylist.Add(new LocalSaveData.SaveDataPlaylist());
        LocalSaveData.m_data.m_listPlaylist.Add(playlist);
        GameObject menu = new GameObject("MenuManager");
        menu.AddComponent<MenuManager>().m_menuPlaylist = menu.AddComponent<MenuPlaylist>();
        menu.GetComponent<MenuPlaylist>().m_nowSelectPlaylistId = 1;
        BaseSingleton<SoundManager>.CreatePrefabInstance(DefinePrefabPath.GetPath(DefinePrefabPath.PrefabID.SoundManager), true, null);
        return BaseSingleton<SocialScreen>.CreatePrefabInstance(DefinePrefabPath.GetPath(DefinePrefabPath.PrefabID.SocialScreen), false, null);
    }

    //! 開くとセリフを並べ、投稿で画像を書いて共有して閉じ、閉じるボタンで破棄
    [Fact]
    public void OpenListsTheLinesPostSharesACaptureAndCloseDestroys()
    {
        SocialScreen screen = BuildMenuScene("Japanese", (1, 3), (0, 1), (2, 2));
        Assert.Equal("投稿する", screen.m_TextPost.text);
        screen.Open();
        EngineHost.Frames(10);
        Assert.Equal("Texture_TW_Free_JP", screen.m_imageBg.sprite.name);
        // Lines of up to 15 characters stay whole; longer ones are cut at 15 and "..." is added,
        // as in the third line here.
        Assert.Equal("どうしてここに来たの？\nもう少しだけ、ここにいて。\nあなたの心臓の音が、ずっと聞こ...", screen.m_textPlaylist.text);
        Assert.Equal(1f, screen.m_group.alpha);

        // The capture is read back only after 40 frames, because writing the file and sharing
        // happen over later frames.
        string path = Application.persistentDataPath + "/SocialCapture.png";
        screen.OnTapPost();
        EngineHost.Frames(40);
        byte[] png = File.ReadAllBytes(path);
        Assert.Equal(new byte[] { 0, 0, 4, 0, 0, 0, 2, 0 }, png[16..24]);
        string share = Assert.Single(m_listLog, log => log.StartsWith("Share: "));
        // The share text is the listed lines, a blank line, two hashtag lines, a link line and
        // then the capture file path.
        Assert.Equal("Share: どうしてここに来たの？\nもう少しだけ、ここにいて。\nあなたの心臓の音が、ずっと聞こ...\n\n#心音ノベル\n#お気に入りのセリフ\n"
            + "https://twitter.com/ExampleStudio\n" + path, share);
        // Unity's null comparison on a destroyed object is true, so this shows that posting
        // destroyed the screen.
        Assert.True(screen == null);

        screen = BaseSingleton<SocialScreen>.CreatePrefabInstance(DefinePrefabPath.GetPath(DefinePrefabPath.PrefabID.SocialScreen), false, null);
        screen.Open();
        screen.OnTapClose();
        // Close disables the post button at once, but the screen is destroyed only after the
        // following frames.
        Assert.False(screen.m_buttonPost.interactable);
        EngineHost.Frames(20);
        Assert.True(screen == null);
    }

    //! 先頭7件まで、再生順に並べ、15文字で切る
    [Fact]
    public void LinesAreTheFirstSevenSortedByPlayNumberAndCut()
    {
        SocialScreen screen = BuildMenuScene("English", (0, 9), (1, 8), (2, 7), (0, 6), (1, 5), (2, 4), (0, 3), (1, 2));
        Assert.Equal("Post", screen.m_TextPost.text);
        screen.Open();
        Assert.Equal("Why did you com...\nStay a little l...\nI can hear your...\nWhy did you com...\nStay a little l...\nI can hear your...\nWhy did you com...", screen.m_textPlaylist.text);
    }
}
