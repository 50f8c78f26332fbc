// Stand-in for the SimpleJSON parser: the scripts only name its namespace, so it stays empty.
namespace SimpleJSON
{
}
