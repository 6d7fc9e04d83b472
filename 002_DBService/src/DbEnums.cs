namespace DBService
{
    /// <summary>
    /// tbUSER.Status: 0 until an administrator verifies the user (and again once unregistered), 1 after.
    /// </summary>
    public enum UserStatus
    {
        NoCheck = 0,
        Checked = 1
    }

    /// <summary>
    /// tbProjectUserRelation.UserType: the discipline a user joins a project as.
    /// </summary>
    public enum UserType
    {
        建筑工程师 = 0,
        结构工程师 = 1,
        水暖电工程师 = 2
    }

    /// <summary>
    /// tbUserMessage.Status: 0 for a new message, 1 once read.
    /// </summary>
    public enum ReadStatus
    {
        UnRead = 0,
        Readed = 1
    }

    /// <summary>
    /// tbopening.OpeningType: whose model the opening is cut in.
    /// </summary>
    public enum OpeningType
    {
        Rst,
        Rme,
        OT_FIX
    }
}
