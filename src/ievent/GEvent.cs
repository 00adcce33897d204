/*
 * Event wrapper carrying one untyped payload, null when built without one.
 */
namespace Assets.scripts.ievent
{
	class GEvent
	{
		public object data;
		public GEvent()
		{
			this.data = null;
		}
		
		public GEvent(object aData)
		{
			this.data = aData;
		}
	}
}
