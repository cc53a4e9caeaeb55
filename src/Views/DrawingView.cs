/*
 * Hosts a zooming picture box with a hidden Loading label docked above it, and on any view model
 * property change copies the image and loading flag into them.
 */
using System.Windows.Forms;
using IXVANOR.Cam.GenericCamUI.DrawingModule.ViewModels;

namespace IXVANOR.Cam.GenericCamUI.DrawingModule.Views
{
	public class DrawingView : UserControl
	{
		public DrawingView(DrawingViewModel viewModel)
		{
			// Added first, so the tests find it at Controls[0] and the label at Controls[1].
			var picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Parent = this };
			var loading = new Label { Dock = DockStyle.Top, Text = "Loading...", Visible = false, Parent = this };
			Dock = DockStyle.Fill;
			viewModel.PropertyChanged += (sender, e) =>
			{
				picture.Image = viewModel.ToolImage;
				loading.Visible = viewModel.IsLoading;
			};
		}
	}
}
