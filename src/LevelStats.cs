namespace GRID_XNA_INDIE
{
    /// <summary>
    /// One level's entry: its number, best time, whether it may be played, and its name.
    /// </summary>
    public class LevelValue
    {
        public int Int_LevelNumber;
        public double Double_LevelTimeInMilliSeconds;
        public bool Bool_OpenToPlay;
        public string String_Level_Name;

        public LevelValue(int levelNumber, bool openToPlay, string levelName)
        {
            Int_LevelNumber = levelNumber;
            Double_LevelTimeInMilliSeconds = LevelStats.NoTimeYet;
            Bool_OpenToPlay = openToPlay;
            String_Level_Name = levelName;
        }
    }

    /// <summary>
    /// Every level's progress, indexed by level number: 0 is the test level and 26 the final
    /// level. Profile saves and loads it. Only level one starts open; each level opens when it
    /// is first loaded.
    /// </summary>
    public static class LevelStats
    {
        /// <summary>
        /// The best time of a level never finished, 59:59:99. A record is kept only when it is
        /// faster than the stored best, so the first finish always beats this.
        /// </summary>
        public const double NoTimeYet = 3599990;

        public static LevelValue[] LevelValues =
        {
            new LevelValue(0, false, "test level"),
            new LevelValue(1, true, "level 1 : all things..."),
            new LevelValue(2, false, "level 2 : don't think, just run..."),
            new LevelValue(3, false, "level 3 : timing...timing and anticipation..."),
            new LevelValue(4, false, "level 4 : you must be this high to ride..."),
            new LevelValue(5, false, "level 5 : jump...jump and aim..."),
            new LevelValue(6, false, "level 6 : mind the gap..."),
            new LevelValue(7, false, "level 7 : going up..."),
            new LevelValue(8, false, "level 8 : we advise against licking the blue parts..."),
            new LevelValue(9, false, "level 9 : run, jump, shoot, repeat..."),
            new LevelValue(10, false, "level 10 : don't look down..."),
            new LevelValue(11, false, "level 11 : lilly pad jumping, level: win..."),
            new LevelValue(12, false, "level 12 : sure, jump without looking, see if i care"),
            new LevelValue(13, false, "level 13 : stairs?"),
            new LevelValue(14, false, "level 14 : where's the light switch?"),
            new LevelValue(15, false, "level 15 : fun with quantum singularities..."),
            new LevelValue(16, false, "level 16 : multi-tasking..."),
            new LevelValue(17, false, "L. 17 : refrain from looking directly into the tear in space-time"),
            new LevelValue(18, false, "L. 18 : jump...jump and pray..."),
            new LevelValue(19, false, "L. 19 : bridge the gap..."),
            new LevelValue(20, false, "L. 20 : but what happened to the stairs?..."),
            new LevelValue(21, false, "L. 21 : run, run and don't look back..."),
            new LevelValue(22, false, "L. 22 : climbin' time..."),
            new LevelValue(23, false, "level 23 : timing...timing and anticipation..."),
            new LevelValue(24, false, "level 24 : stairs...more stairs..."),
            new LevelValue(25, false, "level 25 : stairs...more stairs..."),
            new LevelValue(26, false, "L. 26 : "),
        };
    }
}
