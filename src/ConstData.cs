// 界面脚本 using 的常量命名空间，目前没有类型。
namespace ConstData
{
}
