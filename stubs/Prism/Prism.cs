// Stand-in for Prism, which is not served here.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace Prism.Modularity
{
	public interface IModule
	{
		void Initialize();
	}

	public class ModuleAttribute : Attribute
	{
		public string ModuleName;
	}
}

namespace Prism.Regions
{
	public interface IRegionManager
	{
		/// <summary>
		/// A plain dictionary of controls, unlike Prism, whose regions are IRegion objects.
		/// </summary>
		Dictionary<string, Control> Regions { get; }
	}

	public class RegionManager : IRegionManager
	{
		public Dictionary<string, Control> Regions { get; } = new Dictionary<string, Control>();
	}

	public static class ControlRegion
	{
		public static void Add(this Control region, object view, string viewName)
		{
			((Control)view).Name = viewName;
			region.Controls.Add((Control)view);
		}

		public static void Activate(this Control region, object view)
		{
			((Control)view).BringToFront();
		}
	}
}

namespace Prism.Events
{
	public enum ThreadOption
	{
		UIThread
	}

	public interface IEventAggregator
	{
		T GetEvent<T>() where T : new();
	}

	public class EventAggregator : IEventAggregator
	{
		private readonly ConcurrentDictionary<Type, object> _events = new ConcurrentDictionary<Type, object>();

		public T GetEvent<T>() where T : new()
		{
			return (T)_events.GetOrAdd(typeof(T), type => new T());
		}
	}

	public class PubSubEvent<T>
	{
		private readonly SynchronizationContext _context = SynchronizationContext.Current;
		private Action<T> _actions;

		public void Subscribe(Action<T> action, ThreadOption threadOption)
		{
			// threadOption is ignored and the action is held strongly, unlike Prism, which by
			// default keeps the subscriber through a weak reference.
			_actions += action;
		}

		public void Publish(T payload)
		{
			_context.Post(state => _actions?.Invoke(payload), null);
		}
	}

	public class PubSubEvent : PubSubEvent<object>
	{
		public void Subscribe(Action action, ThreadOption threadOption)
		{
			Subscribe(payload => action(), threadOption);
		}
	}
}
