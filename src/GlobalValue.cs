/// <summary>
/// Values shared by every scene. Service fills most of them from the app's Android side.
/// </summary>
public static class GlobalValue
{
    // 1 shows the rewarded-video buttons.
    public static int VideoAppear;
    // 1 shows the review button.
    public static int CommentAppear;
    public static int GetNoTest_BL;
    public static int GetShowAdsLevel;
    // 1 or 2: which GameStart scene the back key returns to.
    public static int UITpyeAppear = 1;
    // true means muted.
    public static bool AllSoundPlay;
    // Saved one-off records, for example [0] the first purchase and [6] the review reward.
    public static int[] TheRecordNumber = new int[10];
}
