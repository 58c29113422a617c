// Stand-in for Unity Analytics (UnityEngine.Analytics): the scripts only import the namespace and send nothing.
namespace UnityEngine.Analytics
{
	public static class Analytics { }
}
