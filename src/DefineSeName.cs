/*
 * Maps sound effect IDs to clip paths under "Sounds/SE/". SeID values are cast to int to key the
 * dictionary, and GetFilePath adds the folder prefix to the stored name. The heartbeat clips come
 * in seven levels with four variants each, so a caller can choose among variants of one level.
 */
using System.Collections.Generic;

public class DefineSeName
{
    /// <summary>
    /// Member order sets the int keys; adding a member needs a matching dictionary entry.
    /// </summary>
    public enum SeID
    {
        Decision,
        Cancel,
        BookmarkRegistration,
        BookmarkDelete,
        Social,
        Rewind,
        HeartSound1,
        SelectYes,
        SelectNo,
        TapHeart,
        Popup,
        MiniGameSuccess1,
        MiniGameSuccess2,
        MiniGameSuccess3,
        MiniGameSuccess4,
        MiniGameSuccess5,
        MiniGameFailed,
        ScreenClack,
        MiniGameMetronome,
        Skip,
        Chime,
        Fear,
        Emotion,
        TextProduction,
        /// <summary>
        /// Levels 1 to 7 map to SE_025 through SE_031, and variants A to D map to the suffixes _a
        /// to _d.
        /// </summary>
        HeartbeatLv1A,
        HeartbeatLv1B,
        HeartbeatLv1C,
        HeartbeatLv1D,
        HeartbeatLv2A,
        HeartbeatLv2B,
        HeartbeatLv2C,
        HeartbeatLv2D,
        HeartbeatLv3A,
        HeartbeatLv3B,
        HeartbeatLv3C,
        HeartbeatLv3D,
        HeartbeatLv4A,
        HeartbeatLv4B,
        HeartbeatLv4C,
        HeartbeatLv4D,
        HeartbeatLv5A,
        HeartbeatLv5B,
        HeartbeatLv5C,
        HeartbeatLv5D,
        HeartbeatLv6A,
        HeartbeatLv6B,
        HeartbeatLv6C,
        HeartbeatLv6D,
        HeartbeatLv7A,
        HeartbeatLv7B,
        HeartbeatLv7C,
        HeartbeatLv7D,
        CurseError,
        SelectView,
        SelectFlagView,
        TapLongAfter,
        TapLongSwip,
        /// <summary>
        /// None has no dictionary entry, so GetFilePath(SeID.None) throws KeyNotFoundException.
        /// </summary>
        None,
    };

    /// <summary>
    /// Names carry no extension and are resolved relative to the sound folder.
    /// </summary>
    private static readonly Dictionary<int, string> m_SeFilenameDictionary = new Dictionary<int, string>()
    {
        { (int)SeID.Decision, "SE_001" },
        { (int)SeID.Cancel, "SE_002" },
        { (int)SeID.BookmarkRegistration, "SE_003" },
        { (int)SeID.BookmarkDelete, "SE_004" },
        { (int)SeID.Social, "SE_005" },
        { (int)SeID.Rewind, "SE_006" },
        { (int)SeID.HeartSound1, "SE_007" },
        { (int)SeID.SelectYes, "SE_008" },
        { (int)SeID.SelectNo, "SE_009" },
        { (int)SeID.TapHeart, "SE_010" },
        { (int)SeID.Popup, "SE_011" },
        { (int)SeID.MiniGameSuccess1, "SE_012" },
        { (int)SeID.MiniGameSuccess2, "SE_013" },
        { (int)SeID.MiniGameSuccess3, "SE_014" },
        { (int)SeID.MiniGameSuccess4, "SE_015" },
        { (int)SeID.MiniGameSuccess5, "SE_016" },
        { (int)SeID.MiniGameFailed, "SE_017" },
        { (int)SeID.ScreenClack, "SE_018" },
        { (int)SeID.MiniGameMetronome, "SE_019" },
        { (int)SeID.Skip, "SE_020" },
        { (int)SeID.Chime, "SE_021" },
        { (int)SeID.Fear, "SE_022" },
        { (int)SeID.Emotion, "SE_023" },
        { (int)SeID.TextProduction, "SE_024" },
        { (int)SeID.HeartbeatLv1A, "SE_025_a" },
        { (int)SeID.HeartbeatLv1B, "SE_025_b"  },
        { (int)SeID.HeartbeatLv1C, "SE_025_c"  },
        { (int)SeID.HeartbeatLv1D, "SE_025_d"  },
        { (int)SeID.HeartbeatLv2A, "SE_026_a"  },
        { (int)SeID.HeartbeatLv2B, "SE_026_b"  },
        { (int)SeID.HeartbeatLv2C, "SE_026_c"  },
        { (int)SeID.HeartbeatLv2D, "SE_026_d"  },
        { (int)SeID.HeartbeatLv3A, "SE_027_a"  },
        { (int)SeID.HeartbeatLv3B, "SE_027_b"  },
        { (int)SeID.HeartbeatLv3C, "SE_027_c"  },
        { (int)SeID.HeartbeatLv3D, "SE_027_d"  },
        { (int)SeID.HeartbeatLv4A, "SE_028_a"  },
        { (int)SeID.HeartbeatLv4B, "SE_028_b"  },
        { (int)SeID.HeartbeatLv4C, "SE_028_c"  },
        { (int)SeID.HeartbeatLv4D, "SE_028_d"  },
        { (int)SeID.HeartbeatLv5A, "SE_029_a" },
        { (int)SeID.HeartbeatLv5B, "SE_029_b" },
        { (int)SeID.HeartbeatLv5C, "SE_029_c" },
        { (int)SeID.HeartbeatLv5D, "SE_029_d" },
        { (int)SeID.HeartbeatLv6A, "SE_030_a"  },
        { (int)SeID.HeartbeatLv6B, "SE_030_b" },
        { (int)SeID.HeartbeatLv6C, "SE_030_c" },
        { (int)SeID.HeartbeatLv6D, "SE_030_d" },
        { (int)SeID.HeartbeatLv7A, "SE_031_a" },
        { (int)SeID.HeartbeatLv7B, "SE_031_b" },
        { (int)SeID.HeartbeatLv7C, "SE_031_c" },
        { (int)SeID.HeartbeatLv7D, "SE_031_d" },
        { (int)SeID.CurseError, "SE_032" },
        { (int)SeID.SelectView, "SE_033" },
        { (int)SeID.SelectFlagView, "SE_034" },
        { (int)SeID.TapLongAfter, "SE_035" },
        { (int)SeID.TapLongSwip, "SE_036" },
    };

    public static string GetFilePath( SeID seName_ )
    {
        // For example, SeID.Cancel gives "Sounds/SE/SE_002".
        return "Sounds/SE/" + m_SeFilenameDictionary[(int)seName_];
    }
}
