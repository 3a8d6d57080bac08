using UnityEngine.UI;

/// <summary>
/// 每个item上都必须添加遵循此接口的脚本
/// </summary>
public interface IRecycleLVItem
{
    /// <summary>
    /// item被复用刷新时会调用此函数
    /// </summary>
    /// <param name="index"> 被复用位置的当前索引 </param>
    void Reset(int index);
}
