// Plays Unity's part for the Title scene: builds the scene's objects as Unity would load them (fields
// set before they wake), runs frames until the launch logo is done and prints what happened.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class TitleScene
{
    //! タイトルシーンのオブジェクトを作る
    public static TitleManager Build()
    {
        GameObject canvas = new GameObject("Canvas");
        GameObject logo = new GameObject("TitleLaunchLogo");
        // Inactive until TitleLaunchLogo's private m_logo125 has been filled in below, so the
        // component does not wake with that field empty.
        logo.SetActive(false);
        logo.transform.SetParent(canvas.transform);
        GameObject logo125 = new GameObject("Logo125");
        logo125.transform.SetParent(logo.transform);
        TitleLaunchLogo launchLogo = logo.AddComponent<TitleLaunchLogo>();
        // The field is private, so reflection sets it.
        typeof(TitleLaunchLogo).GetField("m_logo125", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(launchLogo, logo125.AddComponent<Image>());

        GameObject manager = new GameObject("TitleManager");
        // Also inactive while its components are wired, and activated after the logo, which is
        // ready by then.
        manager.SetActive(false);
        TitleLaunchVoice launchVoice = manager.AddComponent<TitleLaunchVoice>();
        launchVoice.m_masterData = Resources.Load<MasterDataLaunchVoice>("MasterData/MasterDataLaunchVoice");
        TitleManager title = manager.AddComponent<TitleManager>();
        title.m_masterData = Resources.Load<MasterDataTitle>("MasterData/MasterDataTitle");
        title.m_titleLaunchVoice = launchVoice;
        title.m_titleLaunchLogo = launchLogo;
        logo.SetActive(true);
        manager.SetActive(true);
        return title;
    }

    public static void Main()
    {
        Build();
        Image logo = GameObject.Find("Logo125").GetComponent<Image>();
        bool isVoicePrinted = false;
        // Loops until something deactivates the Logo125 object, so a logo that never hides keeps
        // this running.
        for (int frame = 1; logo.gameObject.activeSelf; frame++)
        {
            EngineHost.Frame();
            // Prints every 15 frames, which is a quarter second at Frame's default step of 1/60 s.
            if (frame % 15 == 0)
            {
                Console.WriteLine("frame " + frame + ": logo alpha " + logo.color.a.ToString("0.00"));
            }
            // Looked up every frame, because TitleManager.Start may only make the SoundManager
            // from its prefab during the first Frame call.
            AudioSource voice = BaseSingleton<SoundManager>.Instance.m_audioVoice;
            // The flag limits this line to the first frame on which isPlaying is true.
            if (!isVoicePrinted && voice.isPlaying)
            {
                Console.WriteLine("frame " + frame + ": launch voice " + voice.clip.name);
                isVoicePrinted = true;
            }
        }
        // Time.time is the sum of every frame step so far.
        Console.WriteLine("logo hidden at " + Time.time.ToString("0.00") + " s");
    }
}
