// Stand-in for the UnionAssets event type that the plug-in's delegate DataEventHandlerFunction takes.
namespace UnionAssets.FLE
{
	public class CEvent { }
}
