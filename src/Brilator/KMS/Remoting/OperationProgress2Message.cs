namespace Brilator.KMS.Remoting
{
    /// <summary>
    /// 进度通知：已完成数，总数，当前处理的信息
    /// </summary>
    public delegate void OperationProgress2Message(int done, int total, string message);
}
