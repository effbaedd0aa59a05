namespace TorsaRen.CtlExtend
{
    /// <summary>
    /// 测试字符串是否有效的方法
    /// </summary>
    /// <param name="Value"></param>
    /// <returns></returns>
    public delegate bool TestValue(string Value);
}
