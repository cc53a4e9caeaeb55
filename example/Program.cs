// Stands in for the shell that loads DrawingModule.
using System;
using System.IO;
using System.Windows.Forms;
using IXVANOR.Cam.GenericCamUI.Constants;
using IXVANOR.Cam.GenericCamUI.DrawingModule.Module;
using IXVANOR.Cam.GenericCamUI.EventManager;
using IXVANOR.CamData.Repository.Contracts;
using IXVANOR.Mapping.Tool.DataContracts.Models;
using Prism.Events;
using Prism.Regions;
using Unity;

/// <summary>
/// Windows Forms needs its UI thread in a single-threaded apartment.
/// </summary>
public static class Program
{
	[STAThread]
	public static void Main(string[] args)
	{
		// Creating the form first installs the Windows Forms synchronization context on this
		// thread, which the stub events capture when they are created.
		var window = new Form();
		var tools = new ListBox { Dock = DockStyle.Left, Parent = window };
		var events = Load(window, args[0]);
		// Lists each zip in the folder by its bare name, e.g. 7.zip as 7.
		tools.Items.AddRange(Array.ConvertAll(Directory.GetFiles(args[0], "*.zip"), Path.GetFileNameWithoutExtension));
		tools.SelectedIndexChanged += (sender, e) =>
		{
			// A name that is not a number, such as tool for tool.zip, makes int.Parse throw.
			var tool = new Tool { Id = int.Parse(tools.Text) };
			events.GetEvent<ToolSelectedEvent>().Publish(tool);
			events.GetEvent<UpdateToolEvent>().Publish(tool);
		};
		new Button { Dock = DockStyle.Bottom, Text = "Clear", Parent = window }.Click += (sender, e) => events.GetEvent<ClearDrawingViewEvent>().Publish(null);
		Application.Run(window);
	}

	/// <summary>
	/// Registers the three instances in a throwaway Unity container, resolves DrawingModule from it
	/// and initializes it; the aggregator is returned so callers can publish to the module.
	/// </summary>
	public static EventAggregator Load(Control drawingRegion, string folder)
	{
		var events = new EventAggregator();
		new UnityContainer()
			.RegisterInstance<IEventAggregator>(events)
			.RegisterInstance<IRegionManager>(new RegionManager { Regions = { [RegionNames.DrawingRegion] = drawingRegion } })
			.RegisterInstance<ICamDataRepository>(new CamDataRepository(folder))
			.Resolve<DrawingModule>().Initialize();
		return events;
	}
}
