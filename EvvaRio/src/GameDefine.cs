/// <summary>
/// Game-wide definitions; the files that name it hold nothing from it yet.
/// </summary>
namespace GameDefine
{
}
