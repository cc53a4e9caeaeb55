/*
 * Event types shared by the shell and the drawing module; two carry a Tool, and the two without a
 * payload are published with null.
 */
using IXVANOR.Mapping.Tool.DataContracts.Models;
using Prism.Events;

namespace IXVANOR.Cam.GenericCamUI.EventManager
{
	public class UpdateToolEvent : PubSubEvent<Tool>
	{
	}

	public class ToolSelectedEvent : PubSubEvent<Tool>
	{
	}

	public class ClearDrawingViewEvent : PubSubEvent
	{
	}

	public class ClearRegionsEvent : PubSubEvent
	{
	}
}
