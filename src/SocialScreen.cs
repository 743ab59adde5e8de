/*
 * Builds and shows a share screen for the playlist currently selected in the menu. Open picks a
 * background sprite by purchase state and language, then lists up to seven bookmark lines, each
 * cut to fifteen characters, and fades the canvas group in. Post disables both buttons and crops
 * the background area from the rendered frame into a PNG under the persistent data path. It then
 * waits for the post sound to end, shares the lines, two localized hashtags, a link and the image,
 * and fades out and destroys the screen. m_listSerifText carries the lines from CaluculationText
 * to the share text, so Open must run before Post.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using SocialConnector;

//! SNS画面.
public class SocialScreen : BaseSingleton<SocialScreen>
{
    //! フェード時間
    private const float FADE_TIME = 0.1f;
    //! 画像キャプチャパス
    private const string CAPTURE_TEXTURE_PATH = "/Resources/Social/";
    //! 画像ファイル名
    private const string CAPTURE_TEXTURE_FILENAME = "SocialCapture.png";
    //! 画像サイズX
    private const int CAPTURE_TEXTURE_SIZE_X = 1024;
    //! 画像サイズY
    private const int CAPTURE_TEXTURE_SIZE_Y = 512;
    //! セリフ文字最大数
    private const int CAPTURE_VIEW_TEXT_COUNT = 15;
    //! セリフ行数
    private const int CAPTURE_VIEW_LINE_COUNT = 7;

    //! マスターデータ(ローカライズ)
    public MasterDataLocalizeText m_masterDataLocalize;
    //! キャンバス
    public CanvasGroup m_group;
    //! 背景画像
    public Image m_imageBg;
    //! Postボタン
    public Button m_buttonPost;
    //! Postボタンテキスト
    public Text m_TextPost;
    //! Closeボタン
    public Button m_buttonClose;
    //! Closeボタンテキスト
    public Text m_TextClose;
    //! プレイリストテキスト
    public Text m_textPlaylist;
    //! キャンバススケーラー
    public CanvasScaler m_canvasScaler;

    //! セリフテキスト
    List<string> m_listSerifText = new List<string>();

    //! 透明度
    private float m_alpha;

    //! 初期化
    private void Awake()
    {
        // Button labels are set once, from the language saved when the screen is created.
        ScenarioManager.LanguageType languageType = LocalSaveData.GetNowLanguage();
        m_TextPost.text = m_masterDataLocalize.GetLungaugeText("BUTTON_TWEET", languageType);
        m_TextClose.text = m_masterDataLocalize.GetLungaugeText("BUTTON_BACK", languageType);
    }

    //! 生成
    public void Open()
    {
        //フリー・ペイド版判定
        string typeText = LocalSaveData.IsProductPurchase(LocalSaveData.ProductNo.Product2) ? "Paid" : "Free";
        //言語名取得
        string languageText = string.Empty;
        // Four languages map to two-letter suffixes, and any other value leaves languageText
        // empty, so the sprite name ends in an underscore; for example, paid English loads
        // Textures/Texture_TW_Paid_EN.
        switch (LocalSaveData.GetNowLanguage())
        {
            case ScenarioManager.LanguageType.Japanese:
                languageText = "JP";
                break;
            case ScenarioManager.LanguageType.English:
                languageText = "EN";
                break;
            case ScenarioManager.LanguageType.Traditional:
                languageText = "TC";
                break;
            case ScenarioManager.LanguageType.Simplification:
                languageText = "SC";
                break;
        }
        //イメージ読み込み
        m_imageBg.sprite = Resources.Load<Sprite>("Textures/Texture_TW_" + typeText + "_" + languageText);

        //本しおりデータよりロールアップテキストの計算
        CaluculationText();
        //フェード
        StartCoroutine(FadeUpdate(UtilityFade.FadeType.FADE_IN));
    }

    //! ロールアップテキスト計算
    private void CaluculationText()
    {
        // Lines are keyed by each entry's m_playNo so they can be sorted by play number later, and
        // Add throws on a repeated key, so play numbers must be unique within the playlist.
        Dictionary<int, string> dictionary = new Dictionary<int, string>();
        //セーブデータ
        LocalSaveData.SaveDataPlaylist currentPlaylist = LocalSaveData.m_data.m_listPlaylist[BaseSingleton<MenuManager>.Instance.m_menuPlaylist.m_nowSelectPlaylistId];
        // Entries are read in playlist order and the loop stops once seven are stored, so the
        // screen shows the first seven entries re-sorted by play number, not the seven lowest play
        // numbers.
        foreach (var info in currentPlaylist.m_listPlaylistEntryInfo)
        {
            //セリフ取得
            string serifText = MenuBookmarkTextLoad.GetText(info.m_index >= 2000 ? info.m_index : info.m_index + 1);
            //セリフ文字オーバー判定
            if (serifText.Length > CAPTURE_VIEW_TEXT_COUNT)
            {
                string text = string.Empty;
                //指定文字数でセリフ行を区切る
                foreach (char c in serifText)
                {
                    // Characters are copied until fifteen are taken, so a 20-character line
                    // becomes its first 15 characters plus an ellipsis, 18 in all; a line of 15
                    // characters or fewer never enters this block.
                    if (text.Length >= CAPTURE_VIEW_TEXT_COUNT)
                    {
                        break;
                    }
                    text += c;
                }
                serifText = text + "...";
            }
            dictionary.Add(info.m_playNo, serifText);
            if (dictionary.Count >= CAPTURE_VIEW_LINE_COUNT)
            {
                break;
            }
        }
        // Sorting is ascending by play number, and m_listSerifText keeps the same order as the
        // shown text, because UpdateCapturePost builds the share text from it.
        var sortList = from number in dictionary orderby number.Key select number;
        m_listSerifText.Clear();
        m_textPlaylist.text = string.Empty;
        foreach (var item in sortList)
        {
            if (m_textPlaylist.text != string.Empty)
            {
                m_textPlaylist.text += "\n";
            }
            //セリフ
            m_textPlaylist.text += item.Value;
            //格納
            m_listSerifText.Add(item.Value);
        }
    }

    //! フェードアップデート
    private IEnumerator FadeUpdate(UtilityFade.FadeType type_)
    {
        // The fade starts fully transparent or fully opaque depending on its direction, and
        // UtilityFade.UpdateAlpha steps m_alpha over FADE_TIME, returning true when the fade is
        // done.
        m_alpha = type_ == UtilityFade.FadeType.FADE_IN ? 0.0f : 1.0f;

        for (; ;)
        {
            if (UtilityFade.UpdateAlpha(type_, FADE_TIME, ref m_alpha))
            {
                break;
            }

            m_group.alpha = m_alpha;

            yield return 0;
        }

        // The step that finishes the fade breaks out before writing to the group, so the exact end
        // value is set here.
        m_alpha = type_ == UtilityFade.FadeType.FADE_IN ? 1.0f : 0.0f;
        m_group.alpha = m_alpha;
    }

    //! "閉じる"ボタン入力
    public void OnTapClose()
    {
        BaseSingleton<SoundManager>.Instance.PlaySe(DefineSeName.SeID.Cancel);
        StartCoroutine(CloseUpdate());
    }

    //! 閉じる
    private IEnumerator CloseUpdate()
    {
        m_buttonPost.interactable = false;
        m_buttonClose.interactable = false;

        // Destroy runs only after the fade-out completes, and the buttons stay disabled meanwhile.
        yield return StartCoroutine(FadeUpdate(UtilityFade.FadeType.FADE_OUT));

        Destroy(gameObject);
    }

    //! "Tweet"ボタン入力
    public void OnTapPost()
    {
        BaseSingleton<SoundManager>.Instance.PlaySe(DefineSeName.SeID.Social);
        m_buttonPost.interactable = false;
        m_buttonClose.interactable = false;

        StartCoroutine(UpdateCapturePost());
    }

    //! "Tweet"ボタン入力更新
    private IEnumerator UpdateCapturePost()
    {
        // Any earlier capture is deleted first, so the existence wait further down passes only
        // once this run's PNG is written.
        string path = Application.persistentDataPath + "/" + CAPTURE_TEXTURE_FILENAME;
        //既存削除
        if (System.IO.File.Exists(path))
        {
            System.IO.File.Delete(path);
            yield return null;
        }

        //レンダリング待ち
        yield return new WaitForEndOfFrame();

        //解像度比を求める
        float scale = UtilityScreenSize.GetHeight() / m_canvasScaler.referenceResolution.y;
        // For example, a screen height of 1920 against a reference height of 1280 gives a scale of
        // 1.5, so an 800×400 background becomes 1200×600 screen pixels.
        float width = m_imageBg.rectTransform.sizeDelta.x * scale;
        float height = m_imageBg.rectTransform.sizeDelta.y * scale;
        //画像をトリミング取得
        int w = (int)width;
        int h = (int)height;
        // The image's transform position is taken as its on-screen center in pixels, and half the
        // size is subtracted to get the lower-left corner that ReadPixels expects.
        int x = (int)((m_imageBg.rectTransform.position.x) - (width / 2.0f));
        int y = (int)((m_imageBg.rectTransform.position.y) - (height / 2.0f));
        Texture2D texture = new Texture2D(w, h, TextureFormat.RGB24, false);
        // ReadPixels copies from the frame being rendered, which is why the end-of-frame wait
        // comes first; the crop is then resized to 1024×512, applied and encoded.
        texture.ReadPixels(new Rect(x, y, w, h), 0, 0);
        //指定サイズへ拡張
        UtilityTextureScale.Bilinear(texture, CAPTURE_TEXTURE_SIZE_X, CAPTURE_TEXTURE_SIZE_Y);
        //テクスチャ適用
        texture.Apply();
        //作成したテクスチャからpngファイルを生成
        System.IO.File.WriteAllBytes(path, texture.EncodeToPNG());
        Destroy(texture);

        //ファイル生成待ち
        for (; ; )
        {
            if (System.IO.File.Exists(path))
            {
                break;
            }
            yield return null;
        }

        // Sharing waits until the post sound effect has finished.
        while (BaseSingleton<SoundManager>.Instance.IsNowSePlaying(DefineSeName.SeID.Social))
        {
            yield return null;
        }

        //SNSへの送信処理
        string tweetText = string.Empty;
        foreach (string item in m_listSerifText)
        {
            tweetText += item + "\n";
        }
        tweetText += "\n";
        // The language is parsed from the saved language name, and Enum.Parse throws if that
        // string names no LanguageType member.
        ScenarioManager.LanguageType langaugeType = (ScenarioManager.LanguageType)System.Enum.Parse(typeof(ScenarioManager.LanguageType), LocalSaveData.m_data.m_langauge);
        tweetText += "#" + m_masterDataLocalize.GetLungaugeText("TWEET_HASHTAG", langaugeType) + "\n";
        tweetText += "#" + m_masterDataLocalize.GetLungaugeText("TWEET_HEADER", langaugeType);
        string tweetURL = "https://twitter.com/ExampleStudio";

        // The screen then fades out and destroys itself without waiting for any result from the
        // share.
        SocialConnector.SocialConnector.Share(tweetText, tweetURL, path);

        //閉じる
        StartCoroutine(CloseUpdate());
    }
}
