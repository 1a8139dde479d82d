// Stand-in for the resource designer the Android build generates from an app's Android
// resources (_Microsoft.Android.Resource.Designer). ElvoRo's code reads no Android resource ids,
// so it holds none.
namespace _Microsoft.Android.Resource.Designer;

public partial class Resource
{
}
