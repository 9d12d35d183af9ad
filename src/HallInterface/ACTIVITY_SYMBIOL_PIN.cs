namespace HallInterface
{
    /// <summary>
    /// 活动标识 (main 164)
    /// </summary>
    public enum ACTIVITY_SYMBIOL_PIN
    {
        ASS_GP_AS_SHOW_STATUS = 2,  //免费VIP按钮显示
    }
}
