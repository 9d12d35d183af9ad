namespace Common
{
    /// <summary>
    /// 释放接口
    /// </summary>
    public interface IDestroy
    {
        void DestroySelf();
    }
}
