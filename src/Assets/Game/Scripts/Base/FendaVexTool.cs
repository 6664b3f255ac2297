/// <summary>
/// 工具命名空间（ImageTool、ShowObjInGrid 引用它，没有成员被调用）
/// </summary>
namespace FendaVexTool
{
    internal static class ToolSpace
    {
    }
}
