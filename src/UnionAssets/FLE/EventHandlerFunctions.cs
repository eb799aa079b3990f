/*
 * Two callback signatures: one receives a CEvent, the other takes no arguments.
 */
namespace UnionAssets.FLE
{	
	public delegate void DataEventHandlerFunction(CEvent e);
	public delegate void EventHandlerFunction();
}
