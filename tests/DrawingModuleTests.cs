/*
 * Drives the drawing module, loaded by Program.Load into a panel, with published events and checks
 * its view; 1.zip in the working directory holds a 3000 by 2000 bitmap. Show takes a tool through
 * ToolSelectedEvent, waiting for the loading label, then UpdateToolEvent, waiting for it to hide.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using IXVANOR.Cam.GenericCamUI.EventManager;
using IXVANOR.Mapping.Tool.DataContracts.Models;
using Prism.Events;
using Xunit;

public class DrawingModuleTests
{
	private readonly Panel _panel = new Panel();
	private readonly EventAggregator _events;

	public DrawingModuleTests()
	{
		using (var package = new ZipArchive(File.Create("1.zip"), ZipArchiveMode.Create))
		using (var entry = package.CreateEntry("1.bmp").Open())
		{
			new Bitmap(3000, 2000).Save(entry, ImageFormat.Bmp);
		}
		// The _panel field initializer has already created a control, so the Windows Forms context
		// exists for the events to capture.
		_events = Program.Load(_panel, ".");
	}

	private Image Drawing => ((PictureBox)_panel.Controls[0].Controls[0]).Image;

	private bool Loading => _panel.Controls[0].Controls[1].Visible;

	[Fact]
	public void LoadShowsTheViewInTheDrawingRegion()
	{
		Assert.Equal("DrawingView", ((Control)Assert.Single(_panel.Controls)).Name);
	}

	[Fact]
	public void UpdateToolShowsTheStoredDrawingOrNone()
	{
		// Not a real archive, so opening it fails; the test expects the error text in
		// Console.Error, redirected to log just below.
		File.WriteAllText("2.zip", "no archive");
		var log = new StringWriter();
		Console.SetError(log);
		_events.GetEvent<UpdateToolEvent>().Publish(new Tool { Id = 2 });
		Show(1);
		Assert.Equal(3000, Drawing.Width);
		// 3 has no package, null sends no tool and 2 cannot be opened; each must leave no image.
		foreach (var id in new int?[] { 3, null, 2 })
		{
			Show(id);
			Assert.Null(Drawing);
		}
		Assert.Contains("Error occurred", log.ToString());
	}

	[Fact]
	public void ToolSelectedRemovesTheDrawingAndShowsTheIndicator()
	{
		Show(1);
		_events.GetEvent<ToolSelectedEvent>().Publish(null);
		RunUntil(() => Loading);
		Assert.Null(Drawing);
	}

	[Fact]
	public void ClearEventsRemoveTheDrawing()
	{
		Show(1);
		_events.GetEvent<ClearDrawingViewEvent>().Publish(null);
		RunUntil(() => Drawing == null);
		Show(1);
		_events.GetEvent<ClearRegionsEvent>().Publish(null);
		RunUntil(() => Drawing == null);
	}

	private void Show(int? id)
	{
		var tool = id == null ? null : new Tool { Id = id.Value };
		_events.GetEvent<ToolSelectedEvent>().Publish(tool);
		RunUntil(() => Loading);
		_events.GetEvent<UpdateToolEvent>().Publish(tool);
		RunUntil(() => !Loading);
	}

	private void RunUntil(Func<bool> done)
	{
		// DoEvents runs the handlers that Publish posted; the test fails if done stays false for 5
		// seconds.
		for (var timeout = DateTime.Now.AddSeconds(5); !done(); Application.DoEvents())
		{
			Assert.True(DateTime.Now < timeout);
		}
	}
}
