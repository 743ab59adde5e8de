/*
 * Maps each PrefabID to a Resources path under "Prefabs/", which callers such as
 * EffectCircle.Create pass to Resources.Load.
 */
using System.Collections.Generic;

public class DefinePrefabPath
{
	/// <summary>
	/// Each member needs a matching entry in the dictionary below, or GetPath throws
	/// KeyNotFoundException for it.
	/// </summary>
	public enum PrefabID
	{
		EffectCircle,
		EffectCircleManager,
		EffectHeartbeat,
		EffectHeartbeatManager,
		ScenarioText,
		ScenarioMiniGame,
		ScenarioPopup,
		ScenarioCrackScreen,
		ScenarioTapWait,
		ScenarioSelect,
		ScenarioGroan,
		ScenarioSoundEffectAudio,
		ScenarioUnlock,
		FadeManager,
		TapEffectManager,
		Fotter,
		GameEnding,
		SoundManager,
		TapGuard,
		PopupCanvas,
		LoadingCanvas,
		MenuPlaylistItem,
		StoreManager,
		StorePurchaseButton,
		StorePurchasePopupCanvas,
		StoreRestoreButton,
		SocialScreen,
		DebugLogView,
	};

	/// <summary>
	/// Keyed by the enum value cast to int; paths are relative to a Resources folder and have no
	/// file extension.
	/// </summary>
	private static readonly Dictionary<int, string> m_prefabPathDictionary = new Dictionary<int, string>()
	{
		{ (int)PrefabID.EffectCircle, "Effect/EffectCircle" },
		{ (int)PrefabID.EffectCircleManager, "Effect/EffectCircleManager" },
		{ (int)PrefabID.EffectHeartbeat, "Effect/EffectHeartbeat" },
		{ (int)PrefabID.EffectHeartbeatManager, "Effect/EffectHeartbeatManager" },
		{ (int)PrefabID.ScenarioText, "Scenario/ScenarioText" },
		{ (int)PrefabID.ScenarioMiniGame, "Scenario/ScenarioMiniGame" },
		{ (int)PrefabID.ScenarioPopup, "Scenario/ScenarioPopup" },
		{ (int)PrefabID.ScenarioCrackScreen, "Scenario/ScenarioCrackScreen" },
		{ (int)PrefabID.ScenarioTapWait, "Scenario/ScenarioTapWait" },
		{ (int)PrefabID.ScenarioSelect, "Scenario/ScenarioSelect" },
		{ (int)PrefabID.ScenarioGroan, "Scenario/ScenarioGroan" },
		{ (int)PrefabID.ScenarioSoundEffectAudio, "Scenario/ScenarioSoundEffectAudio" },
		{ (int)PrefabID.ScenarioUnlock, "Scenario/ScenarioUnlock" },
		{ (int)PrefabID.FadeManager, "Scene/FadeManager" },
		{ (int)PrefabID.TapEffectManager, "Scene/TapEffectManager" },
		{ (int)PrefabID.Fotter, "Scene/Fotter" },
		{ (int)PrefabID.GameEnding, "Scene/GameEnding" },
		{ (int)PrefabID.SoundManager, "Scene/SoundManager" },
		{ (int)PrefabID.TapGuard, "Scene/TapGuard" },
		{ (int)PrefabID.PopupCanvas, "Scene/PopupCanvas" },
		{ (int)PrefabID.LoadingCanvas, "Scene/LoadingCanvas" },
		{ (int)PrefabID.MenuPlaylistItem, "Menu/MenuPlaylistItem" },
		{ (int)PrefabID.StoreManager, "Store/StoreManager" },
		{ (int)PrefabID.StorePurchaseButton, "Store/StorePurchaseButton" },
		{ (int)PrefabID.StorePurchasePopupCanvas, "Store/StorePurchasePopupCanvas" },
		{ (int)PrefabID.StoreRestoreButton, "Store/StoreRestoreButton" },
		{ (int)PrefabID.SocialScreen, "Social/SocialScreen" },
		{ (int)PrefabID.DebugLogView, "Debug/DebugLogView" },
	};

	public static string GetPath( PrefabID prefabName_ )
	{
		// For example, PrefabID.EffectCircle gives "Prefabs/Effect/EffectCircle"; an id with no
		// entry throws KeyNotFoundException.
		return "Prefabs/" + m_prefabPathDictionary[(int)prefabName_];
	}
}
